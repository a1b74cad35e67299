/*
 * Edits, for each contact in the configuration, which CID messages, inputs, balanced inputs and
 * objects it is linked to. Each selection is stored on the Contacts object as a string of 1-based
 * list positions, one digit per checked item. Click handlers rebuild these strings from the check
 * boxes, and a change of contact in cbTelNumbers resets every box and replays the strings onto
 * them. Checking or unchecking a CID message box enables or disables the other lists and shows or
 * hides a CID message tab on the enclosing MainControl. CIDMessage is the list item model and
 * raises its change events on each listener's dispatcher thread.
 */
using Miviro.UniConfig;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using System.Linq;

namespace Miviro.UniConfig.Configs.SXS26new_i
{
    public partial class SMSTextUC : UserControl
    {
        public SXS26new_iConfiguration Configuration
        {
            get { return (SXS26new_iConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26new_iConfiguration), typeof(SMSTextUC), new UIPropertyMetadata(null));

        /// <summary>
        /// These remember the last state of the activation-input, deactivation-input and
        /// CID-message boxes, so unchecking one box can leave a list enabled while the other box is
        /// still checked.
        /// </summary>
        bool isActivationInputChecked;
        bool isDeactivationInputChecked;
        bool isCIDMessage;

        public SMSTextUC()
        {
            this.Configuration = SXS26new_iConfiguration.Instance;
            this.InitializeComponent();
            this.Main.DataContext = this.Configuration;
            // Items are created here before Loaded, so the count check in SelectedItem can pass
            // when the first contact is shown.
            this.CreateDefaultCIDMessages();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Main.DataContext = this.Configuration;
            // SelectedItem is called directly because setting SelectedIndex to a value it already
            // has raises no SelectionChanged. Without this call the boxes would stay empty for the
            // first contact. SelectedItem never reads the null event argument.
            if (this.cbTelNumbers.Items.Count > 0)
                this.cbTelNumbers.SelectedIndex = 0;
            this.SelectedItem(this.cbTelNumbers, null);
        }

        public void CreateDefaultCIDMessages()
        {
            // Clearing first keeps repeated calls from adding duplicates. Every item starts
            // unchecked.
            this.lbCIDMessage.Items.Clear();
            // Enum.GetValues returns the values in ascending numeric order. An item's position in
            // this list is the digit stored in a contact's SelectedSMS, so reordering the enum
            // changes what saved strings mean.
            foreach (Enums.CIDMessageEnum enumValue in Enum.GetValues(typeof(Enums.CIDMessageEnum)).Cast<Enums.CIDMessageEnum>())
            {
                this.lbCIDMessage.Items.Add(new CIDMessage(Enums.CIDMessageEnumInfo.GetInfo(enumValue), enumValue, false));
            }
        }

        private void ObjectsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                var selectedContact = this.cbTelNumbers.SelectedItem as Contacts;
                if (selectedContact != null)
                {
                    // The string is rebuilt from every box instead of being patched, so it always
                    // matches the current check states. For example, with items 1, 3 and 4 checked
                    // the result is "134", and with none checked it is empty.
                    string selectedItems = string.Empty;
                    for (int i = 0; i < this.lbObjects.Items.Count; i++)
                    {
                        var item = this.lbObjects.Items[i] as Objects;
                        if (item.IsChecked)
                            selectedItems += (i + 1).ToString();
                    }
                    selectedContact.SelectedObjects = selectedItems;
                }
            }
        }

