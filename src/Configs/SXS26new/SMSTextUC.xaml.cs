/*
 * Keeps each contact's SMS options in cbTelNumbers in step with four check-box lists: CID
 * messages, inputs, balanced inputs and objects. Each Click handler encodes the checked positions
 * of its list as a string on the selected contact. SelectedItem decodes those strings back into
 * the lists when the contact changes. Checked and Unchecked events of tagged check boxes enable or
 * disable the input and object lists and show or hide the CID message tab of the parent
 * MainControl.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;


namespace Miviro.UniConfig.Configs.SXS26new
{
	public partial class SMSTextUC : UserControl
	{
		#region Properties
		public SXS26newConfiguration Configuration
		{
			get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
			set { SetValue(ConfigurationProperty, value); }
		}
		#endregion // Properties

		#region Dependency Properties
		public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register(
			"Configuration", typeof(SXS26newConfiguration), typeof(SMSTextUC), new UIPropertyMetadata(null));
		#endregion // Dependency Properties

		#region Fields
		/// <summary>
		/// These hold the last known states of the activation-input, deactivation-input and CID
		/// message check boxes, so each enabling decision can take the other box into account.
		/// </summary>
		private bool isActivationInputChecked = false;
		private bool isDeactivationInputChecked = false;
		private bool isCIDMessage = false;
		#endregion

		public SMSTextUC()
		{
			this.Configuration = SXS26newConfiguration.Instance;

			InitializeComponent();

			Main.DataContext = this.Configuration;
			// Filling the list here, before Loaded selects a contact, gives SelectedItem entries
			// to decode into.
			CreateDefaultCIDMessages();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			Main.DataContext = this.Configuration;
			// With no contacts, SelectedItem stays null and the call below changes nothing.
			// Calling it directly restores the lists even when index 0 was already selected, since
			// an unchanged SelectedIndex raises no SelectionChanged.
			if (cbTelNumbers.Items.Count > 0)
			{
				cbTelNumbers.SelectedIndex = 0;
			}
			SelectedItem(cbTelNumbers, null);

		}
		/// <summary>
		/// Rebuilds the CID message list with one unchecked entry per enum value, in the order
		/// Enum.GetValues returns. Each entry's 1-based position is the digit later stored in
		/// SelectedSMS.
		/// </summary>
		public void CreateDefaultCIDMessages()
		{
			lbCIDMessage.Items.Clear();

			foreach (Enums.CIDMessageEnum type in Enum.GetValues(typeof(Enums.CIDMessageEnum)).Cast<Enums.CIDMessageEnum>())
			{
				lbCIDMessage.Items.Add(new CIDMessage(Enums.CIDMessageEnumInfo.GetInfo(type), type, false));
			}
		}

		#region Fires Events
		/// <summary>
		/// Handles the Click event of the CheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void ObjectsCheckBox_Click(object sender, RoutedEventArgs e)
		{
			// Without a selected contact, the click is not recorded anywhere.
			if (this.cbTelNumbers.SelectedItem != null)
			{
				Contacts tmpItem = this.cbTelNumbers.SelectedItem as Contacts;
				if (tmpItem != null)
				{
					string val = string.Empty;
					// The whole list is read on every click, so digits follow list order rather
					// than click order. For example, checking the first and third objects gives
					// "13", and nothing checked gives an empty string.
					for (int i = 0; i < this.lbObjects.Items.Count; i++)
					{
						if ((this.lbObjects.Items[i] as Objects).IsChecked)
						{
							val += (i + 1).ToString();

						}
					}
					tmpItem.SelectedObjects = val;
				}
			}

		}

		/// <summary>
		/// Handles the Click event of the CheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void InputsCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (this.cbTelNumbers.SelectedItem != null)
			{
				Contacts tmpItem = this.cbTelNumbers.SelectedItem as Contacts;
				if (tmpItem != null)
				{
					string val = string.Empty;
					// Uses the same digit encoding as the objects list, stored in SelectedInputs.
					for (int i = 0; i < this.lbInputs.Items.Count; i++)
					{
						if ((this.lbInputs.Items[i] as Inputs).IsChecked)
						{
							val += (i + 1).ToString();

						}
					}
					tmpItem.SelectedInputs = val;
				}
			}
		}

		/// <summary>
		/// Handles the Click event of the InputsCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void InputsCheckBox_ClickBalanced(object sender, RoutedEventArgs e)
		{
			if (this.cbTelNumbers.SelectedItem != null)
			{
				Contacts tmpItem = this.cbTelNumbers.SelectedItem as Contacts;
				if (tmpItem != null)
				{
					string val = string.Empty;
					// Kept separately in SelectedInputsBalanced, so balanced and plain inputs at
					// the same position do not collide.
					for (int i = 0; i < this.lbInputsBalanced.Items.Count; i++)
					{
						if ((this.lbInputsBalanced.Items[i] as Inputs).IsChecked)
						{
							val += (i + 1).ToString();

						}
					}
					tmpItem.SelectedInputsBalanced = val;
				}
			}
		}

		/// <summary>
		/// Handles the Click event of the CIDMessageCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void CIDMessageCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (this.cbTelNumbers.SelectedItem != null)
			{
				Contacts tmpItem = this.cbTelNumbers.SelectedItem as Contacts;
				if (tmpItem != null)
				{
					string val = string.Empty;
					// The digit 3 stored here is what CheckBoxStateChanged searches for across all
					// contacts.
					for (int i = 0; i < this.lbCIDMessage.Items.Count; i++)
					{
						if ((this.lbCIDMessage.Items[i] as CIDMessage).IsChecked)
						{
							val += (i + 1).ToString();

						}
					}
					tmpItem.SelectedSMS = val;
				}
			}
		}

		/// <summary>
		/// Handles the Check event of the CIDCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void CIDCheckBox_Check(object sender, RoutedEventArgs e)
		{
			// Checked and Unchecked both route to CheckBoxStateChanged, and the box's Tag selects
			// which rule applies.
			CheckBoxStateChanged(sender as CheckBox, true);
		}

		/// <summary>
		/// Handles the UnCheck event of the CIDCheckBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
		private void CIDCheckBox_UnCheck(object sender, RoutedEventArgs e)
		{
			CheckBoxStateChanged(sender as CheckBox, false);
		}

		/// <summary>
		/// Dependencies changed checkbox state.
		/// </summary>
		/// <param name="checkbox">The checkbox.</param>
		/// <param name="check">if set to <c>true</c> [check].</param>
		private void CheckBoxStateChanged(CheckBox checkbox, bool check)
		{
			// Untagged boxes and non-CheckBox senders are ignored. A Tag that is not a boxed
			// CIDMessageEnum makes the unboxing cast throw.
			if (checkbox != null && checkbox.Tag != null)
			{
				Enums.CIDMessageEnum type = (Enums.CIDMessageEnum)checkbox.Tag;
				switch (type)
				{
					case Enums.CIDMessageEnum.ActivationInput:
						this.isActivationInputChecked = check;
						// This equals check || isDeactivationInputChecked, so the input lists stay
						// enabled while either box is checked. For example, unchecking activation
						// while deactivation is checked leaves them enabled.
						this.lbInputs.IsEnabled = !check && this.isDeactivationInputChecked ? true : check;
						this.lbInputsBalanced.IsEnabled = !check && this.isDeactivationInputChecked ? true : check;
						break;
					case Enums.CIDMessageEnum.DeaktivationInput:
						this.isDeactivationInputChecked = check;
						// Mirrors the activation case with the two flags swapped.
						this.lbInputs.IsEnabled = !check && this.isActivationInputChecked ? true : check;
						this.lbInputsBalanced.IsEnabled = !check && this.isActivationInputChecked ? true : check;
						break;
					case Enums.CIDMessageEnum.CIDMessages:
						this.isCIDMessage = check;
						// ok decides whether the CID message tab is shown. It starts as the new
						// state and is reconsidered only when exactly eight contacts exist.
						bool ok = check;

						if (SXS26newConfiguration.Instance.Contacts != null && SXS26newConfiguration.Instance.Contacts.Count == 8)
						{
							foreach (var item in SXS26newConfiguration.Instance.Contacts)
							{
								// A contact counts when its SelectedSMS contains the digit 3. Any
								// such contact other than the selected one, or the selected one
								// while checking, shows the tab and ends the search. While
								// unchecking, the selected contact counts as deselected whatever
								// its string holds. For example, unchecking on one contact while
								// another still has 3 keeps the tab visible; if no contact has 3,
								// ok stays equal to check.
								if (!string.IsNullOrEmpty(item.SelectedSMS) && item.SelectedSMS.IndexOf("3") != -1)
								{
									if (item == this.cbTelNumbers.SelectedItem && !check)
									{
										ok = false;
									}
									else
									{
										ok = true;
										break;
									}
								}
							}
						}

						ShowCIDMessageTab(ok);
						// Since isCIDMessage was just set to check, objectCheck equals check, so
						// the objects list is enabled exactly while this box is checked.
						bool objectCheck = !check && this.isCIDMessage ? true : check;
						this.lbObjects.IsEnabled = objectCheck;
						break;
					default:
						break;
				}

			}
		}

		private void ShowCIDMessageTab(bool visible)
		{
			// If no parent UserControl is found, nothing happens; otherwise the parent is cast to
			// MainControl and told to show or hide the tab.
			UserControl main = this.TryFindParent<UserControl>();

			if (main != null)
			{
				(main as MainControl).ShowCIDMessageTab(visible);
			}
		}

		/// <summary>
		/// Handles the SelectionChanged event of the ComboBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectedItem never reads e, which lets Loaded call it with null.
			SelectedItem(sender, e);
		}



		#endregion // Fires Events

		/// <summary>
		/// Selecteds the item.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void SelectedItem(object sender, SelectionChangedEventArgs e)
		{
			Contacts item = (sender as ComboBox).SelectedItem as Contacts;
			// Restoring runs only for a selected contact and when the lists hold 3 CID messages, 6
			// inputs and 4 objects; otherwise the lists keep what they show.
			if (item != null && this.lbCIDMessage.Items.Count == 3 && this.lbInputs.Items.Count == 6 && this.lbObjects.Items.Count == 4)
			{
				// Every box is cleared first, so only digits present in the contact's strings end
				// up checked. For example, SelectedSMS "13" checks the first and third CID
				// messages and leaves the second clear.
				SetDeaultState();

				#region CID Messages
				if (!string.IsNullOrEmpty(item.SelectedSMS))
				{
					// Each digit maps to its 1-based list position, and any other character is
					// skipped.
					for (int j = 0; j < item.SelectedSMS.Length; j++)
					{
						if (item.SelectedSMS[j] == '1')
						{
							(this.lbCIDMessage.Items[0] as CIDMessage).IsChecked = true;
						}
						else if (item.SelectedSMS[j] == '2')
						{
							(this.lbCIDMessage.Items[1] as CIDMessage).IsChecked = true;
						}
						else if (item.SelectedSMS[j] == '3')
						{
							(this.lbCIDMessage.Items[2] as CIDMessage).IsChecked = true;
						}
					}
				}
				#endregion

				#region Imputs
				if (!string.IsNullOrEmpty(item.SelectedInputs))
				{
					for (int j = 0; j < item.SelectedInputs.Length; j++)
					{
						if (item.SelectedInputs[j] == '1')
						{
							(this.lbInputs.Items[0] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputs[j] == '2')
						{
							(this.lbInputs.Items[1] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputs[j] == '3')
						{
							(this.lbInputs.Items[2] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputs[j] == '4')
						{
							(this.lbInputs.Items[3] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputs[j] == '5')
						{
							(this.lbInputs.Items[4] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputs[j] == '6')
						{
							(this.lbInputs.Items[5] as Inputs).IsChecked = true;
						}
					}
				}
				#endregion

				#region Imputs Balanced
				if (!string.IsNullOrEmpty(item.SelectedInputsBalanced))
				{
					// Only digits 1 to 4 are decoded for balanced inputs; higher digits are
					// skipped.
					for (int k = 0; k < item.SelectedInputsBalanced.Length; k++)
					{
						if (item.SelectedInputsBalanced[k] == '1')
						{
							(this.lbInputsBalanced.Items[0] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputsBalanced[k] == '2')
						{
							(this.lbInputsBalanced.Items[1] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputsBalanced[k] == '3')
						{
							(this.lbInputsBalanced.Items[2] as Inputs).IsChecked = true;
						}
						else if (item.SelectedInputsBalanced[k] == '4')
						{
							(this.lbInputsBalanced.Items[3] as Inputs).IsChecked = true;
						}
					}
				}
				#endregion

				#region Objects
				if (!string.IsNullOrEmpty(item.SelectedObjects))
				{
					for (int j = 0; j < item.SelectedObjects.Length; j++)
					{
						if (item.SelectedObjects[j] == '1')
						{
							(this.lbObjects.Items[0] as Objects).IsChecked = true;
						}
						else if (item.SelectedObjects[j] == '2')
						{
							(this.lbObjects.Items[1] as Objects).IsChecked = true;
						}
						else if (item.SelectedObjects[j] == '3')
						{
							(this.lbObjects.Items[2] as Objects).IsChecked = true;
						}
						else if (item.SelectedObjects[j] == '4')
						{
							(this.lbObjects.Items[3] as Objects).IsChecked = true;
						}
						else if (item.SelectedObjects[j] == '5')
						{
							(this.lbObjects.Items[4] as Objects).IsChecked = true;
						}
					}
				}
				#endregion
			}

		}
		/// <summary>
		/// Sets the default state.
		/// </summary>
		private void SetDeaultState()
		{
			// Each CIDMessage that was checked raises PropertyChanged through its IsChecked setter
			// as it is cleared.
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

	}
}
