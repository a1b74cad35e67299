/*
 * Edits, for the contact chosen in cbTelNumbers, which CID messages, inputs, balanced inputs and
 * objects it is linked to. Each choice is stored on the Contacts object as a string of 1-based
 * list positions. The click handlers rebuild that string from the list boxes. SelectedItem does
 * the reverse: on each contact change it unchecks every list and re-checks items from the stored
 * digits. The CID Checked/Unchecked handlers keep two flags that enable the input lists. They also
 * scan all contacts to decide whether the parent MainControl shows its CID message tab.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.JANUS
{
    /// <summary>
    /// Interaction logic for SMSTextUC.xaml
    /// </summary>
    public partial class SMSTextUC : UserControl
    {
        /// <summary>
        /// Określa czy wybrano CID ACTIVATION INPUT.
        /// </summary>
        private bool isActivationInputChecked = false;

        /// <summary>
        /// Określa czy wybrano CID DEAKTIVATION INPUT.
        /// </summary>
        private bool isDeactivationInputChecked = false;

        /// <summary>
        /// Określa czy wybrano CID MESSAGES.
        /// </summary>
        private bool isCIDMessage = false;

        public static readonly DependencyProperty ConfigurationProperty =
        DependencyProperty.Register("Configuration", typeof(JANUSConfiguration),
        typeof(SMSTextUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Instancja JANUS.
        /// </summary>
        public JANUSConfiguration Configuration
        {
            get { return (JANUSConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        
        public SMSTextUC()
        {
            Configuration = JANUSConfiguration.Instance;
            InitializeComponent();
            // Main and lbCIDMessage exist only after InitializeComponent, so the DataContext and
            // the default CID list are set after it.
            Main.DataContext = Configuration;            
            CreateDefaultCIDMessages();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Re-applied on each Loaded event, pointing Main at whatever Configuration holds at
            // that moment.
            Main.DataContext = Configuration;

            // If there is at least one contact, the first is selected so the lists show some
            // contact's settings. If there are none, nothing is selected.
            if (cbTelNumbers.Items.Count > 0)
            {
                //NaustawienieWyboru
                cbTelNumbers.SelectedIndex = 0;
            }

            // Called directly because SelectionChanged does not fire when index 0 was already
            // selected. With no contact selected, SelectedItem changes nothing.
            SelectedItem(cbTelNumbers, null);
        }

        //Tworzenie CID MESSAGE
        public void CreateDefaultCIDMessages()
        {
            // Clearing first lets repeated calls rebuild the list instead of appending duplicates.
            lbCIDMessage.Items.Clear();
            // Enum.GetValues returns values sorted by their underlying numbers. That order sets
            // each item's list position, and so the digit (position + 1) stored in
            // Contacts.SelectedSMS.
            var messages = Enum.GetValues(typeof(Enums.CIDMessageEnum)).Cast<Enums.CIDMessageEnum>();

            foreach (var message in messages)
            {
                lbCIDMessage.Items.Add(new CIDMessage(Enums.CIDMessageEnumInfo.GetInfo(message), message, false));
            }
        }
        
        //Sterowanie
        private void ObjectsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds contact.SelectedObjects from scratch on every click, so the string reflects
            // every checkbox in lbObjects, not just the one clicked. Nothing is stored when no
            // contact is selected.
            if (cbTelNumbers.SelectedItem != null)
            {
                Contacts contact = cbTelNumbers.SelectedItem as Contacts;
                if (contact != null)
                {
                    string str = string.Empty;
                    // Each checked item adds its 1-based position as one digit, in list order.
                    // With items 0, 2 and 7 checked the result is "138"; with none checked it is
                    // the empty string.
                    for (int i = 0; i < lbObjects.Items.Count; i++)
                    {
                        if ((lbObjects.Items[i] as Objects).IsChecked)
                        {
                            str += (i + 1).ToString();
                        }
                    }

                    contact.SelectedObjects = str;
                }

            }
        }

        //Na Wejściach
        private void InputsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Same scheme as the objects handler, writing the checked lbInputs positions to
            // contact.SelectedInputs. For example, first and sixth checked gives "16".
            if (cbTelNumbers.SelectedItem != null)
            {
                Contacts contact = cbTelNumbers.SelectedItem as Contacts;
                if (contact != null)
                {
                    string str = string.Empty;
                    for (int i = 0; i < lbInputs.Items.Count; i++)
                    {
                        if ((lbInputs.Items[i] as Inputs).IsChecked)
                        {
                            str += (i + 1).ToString();
                        }
                    }
                    contact.SelectedInputs = str;
                }

            }
        }

        /// <summary>
        /// Writes the checked positions of lbInputsBalanced to contact.SelectedInputsBalanced,
        /// which the balanced-input loop in SelectedItem reads back.
        /// </summary>
        private void InputsCheckBox_ClickBalanced(object sender, RoutedEventArgs e)
        {
            if (cbTelNumbers.SelectedItem != null)
            {
                Contacts contact = cbTelNumbers.SelectedItem as Contacts;
                if (contact != null)
                {
                    string str = string.Empty;
                    for (int i = 0; i < lbInputsBalanced.Items.Count; i++)
                    {
                        if ((lbInputsBalanced.Items[i] as Inputs).IsChecked)
                        {
                            str += (i + 1).ToString();
                        }
                    }
                    contact.SelectedInputsBalanced = str;
                }

            }
        }

        //CID Message CheckBox                
        private void CIDMessageCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Stores checked CID message positions in contact.SelectedSMS. CheckBoxStateChanged
            // later looks for the digit "3", the third list item, in these strings across all
            // contacts.
            if (cbTelNumbers.SelectedItem != null)
            {
                Contacts contact = cbTelNumbers.SelectedItem as Contacts;
                if (contact != null)
                {
                    string str = string.Empty;
                    for (int i = 0; i < lbCIDMessage.Items.Count; i++)
                    {
                        if ((lbCIDMessage.Items[i] as CIDMessage).IsChecked)
                        {
                            str += (i + 1).ToString();
                        }
                    }
                    contact.SelectedSMS = str;
                }
            }
        }

        /// <summary>
        /// Checked and Unchecked both go through CheckBoxStateChanged, which does the null check on
        /// the sender.
        /// </summary>
        private void CIDCheckBox_Check(object sender, RoutedEventArgs e)
        {
            CheckBoxStateChanged(sender as CheckBox, true);
        }

        private void CIDCheckBox_UnCheck(object sender, RoutedEventArgs e)
        {
            CheckBoxStateChanged(sender as CheckBox, false);
        }

        /// <summary>
        /// Only acts on checkboxes whose Tag is set, and that Tag must hold a boxed CIDMessageEnum
        /// for the cast below.
        /// </summary>
        private void CheckBoxStateChanged(CheckBox checkbox, bool check)
        {

            if (checkbox != null && checkbox.Tag != null)
            {
                Enums.CIDMessageEnum cidMessageEnum = (Enums.CIDMessageEnum)checkbox.Tag;

                switch (cidMessageEnum)
                {
                    case Enums.CIDMessageEnum.ActivationInput:
                        // The condition reads as (!check && other flag) ? true : check, which
                        // equals check || other flag. Both input lists therefore stay enabled
                        // while either ActivationInput or DeaktivationInput is checked. For
                        // example, unchecking ActivationInput while DeaktivationInput is still
                        // checked leaves them enabled.
                        isActivationInputChecked = check;
                    //Gdy zaznaczono wszystkie 
                    lbInputs.IsEnabled = !check && isDeactivationInputChecked ? true : check;
                    lbInputsBalanced.IsEnabled = !check && isDeactivationInputChecked ? true : check;
                    return;
                    case Enums.CIDMessageEnum.DeaktivationInput:
                        // Same as the ActivationInput case with the two flags swapped.
                        isDeactivationInputChecked = check;
                    //Gdy zaznaczono wszystkie 
                    lbInputs.IsEnabled = !check && isActivationInputChecked ? true : check;
                    lbInputsBalanced.IsEnabled = !check && isActivationInputChecked ? true : check;
                    return;
                    case Enums.CIDMessageEnum.CIDMessages:
                    //Gdy zaznaczono dla jednego kontaktu zakłada prężeźmy że zaczekbowano SMS CID
                    isCIDMessage = check;

                    // Tab visibility starts as the new check state. The scan below can override
                    // it, but only when the shared configuration holds exactly 8 contacts.
                    bool visible = check;

                    //W przypadku odznaczenia checkboxa sprawdza czy inne kontakty nie maja zaczekbowanego CID message
                    if (JANUSConfiguration.Instance.Contacts != null
                        && JANUSConfiguration.Instance.Contacts.Count == 8)
                    {
                        foreach (var contact in JANUSConfiguration.Instance.Contacts)
                        {
                            // A contact whose SelectedSMS contains "3" has the third CID message
                            // chosen.
                            if (!string.IsNullOrEmpty(contact.SelectedSMS)
                                && contact.SelectedSMS.IndexOf("3") != -1)
                            {
                                //Jeżeli aktualnie zaznaczony to do prawiedopusczalny jest brak zakładki
                                //W innym przypadku brak zakładki jest niedopuszczalny
                                if (contact == (cbTelNumbers.SelectedItem as Contacts) && !check)
                                {
                                    // The selected contact does not count while it is being
                                    // unchecked, but the scan continues with the other contacts.
                                    visible = false;
                                    continue;
                                }
                                else
                                {
                                    // Any other contact with "3", or the selected one while
                                    // checking, makes the tab visible and ends the scan. Trace:
                                    // unchecking on contact 2 while contact 5 has "3" gives true;
                                    // if only contact 2 has "3", the result stays false.
                                    visible = true;
                                    break;
                                }
                            }

                        }
                    }

                    ShowCIDMessageTab(visible);
                    return;
                    default:
                    return;
                }
            }
        }

        private void ShowCIDMessageTab(bool visible)
        {
            // If TryFindParent returns no UserControl, nothing happens. A found one is used as
            // MainControl, whose ShowCIDMessageTab applies the visibility.
            var parent = this.TryFindParent<UserControl>();
            if (parent != null)
            {
                (parent as MainControl).ShowCIDMessageTab(visible);
            }
        }

        //Obsługa wyboru kontaktu
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses the same loader as UserControl_Loaded, so user selection and the initial load
            // fill the lists the same way.
            SelectedItem(sender, e);
        }

        private void SelectedItem(object sender, SelectionChangedEventArgs e)
        {
            // The sender must be a ComboBox. A selected item that is not a Contacts object leaves
            // the lists unchanged.
            Contacts contact = (sender as ComboBox).SelectedItem as Contacts;
            // Runs only when the lists hold exactly 3 CID messages, 6 inputs and 8 objects. The
            // digit loops below index into those lists directly.
            if (contact != null
                && lbCIDMessage.Items.Count == 3
                && lbInputs.Items.Count == 6
                && lbObjects.Items.Count == 8)
            {
                //Ustaw wszystkei listy na NIE
                SetDeaultState();

                //CIDMessage
                if (!string.IsNullOrEmpty(contact.SelectedSMS))
                {
                    // SetDeaultState has just unchecked everything, so only items named in the
                    // string end up checked. Digit '1' to '3' maps to item index digit minus one,
                    // and other characters are ignored; "13" checks items 0 and 2.
                    for (int i = 0; i < contact.SelectedSMS.Length; i++)
                    {
                        if (contact.SelectedSMS[i] == '1')
                        {
                            (lbCIDMessage.Items[0] as CIDMessage).IsChecked = true;
                        }
                        else if (contact.SelectedSMS[i] == '2')
                        {
                            (lbCIDMessage.Items[1] as CIDMessage).IsChecked = true;
                        }
                        else if (contact.SelectedSMS[i] == '3')
                        {
                            (lbCIDMessage.Items[2] as CIDMessage).IsChecked = true;
                        }
                    }
                }

                //Inputs (Wejścia)
                if (!string.IsNullOrEmpty(contact.SelectedInputs))
                {
                    // Inputs are decoded the same way with digits '1' to '6'. "25" checks items 1
                    // and 4, and a repeated digit just checks the same item again.
                    for (int i = 0; i < contact.SelectedInputs.Length; i++)
                    {
                        if (contact.SelectedInputs[i] == '1')
                        {
                            (lbInputs.Items[0] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputs[i] == '2')
                        {
                            (lbInputs.Items[1] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputs[i] == '3')
                        {
                            (lbInputs.Items[2] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputs[i] == '4')
                        {
                            (lbInputs.Items[3] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputs[i] == '5')
                        {
                            (lbInputs.Items[4] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputs[i] == '6')
                        {
                            (lbInputs.Items[5] as Inputs).IsChecked = true;
                        }

                    }
                }

                //InputsBalanced (Wyjścia)
                if (!string.IsNullOrEmpty(contact.SelectedInputsBalanced))
                {
                    // Balanced inputs accept only digits '1' to '4', mapping to lbInputsBalanced
                    // items 0 to 3.
                    for (int i = 0; i < contact.SelectedInputsBalanced.Length; i++)
                    {
                        if (contact.SelectedInputsBalanced[i] == '1')
                        {
                            (lbInputsBalanced.Items[0] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputsBalanced[i] == '2')
                        {
                            (lbInputsBalanced.Items[1] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputsBalanced[i] == '3')
                        {
                            (lbInputsBalanced.Items[2] as Inputs).IsChecked = true;
                        }
                        else if (contact.SelectedInputsBalanced[i] == '4')
                        {
                            (lbInputsBalanced.Items[3] as Inputs).IsChecked = true;
                        }

                    }
                }
                //Objects (Obiekty)
                if (!string.IsNullOrEmpty(contact.SelectedObjects))
                {
                    // Objects accept digits '1' to '8', matching the 8-item guard above.
                    for (int i = 0; i < contact.SelectedObjects.Length; i++)
                    {
                        if (contact.SelectedObjects[i] == '1')
                        {
                            (lbObjects.Items[0] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '2')
                        {
                            (lbObjects.Items[1] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '3')
                        {
                            (lbObjects.Items[2] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '4')
                        {
                            (lbObjects.Items[3] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '5')
                        {
                            (lbObjects.Items[4] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '6')
                        {
                            (lbObjects.Items[5] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '7')
                        {
                            (lbObjects.Items[6] as Objects).IsChecked = true;
                        }
                        else if (contact.SelectedObjects[i] == '8')
                        {
                            (lbObjects.Items[7] as Objects).IsChecked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks every item in all four lists, so decoding a contact's strings starts with
        /// nothing selected. Each item raises its own change notification, so the checkboxes shown
        /// follow.
        /// </summary>
        private void SetDeaultState()
        {
            foreach (CIDMessage message in lbCIDMessage.Items)
            {
                message.IsChecked = false;
            }

            foreach (Inputs input in lbInputs.Items)
            {
                input.IsChecked = false;
            }

            foreach (Inputs input in lbInputsBalanced.Items)
            {
                input.IsChecked = false;
            }

            foreach (Objects obj in lbObjects.Items)
            {
                obj.IsChecked = false;
            }
        }
    }
}
