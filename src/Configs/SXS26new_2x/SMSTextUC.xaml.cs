/*
 * Edits, for the contact selected in cbTelNumbers, which CID messages, inputs, balanced inputs and
 * objects it uses. Each choice is stored on the contact as a string of 1-based list positions.
 * Selecting a contact clears all four lists and checks the items named by its strings. Clicking a
 * checkbox rebuilds that list's string from scratch. Checking or unchecking the message-type boxes
 * enables the input and object lists and shows or hides the CID message tab on the parent
 * MainControl.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26new_2x
{
	/// <summary>
	/// Interaction logic for SMSTextUC.xaml
	/// </summary>
	public partial class SMSTextUC : UserControl
	{
		#region Variables

		/// <summary>
		/// Hold the last state of the activation and deactivation message boxes, so the input lists
		/// stay enabled while either one is checked.
		/// </summary>
		private bool isActivationInputChecked;
		private bool isDeactivationInputChecked;
		private bool isCIDMessage;

		public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration), typeof(SMSTextUC), new UIPropertyMetadata(null));
		#endregion

		#region Public proprties

		public SXS26new_2xConfiguration Configuration
		{
			get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
			set { SetValue(ConfigurationProperty, value); }
		}

		#endregion

		#region Constructor

		public SMSTextUC()
		{
			this.Configuration = SXS26new_2xConfiguration.Instance as SXS26new_2xConfiguration;
			this.InitializeComponent();

			this.Main.DataContext = this.Configuration;

			// Needs lbCIDMessage, so it runs after InitializeComponent.
			this.CreateDefaultCIDMessages();
		}

		#endregion

		#region standard events

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			this.Main.DataContext = this.Configuration;

			if (cbTelNumbers.Items.Count > 0)
			{
				// Picks the first contact by default.
				cbTelNumbers.SelectedIndex = 0;
			}

			// Called directly, because setting SelectedIndex to a value it already has raises no
			// SelectionChanged. The null event args are unused.
			SelectedItem(cbTelNumbers, null);
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Rebuilds the message list with one unchecked entry per enum value, in the order
		/// Enum.GetValues returns them. An entry's position plus one is the digit stored in a
		/// contact's SelectedSMS.
		/// </summary>
		public void CreateDefaultCIDMessages()
		{
			this.lbCIDMessage.Items.Clear();
			foreach (var type in ((Enums.CIDMessageEnum[])Enum.GetValues(typeof(Enums.CIDMessageEnum))).Cast<Enums.CIDMessageEnum>())
			{
				this.lbCIDMessage.Items.Add(new CIDMessage(Enums.CIDMessageEnumInfo.GetInfo(type), type, false));
			}
		}

		/// <summary>
		/// Overwrites the contact's SelectedObjects with the 1-based positions of every checked
		/// object. For example, items 1 and 3 checked gives "13", and nothing checked gives an
		/// empty string.
		/// </summary>
		private void ObjectsCheckBox_Click(object sender, RoutedEventArgs e)
		{
			Contacts contact = this.cbTelNumbers.SelectedItem as Contacts;

			if (this.cbTelNumbers.SelectedItem != null)
			{
				if (contact != null)
				{
					string objectNumber = string.Empty;

					for (int i = 0; i < lbObjects.Items.Count; i++)
					{
						if ((this.lbObjects.Items[i] as Objects).IsChecked)
						{
							objectNumber += (i + 1).ToString();
						}
					}

					contact.SelectedObjects = objectNumber;
				}
			}
		}

		/// <summary>
		/// Same scheme as the object list, written to SelectedInputs.
		/// </summary>
		private void InputsCheckBox_Click(object sender, RoutedEventArgs e)
		{
			Contacts contact = this.cbTelNumbers.SelectedItem as Contacts;

			if (this.cbTelNumbers.SelectedItem != null)
			{
				if (contact != null)
				{
					string inputNumber = string.Empty;

					for (int i = 0; i < lbInputs.Items.Count; i++)
					{
						if ((this.lbInputs.Items[i] as Inputs).IsChecked)
						{
							inputNumber += (i + 1).ToString();
						}
					}

					contact.SelectedInputs = inputNumber;
				}
			}
		}

		/// <summary>
		/// Same scheme for the balanced input list, written to SelectedInputsBalanced.
		/// </summary>
		private void InputsCheckBox_ClickBalanced(object sender, RoutedEventArgs e)
		{
			Contacts contact = this.cbTelNumbers.SelectedItem as Contacts;

			if (this.cbTelNumbers.SelectedItem != null)
			{
				if (contact != null)
				{
					string inputNumber = string.Empty;

					for (int i = 0; i < lbInputsBalanced.Items.Count; i++)
					{
						if ((this.lbInputsBalanced.Items[i] as Inputs).IsChecked)
						{
							inputNumber += (i + 1).ToString();
						}
					}

					contact.SelectedInputsBalanced = inputNumber;
				}
			}
		}

		/// <summary>
		/// Same scheme for the message list, written to SelectedSMS. The third message therefore
		/// appears as '3'.
		/// </summary>
		private void CIDMessageCheckBox_Click(object sender, RoutedEventArgs e)
		{
			Contacts contact = this.cbTelNumbers.SelectedItem as Contacts;

			if (this.cbTelNumbers.SelectedItem != null)
			{
				if (contact != null)
				{
					string cidMessage = string.Empty;

					for (int i = 0; i < lbCIDMessage.Items.Count; i++)
					{
						if ((this.lbCIDMessage.Items[i] as CIDMessage).IsChecked)
						{
							cidMessage += (i + 1).ToString();
						}
					}

					contact.SelectedSMS = cidMessage;
				}
			}
		}

		private void CIDCheckBox_Check(object sender, RoutedEventArgs e)
		{
			CheckBoxStateChanged(sender as CheckBox, true);
		}

		private void CIDCheckBox_UnCheck(object sender, RoutedEventArgs e)
		{
			CheckBoxStateChanged(sender as CheckBox, false);
		}

		/// <summary>
		/// Tag must hold a boxed CIDMessageEnum for the cast. A box without a Tag is ignored.
		/// </summary>
		private void CheckBoxStateChanged(CheckBox checkbox, bool check)
		{
			if (checkbox != null)
			{
				if (checkbox.Tag != null)
				{
					Enums.CIDMessageEnum type = (Enums.CIDMessageEnum)checkbox.Tag;
					switch (type)
					{
						case Enums.CIDMessageEnum.ActivationInput:
							isActivationInputChecked = check;
							// Works out to check || isDeactivationInputChecked. For example,
							// unchecking activation while deactivation is still checked leaves
							// both input lists enabled.
							this.lbInputs.IsEnabled = (!check && isDeactivationInputChecked) ? true : check;
							this.lbInputsBalanced.IsEnabled = (!check && isDeactivationInputChecked) ? true : check;
							break;
						case Enums.CIDMessageEnum.DeaktivationInput:
							isDeactivationInputChecked = check;
							this.lbInputs.IsEnabled = (!check && isActivationInputChecked) ? true : check;
							this.lbInputsBalanced.IsEnabled = (!check && isActivationInputChecked) ? true : check;
							break;
						// The tab stays visible if any of the 8 contacts has message '3' in
						// SelectedSMS. When the box is being unchecked, the currently selected
						// contact does not count toward that. If the list is not exactly 8
						// contacts, the box state alone decides.
						case Enums.CIDMessageEnum.CIDMessages:
							isCIDMessage = check;
							bool isCidActive = check;
							if (SXS26new_2xConfiguration.Instance.Contacts != null && SXS26new_2xConfiguration.Instance.Contacts.Count == 8)
							{
								foreach (var item in SXS26new_2xConfiguration.Instance.Contacts)
								{
									if (!string.IsNullOrEmpty(item.SelectedSMS) && item.SelectedSMS.IndexOf("3") != -1)
									{
										// If only the selected contact has '3' and the box is
										// unchecked, isCidActive ends false. Any other contact
										// with '3' sets it true and stops the scan.
										if (item == this.cbTelNumbers.SelectedItem && !check)
										{
											isCidActive = false;
										}
										else
										{
											isCidActive = true;
											break;
										}
									}
								}
							}
							ShowCIDMessageTab(isCidActive);
							// isCIDMessage was just set to check, so this evaluates to check, and
							// the object list follows the box directly.
							bool isActiveObjectsGrout = (!check && isCIDMessage) ? true : check;
							this.lbObjects.IsEnabled = isActiveObjectsGrout;
							break;
					}
				}
			}
		}

		private void ShowCIDMessageTab(bool visible)
		{
			// The ancestor found is treated as MainControl, which owns the tab's visibility.
			// Nothing happens when no ancestor is found.
			DependencyObject result = DependencyObjectExtensions.TryFindParent<UserControl>(this);

			if (result != null)
			{
				MainControl mainControl = result as MainControl;
				mainControl.ShowCIDMessageTab(visible);
			}
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SelectedItem(sender, e);
		}

		/// <summary>
		/// Restores the four lists from the selected contact's digit strings. A contact of null, or
		/// another type, leaves the lists untouched.
		/// </summary>
		private void SelectedItem(object sender, SelectionChangedEventArgs e)
		{
			Contacts contact = (sender as ComboBox).SelectedItem as Contacts;

			if (contact != null)
			{
				// The counts match the fixed indexes used below. Balanced inputs are indexed up to
				// 3 but are not counted here.
				if (this.lbCIDMessage.Items.Count == 3 && this.lbInputs.Items.Count == 6 && this.lbObjects.Items.Count == 8)
				{
					// Clears every box first, so checks from the previously selected contact do
					// not carry over.
					SetDeaultState();

					if (!string.IsNullOrEmpty(contact.SelectedSMS))
					{
						for (int i = 0; i < contact.SelectedSMS.Length; i++)
						{
							if (contact.SelectedSMS[i] == '1')
							{
								(this.lbCIDMessage.Items[0] as CIDMessage).IsChecked = true;
							}
							else if (contact.SelectedSMS[i] == '2')
							{
								(this.lbCIDMessage.Items[1] as CIDMessage).IsChecked = true;
							}
							else if (contact.SelectedSMS[i] == '3')
							{
								(this.lbCIDMessage.Items[2] as CIDMessage).IsChecked = true;
							}
						}
					}

					if (!string.IsNullOrEmpty(contact.SelectedInputs))
					{
						for (int i = 0; i < contact.SelectedInputs.Length; i++)
						{
							// Each digit checks the item at digit minus one, and digits outside 1
							// to 6 are skipped. For example, "25" checks Items[1] and Items[4].
							if (contact.SelectedInputs[i] == '1')
							{
								(this.lbInputs.Items[0] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputs[i] == '2')
							{
								(this.lbInputs.Items[1] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputs[i] == '3')
							{
								(this.lbInputs.Items[2] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputs[i] == '4')
							{
								(this.lbInputs.Items[3] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputs[i] == '5')
							{
								(this.lbInputs.Items[4] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputs[i] == '6')
							{
								(this.lbInputs.Items[5] as Inputs).IsChecked = true;
							}
						}
					}
					// Only digits 1 to 4 are mapped for the balanced inputs.
					if (!string.IsNullOrEmpty(contact.SelectedInputsBalanced))
					{
						for (int i = 0; i < contact.SelectedInputsBalanced.Length; i++)
						{
							if (contact.SelectedInputsBalanced[i] == '1')
							{
								(this.lbInputsBalanced.Items[0] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputsBalanced[i] == '2')
							{
								(this.lbInputsBalanced.Items[1] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputsBalanced[i] == '3')
							{
								(this.lbInputsBalanced.Items[2] as Inputs).IsChecked = true;
							}
							else if (contact.SelectedInputsBalanced[i] == '4')
							{
								(this.lbInputsBalanced.Items[3] as Inputs).IsChecked = true;
							}
						}
					}

					// Digits 1 to 8 map to the eight object entries.
					if (!string.IsNullOrEmpty(contact.SelectedObjects))
					{
						for (int i = 0; i < contact.SelectedObjects.Length; i++)
						{
							if (contact.SelectedObjects[i] == '1')
							{
								(this.lbObjects.Items[0] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '2')
							{
								(this.lbObjects.Items[1] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '3')
							{
								(this.lbObjects.Items[2] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '4')
							{
								(this.lbObjects.Items[3] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '5')
							{
								(this.lbObjects.Items[4] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '6')
							{
								(this.lbObjects.Items[5] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '7')
							{
								(this.lbObjects.Items[6] as Objects).IsChecked = true;
							}
							else if (contact.SelectedObjects[i] == '8')
							{
								(this.lbObjects.Items[7] as Objects).IsChecked = true;
							}
						}
					}
				}
			}
		}

		private void SetDeaultState()
		{
			foreach (CIDMessage item in this.lbCIDMessage.Items)
			{
				item.IsChecked = false;
			}

			foreach (Inputs item in this.lbInputs.Items)
			{
				item.IsChecked = false;
			}
			foreach (Inputs item in this.lbInputsBalanced.Items)
			{
				item.IsChecked = false;
			}

			foreach (Objects item in this.lbObjects.Items)
			{
				item.IsChecked = false;
			}
		}
		#endregion
	}

	/// <summary>
	/// Represent CID message and SMS message
	/// </summary>
	public class CIDMessage : INotifyPropertyChanged
	{
		#region Variables

		/// <summary>
		/// Backing field, so IsChecked can notify bindings only when its value actually changes.
		/// </summary>
		private bool isChecked;

		#endregion

		#region Public Properties

		public string Name
		{
			get;
			set;
		}

		public Enums.CIDMessageEnum Type
		{
			get;
			set;
		}

		public bool IsChecked
		{
			get
			{
				return this.isChecked;
			}
			set
			{
				// Setting the same value again raises no event.
				if (this.isChecked != value)
				{
					this.isChecked = value;
					this.OnPropertyChanged("IsChecked");
				}
			}
		}

		#endregion

		#region Constructor

		public CIDMessage(string name, Enums.CIDMessageEnum type, bool isChecked)
		{
			this.Name = name;
			// A new instance has no subscribers yet, so this assignment notifies nobody.
			this.IsChecked = isChecked;
			this.Type = type;
		}
		#endregion

		#region INotifyPropertyChanged interface

		/// <summary>
		/// Raises the event on each subscriber separately. A handler whose target is a
		/// DispatcherObject owned by another thread is run through that object's Dispatcher.Invoke
		/// at DataBind priority, which blocks until the handler finishes. All other handlers run
		/// directly on the calling thread.
		/// </summary>
		private void OnPropertyChanged(string propName)
		{
			#region Standard Disable checking thread access

			if (this.PropertyChanged != null)
			{
				//if change notification is queued up from a background thread
				foreach (PropertyChangedEventHandler h in this.PropertyChanged.GetInvocationList())
				{
					var dispObj = h.Target as DispatcherObject;

					if (dispObj != null && !dispObj.CheckAccess())
					{
						dispObj.Dispatcher.Invoke(
							DispatcherPriority.DataBind,
							h,
							this,
							new PropertyChangedEventArgs(propName));
					}
					else
					{
						h(this, new PropertyChangedEventArgs(propName));
					}
				}
			}

			#endregion
		}

		/// <summary>
		/// Occurs when a value of a property is changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