        private void InputsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                var selectedContact = this.cbTelNumbers.SelectedItem as Contacts;
                if (selectedContact != null)
                {
                    // Same encoding as for objects. For example, inputs 2 and 5 checked give "25",
                    // which SelectedItem later reads back one character at a time.
                    string selectedItems = string.Empty;
                    for (int i = 0; i < this.lbInputs.Items.Count; i++)
                    {
                        var item = this.lbInputs.Items[i] as Inputs;
                        if (item.IsChecked)
                            selectedItems += (i + 1).ToString();
                    }
                    selectedContact.SelectedInputs = selectedItems;
                }
            }
        }

        private void InputsCheckBox_ClickBalanced(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                var selectedContact = this.cbTelNumbers.SelectedItem as Contacts;
                if (selectedContact != null)
                {
                    // Balanced inputs are stored separately in SelectedInputsBalanced, using the
                    // same 1-based digits.
                    string selectedItems = string.Empty;
                    for (int i = 0; i < this.lbInputsBalanced.Items.Count; i++)
                    {
                        var item = this.lbInputsBalanced.Items[i] as Inputs;
                        if (item.IsChecked)
                            selectedItems += (i + 1).ToString();
                    }
                    selectedContact.SelectedInputsBalanced = selectedItems;
                }
            }
        }

        private void CIDMessageCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                var selectedContact = this.cbTelNumbers.SelectedItem as Contacts;
                if (selectedContact != null)
                {
                    // The digit 3 stands for the third CID message item. CheckBoxStateChanged
                    // searches for that digit in every contact to decide whether the CID message
                    // tab is shown.
                    string selectedItems = string.Empty;
                    for (int i = 0; i < this.lbCIDMessage.Items.Count; i++)
                    {
                        var item = this.lbCIDMessage.Items[i] as CIDMessage;
                        if (item.IsChecked)
                            selectedItems += (i + 1).ToString();
                    }
                    selectedContact.SelectedSMS = selectedItems;
                }
            }
        }

        private void CIDCheckBox_Check(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked both go to one handler, which receives the new state as a
            // flag.
            this.CheckBoxStateChanged(sender as CheckBox, true);
        }

        private void CIDCheckBox_UnCheck(object sender, RoutedEventArgs e)
        {
            this.CheckBoxStateChanged(sender as CheckBox, false);
        }

        /// <summary>
        /// The box's Tag must hold a CIDMessageEnum. A box with a null Tag, or a sender that is not
        /// a CheckBox, is ignored.
        /// </summary>
        private void CheckBoxStateChanged(CheckBox checkbox, bool check)
        {
            if (checkbox != null)
            {
                if (checkbox.Tag != null)
                {
                    var tag = (Enums.CIDMessageEnum)checkbox.Tag;
                    switch (tag)
                    {
                        case Enums.CIDMessageEnum.ActivationInput: 
                            {
                                this.isActivationInputChecked = check;
                                // This is equivalent to check || isDeactivationInputChecked. For
                                // example, unchecking activation while deactivation is still
                                // checked keeps both input lists enabled, and unchecking it when
                                // deactivation is also unchecked disables them.
                                this.lbInputs.IsEnabled = (!check && isDeactivationInputChecked) ? true : check;
                                this.lbInputsBalanced.IsEnabled = (!check && isDeactivationInputChecked) ? true : check;
                                break;
                            }
                        case Enums.CIDMessageEnum.DeaktivationInput:
                            {
                                this.isDeactivationInputChecked = check;
                                // This mirrors the activation case, with the roles of the two
                                // flags swapped.
                                this.lbInputs.IsEnabled = (!check && isActivationInputChecked) ? true : check;
                                this.lbInputsBalanced.IsEnabled = (!check && isActivationInputChecked) ? true : check;
                                break;
                            }
                        case Enums.CIDMessageEnum.CIDMessages: 
                            {
                                this.isCIDMessage = check;
                                bool isExists = check;
                                // The tab stays visible if any contact still has message 3
                                // selected. This search runs only when there are exactly eight
                                // contacts; otherwise the tab simply follows the check state.
                                if (SXS26new_iConfiguration.Instance.Contacts != null && SXS26new_iConfiguration.Instance.Contacts.Count == 8)
                                {
                                    foreach (var contact in SXS26new_iConfiguration.Instance.Contacts)
                                    {
                                        if (!string.IsNullOrEmpty(contact.SelectedSMS) && (contact.SelectedSMS.IndexOf("3") != -1))
                                        {
                                            // When the box is being unchecked, the selected
                                            // contact's own '3' is skipped, because its stored
                                            // string can still contain that digit at this point. A
                                            // '3' on any other contact keeps the tab visible and
                                            // stops the search. For example, if only the selected
                                            // contact holds '3' and the box is unchecked, the
                                            // result is false.
                                            if ((object)contact == this.cbTelNumbers.SelectedItem && !check)
                                                isExists = false;
                                            else
                                            { 
                                                isExists = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                this.ShowCIDMessageTab(isExists);
                                // isCIDMessage was just set to check, so the objects list is
                                // enabled exactly while this box is checked.
                                bool objectCheck = (!check && isCIDMessage) ? true : check;
                                this.lbObjects.IsEnabled = objectCheck;
                                break;
                            }
                    }
                }
            }
        }

        private void ShowCIDMessageTab(bool visible)
        {
            // The nearest UserControl ancestor is cast to MainControl. A null result leaves the
            // tab unchanged, and any other control type makes the cast throw InvalidCastException.
            DependencyObject customControl = this.TryFindParent<UserControl>();
            if (customControl != null)
                ((MainControl)(object)customControl).ShowCIDMessageTab(visible);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedItem(sender, e);
        }

        /// <summary>
        /// The count check makes sure the CID message, input and object lists are filled to the
        /// sizes the fixed indexes below expect. If it fails, or no contact is selected, the boxes
        /// are left as they are.
        /// </summary>
        private void SelectedItem(object sender, SelectionChangedEventArgs e)
        {
            var selectedContact = ((Selector)sender).SelectedItem as Contacts;
            if (selectedContact != null && this.lbCIDMessage.Items.Count == 3 && this.lbInputs.Items.Count == 6 && this.lbObjects.Items.Count == 8)
            {
                // Resetting first stops checks from the previously selected contact from carrying
                // over to the new one.
                this.SetDeaultState();
                if (!string.IsNullOrEmpty(selectedContact.SelectedSMS))
                {
                    // Each character checks the item at its position. Characters outside the
                    // expected digits are skipped, and repeated digits do no harm. For example,
                    // "13" checks the first and third CID message items.
                    var cidMessages = selectedContact.SelectedSMS.Length;
                    for (int i = 0; i < cidMessages; i++)
                    {
                        if (selectedContact.SelectedSMS[i] == '1')
                            (this.lbCIDMessage.Items[0] as CIDMessage).IsChecked = true;
                        else if (selectedContact.SelectedSMS[i] == '2')
                            (this.lbCIDMessage.Items[1] as CIDMessage).IsChecked = true;
                        else if (selectedContact.SelectedSMS[i] == '3')
                            (this.lbCIDMessage.Items[2] as CIDMessage).IsChecked = true;
                    }
                }

                if (!string.IsNullOrEmpty(selectedContact.SelectedInputs))
                {
                    var inputsMessages = selectedContact.SelectedInputs.Length;
                    // For example, the string "25" checks the items at indexes 1 and 4.
                    for (int i = 0; i < inputsMessages; i++)
                    {
                        if (selectedContact.SelectedInputs[i] == '1')
                            (this.lbInputs.Items[0] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputs[i] == '2')
                            (this.lbInputs.Items[1] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputs[i] == '3')
                            (this.lbInputs.Items[2] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputs[i] == '4')
                            (this.lbInputs.Items[3] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputs[i] == '5')
                            (this.lbInputs.Items[4] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputs[i] == '6')
                            (this.lbInputs.Items[5] as Inputs).IsChecked = true;
                    }
                }

                if (!string.IsNullOrEmpty(selectedContact.SelectedInputsBalanced))
                {
                    var inputsMessages = selectedContact.SelectedInputsBalanced.Length;
                    // Balanced inputs accept only the digits 1 to 4.
                    for (int i = 0; i < inputsMessages; i++)
                    {
                        if (selectedContact.SelectedInputsBalanced[i] == '1')
                            (this.lbInputsBalanced.Items[0] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputsBalanced[i] == '2')
                            (this.lbInputsBalanced.Items[1] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputsBalanced[i] == '3')
                            (this.lbInputsBalanced.Items[2] as Inputs).IsChecked = true;
                        else if (selectedContact.SelectedInputsBalanced[i] == '4')
                            (this.lbInputsBalanced.Items[3] as Inputs).IsChecked = true;
                    }
                }

                if (!string.IsNullOrEmpty(selectedContact.SelectedObjects))
                {
                    var objects = selectedContact.SelectedObjects.Length;
                    // Objects accept the digits 1 to 8, matching the eight items required above.
                    for (int i = 0; i < objects; i++)
                    {
                        if (selectedContact.SelectedObjects[i] == '1')
                            (this.lbObjects.Items[0] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '2')
                            (this.lbObjects.Items[1] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '3')
                            (this.lbObjects.Items[2] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '4')
                            (this.lbObjects.Items[3] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '5')
                            (this.lbObjects.Items[4] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '6')
                            (this.lbObjects.Items[5] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '7')
                            (this.lbObjects.Items[6] as Objects).IsChecked = true;
                        else if (selectedContact.SelectedObjects[i] == '8')
                            (this.lbObjects.Items[7] as Objects).IsChecked = true;
                    }
                }
            }
        }

        /// <summary>
        /// The direct casts expect every list to hold only its own item type.
        /// </summary>
        private void SetDeaultState()
        {
            foreach (var item in this.lbCIDMessage.Items)
                ((CIDMessage)item).IsChecked = false;
            foreach (var item in this.lbInputs.Items)
                ((Inputs)item).IsChecked = false;
            foreach (var item in this.lbInputsBalanced.Items)
                ((Inputs)item).IsChecked = false;
            foreach (var item in this.lbObjects.Items)
                ((Objects)item).IsChecked = false;
        }
    }

    /// <summary>
    /// Check box item in the CID message list. It raises PropertyChanged only when IsChecked
    /// actually changes, so assigning the same value again notifies no one.
    /// </summary>
    public class CIDMessage : System.ComponentModel.INotifyPropertyChanged
    {
        private bool isChecked;
        public string Name { get; set; }
        public Enums.CIDMessageEnum Type { get; set; }
        public bool IsChecked 
        { 
            get
            {
                return this.isChecked;
            }
            set
            {
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        /// <summary>
        /// The new instance has no listeners yet, and setting IsChecked to false raises nothing
        /// because the field is already false.
        /// </summary>
        public CIDMessage(string name, Enums.CIDMessageEnum type, bool isChecked)
        {
            this.Name = name;
            this.IsChecked = isChecked;
            this.Type = type;
        }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each handler is called separately. If its target is a DispatcherObject owned by another
        /// thread, the call is run synchronously on that object's dispatcher at DataBind priority.
        /// Otherwise, including static handlers with a null Target, it is called directly on the
        /// current thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                var eventListeners = this.PropertyChanged.GetInvocationList();
                foreach (System.ComponentModel.PropertyChangedEventHandler item in eventListeners)
                {
                    var eventDispather = item.Target as System.Windows.Threading.DispatcherObject;
                    if (eventDispather != null && !eventDispather.CheckAccess())
                    {
                        eventDispather.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind,
                            item, this, new object[] { new System.ComponentModel.PropertyChangedEventArgs(propName) }
                        );
                    }
                    else
                    {
                        item(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
                    }
                }
            }
        } 
    }
}
