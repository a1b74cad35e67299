/*
 * A WPF user control edits, for each contact in the SXS26Configuration singleton, which CID
 * message types, inputs and objects apply to it. Choosing a contact in cbTelNumbers resets the
 * three list boxes and re-checks them from the contact's digit strings. Each checkbox click writes
 * the list's checked positions back to that contact as a string of 1-based digits. Toggling a
 * tagged CID message checkbox also enables or disables lbInputs and lbObjects, and asks the parent
 * control to show or hide a CID message tab. Three bool fields carry state between these toggles.
 */
namespace Miviro.UniConfig.Configs.SXS26
{
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SMSTextUC.xaml
    /// </summary>
    public partial class SMSTextUC : UserControl
    {
        /// <summary>
        /// Dependency property backed by ConfigurationProperty; the constructor always fills it
        /// with the singleton instance.
        /// </summary>
        public SXS26Configuration Configuration
        {
            get { return (SXS26Configuration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Configuration.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(SMSTextUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Mirrors the ActivationInput checkbox and is read when DeaktivationInput changes, so
        /// lbInputs stays enabled while either of the two is checked.
        /// </summary>
        private bool isActivationInputChecked;

        private bool isDeactivationInputChecked;

        /// <summary>
        /// Set whenever the CIDMessages checkbox toggles; read when lbObjects' enabled state is
        /// computed.
        /// </summary>
        private bool isCIDMessage;

        public SMSTextUC()
        {
            // Assigned before InitializeComponent, so the value already exists when Main is given
            // it as DataContext below, once InitializeComponent has created Main.
            Configuration = SXS26Configuration.Instance;

            InitializeComponent();
            this.Main.DataContext = this.Configuration;

            // Fills lbCIDMessage with one unchecked item per enum value; SelectedItem only
            // restores checks when this yields exactly 3 items.
            this.CreateDefaultCIDMessages();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Selecting index 0 raises no SelectionChanged if it is already 0, so SelectedItem is
            // called directly to make the lists match the current contact.
            this.Main.DataContext = this.Configuration;
            if (this.cbTelNumbers.Items.Count > 0)
                this.cbTelNumbers.SelectedIndex = 0;
            SelectedItem(this.cbTelNumbers, null);
        }

        public void CreateDefaultCIDMessages()
        {
            this.lbCIDMessage.Items.Clear();
            // The enum's value order fixes each item's position, and position + 1 is the digit
            // stored in SelectedSMS.
            foreach (Enums.CIDMessageEnum enumeration in System.Enum.GetValues(typeof(Enums.CIDMessageEnum)).Cast<Enums.CIDMessageEnum>())
            {
                this.lbCIDMessage.Items.Add(new CIDMessage(Enums.CIDMessageEnumInfo.GetInfo(enumeration), enumeration, false));
            }
        }

        /// <summary>
        /// Rebuilds the selected contact's SelectedObjects from scratch: with items 1 and 3 checked
        /// the string becomes "13"; with none checked it becomes empty.
        /// </summary>
        private void ObjectsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                Contacts contacts = this.cbTelNumbers.SelectedItem as Contacts;
                if (contacts != null)
                {
                    string objects = string.Empty;
                    for (int i = 0; i < this.lbObjects.Items.Count; i++)
                    {
                        if ((this.lbObjects.Items[i] as Objects).IsChecked)
                        {
                            objects += (i + 1).ToString();
                        }
                    }
                    contacts.SelectedObjects = objects;
                }
            }
        }

        /// <summary>
        /// Same scheme for inputs: with inputs 2, 4 and 5 checked, SelectedInputs becomes "245".
        /// </summary>
        private void InputsCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                Contacts contacts = this.cbTelNumbers.SelectedItem as Contacts;
                if (contacts != null)
                {
                    string inputs = string.Empty;
                    for (int i = 0; i < this.lbInputs.Items.Count; i++)
                    {
                        if ((this.lbInputs.Items[i] as Inputs).IsChecked)
                        {
                            inputs += (i + 1).ToString();
                        }
                    }
                    contacts.SelectedInputs = inputs;
                }
            }
        }

        /// <summary>
        /// Same scheme for CID messages; a '3' here marks the third item, which
        /// CheckBoxStateChanged looks for across all contacts.
        /// </summary>
        private void CIDMessageCheckBox_Click(object sender, RoutedEventArgs e)
        {
            if (this.cbTelNumbers.SelectedItem != null)
            {
                Contacts contacts = this.cbTelNumbers.SelectedItem as Contacts;
                if (contacts != null)
                {
                    string sms = string.Empty;
                    for (int i = 0; i < this.lbCIDMessage.Items.Count; i++)
                    {
                        if ((this.lbCIDMessage.Items[i] as CIDMessage).IsChecked)
                        {
                            sms += (i + 1).ToString();
                        }
                    }
                    contacts.SelectedSMS = sms;
                }
            }
        }

        /// <summary>
        /// Checked and Unchecked both go through CheckBoxStateChanged, which sees only the new
        /// state.
        /// </summary>
        private void CIDCheckBox_Check(object sender, RoutedEventArgs e)
        {
            this.CheckBoxStateChanged(sender as CheckBox, true);
        }

        private void CIDCheckBox_UnCheck(object sender, RoutedEventArgs e)
        {
            this.CheckBoxStateChanged(sender as CheckBox, false);
        }

        /// <summary>
        /// Acts only on checkboxes whose Tag holds a CIDMessageEnum; checkboxes without a Tag are
        /// ignored.
        /// </summary>
        private void CheckBoxStateChanged(CheckBox checkbox, bool check)
        {
            if (checkbox != null && checkbox.Tag != null)
            {
                Enums.CIDMessageEnum id;

                id = (Enums.CIDMessageEnum)checkbox.Tag;
                switch (id)
                {
                    case Enums.CIDMessageEnum.ActivationInput:
                        this.isActivationInputChecked = check;
                        // Equivalent to check || isDeactivationInputChecked: unchecking activation
                        // while deactivation is still checked leaves lbInputs enabled.
                        this.lbInputs.IsEnabled = !check && this.isDeactivationInputChecked ? true : check;
                        break;

                    case Enums.CIDMessageEnum.DeaktivationInput:
                        this.isDeactivationInputChecked = check;
                        // Mirror of the activation case: lbInputs is enabled when either flag is
                        // true.
                        this.lbInputs.IsEnabled = !check && this.isActivationInputChecked ? true : check;
                        break;

                    case Enums.CIDMessageEnum.CIDMessages:
                        this.isCIDMessage = check;
                        bool showCIDMessageTab = check;
                        // The scan runs only when there are exactly 8 contacts. The first contact
                        // whose SelectedSMS contains '3' decides the result. If it is the selected
                        // contact and the box was just unchecked, the tab is hidden for now and
                        // the scan goes on. Any other such contact, or a check, shows the tab and
                        // ends the scan. If no contact has a '3', the tab simply follows check.
                        if (SXS26Configuration.Instance.Contacts != null && SXS26Configuration.Instance.Contacts.Count == 8)
                        {
                            foreach (Contacts contact in SXS26Configuration.Instance.Contacts)
                            {
                                if (!string.IsNullOrEmpty(contact.SelectedSMS) && contact.SelectedSMS.IndexOf("3") != -1)
                                {
                                    if (object.ReferenceEquals(contact, this.cbTelNumbers.SelectedItem) && !check)
                                    {
                                        showCIDMessageTab = false;
                                    }
                                    else
                                    {
                                        showCIDMessageTab = true;
                                        break;
                                    }
                                }
                            }
                        }
                        this.ShowCIDMessageTab(showCIDMessageTab);

                        // Because isCIDMessage was set to check above, this evaluates to check, so
                        // lbObjects is enabled exactly while CIDMessages is checked.
                        var containsObject = !check && this.isCIDMessage ? true : check;
                        this.lbObjects.IsEnabled = containsObject;
                        break;
                }
            }
        }

        /// <summary>
        /// Forwards the visibility to the UserControl returned by TryFindParent, treated as
        /// MainControl; nothing happens when no parent is found.
        /// </summary>
        private void ShowCIDMessageTab(bool visible)
        {
            System.Windows.DependencyObject parent = this.TryFindParent<UserControl>();
            if (parent != null)
            {
                ((MainControl)parent).ShowCIDMessageTab(visible);
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedItem(sender, e);
        }

        /// <summary>
        /// Restores checks only when the sender's selected item is a Contacts and the lists hold 3,
        /// 5 and 4 items; otherwise the lists are left untouched.
        /// </summary>
        private void SelectedItem(object sender, SelectionChangedEventArgs e)
        {
            Contacts item = (sender as ComboBox).SelectedItem as Contacts;
            if (item != null && lbCIDMessage.Items.Count == 3 && lbInputs.Items.Count == 5 && lbObjects.Items.Count == 4)
            {
                // Clears all three lists first so the previous contact's checks do not carry over.
                this.SetDeaultState();
                if (!string.IsNullOrEmpty(item.SelectedSMS))
                {
                    // Each digit checks its matching item: "13" checks the first and third CID
                    // messages. Other characters are ignored, and a repeated digit just checks the
                    // same item again.
                    for (int i = 0; i < item.SelectedSMS.Length; i++)
                    {
                        if (item.SelectedSMS[i] == '1')
                        {
                            (this.lbCIDMessage.Items[0] as CIDMessage).IsChecked = true;
                        }
                        else if (item.SelectedSMS[i] == '2')
                        {
                            (this.lbCIDMessage.Items[1] as CIDMessage).IsChecked = true;
                        }
                        else if (item.SelectedSMS[i] == '3')
                        {
                            (this.lbCIDMessage.Items[2] as CIDMessage).IsChecked = true;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(item.SelectedInputs))
                {
                    // Digits '1' to '5' map to inputs 0 to 4, for example "25" checks the second
                    // and fifth inputs.
                    for (int i = 0; i < item.SelectedInputs.Length; i++)
                    {
                        if (item.SelectedInputs[i] == '1')
                        {
                            (this.lbInputs.Items[0] as Inputs).IsChecked = true;
                        }
                        else if (item.SelectedInputs[i] == '2')
                        {
                            (this.lbInputs.Items[1] as Inputs).IsChecked = true;
                        }
                        else if (item.SelectedInputs[i] == '3')
                        {
                            (this.lbInputs.Items[2] as Inputs).IsChecked = true;
                        }
                        else if (item.SelectedInputs[i] == '4')
                        {
                            (this.lbInputs.Items[3] as Inputs).IsChecked = true;
                        }
                        else if (item.SelectedInputs[i] == '5')
                        {
                            (this.lbInputs.Items[4] as Inputs).IsChecked = true;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(item.SelectedObjects))
                {
                    // Digits map to object positions the same way as for inputs.
                    for (int i = 0; i < item.SelectedObjects.Length; i++)
                    {
                        if (item.SelectedObjects[i] == '1')
                        {
                            (this.lbObjects.Items[0] as Objects).IsChecked = true;
                        }
                        else if (item.SelectedObjects[i] == '2')
                        {
                            (this.lbObjects.Items[1] as Objects).IsChecked = true;
                        }
                        else if (item.SelectedObjects[i] == '3')
                        {
                            (this.lbObjects.Items[2] as Objects).IsChecked = true;
                        }
                        else if (item.SelectedObjects[i] == '4')
                        {
                            (this.lbObjects.Items[3] as Objects).IsChecked = true;
                        }
                        else if (item.SelectedObjects[i] == '5')
                        {
                            (this.lbObjects.Items[4] as Objects).IsChecked = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks every item in all three lists; each foreach casts its items to the list's item
        /// type.
        /// </summary>
        private void SetDeaultState()
        {
            foreach (CIDMessage item in this.lbCIDMessage.Items)
                item.IsChecked = false;
            foreach (Inputs item in this.lbInputs.Items)
                item.IsChecked = false;
            foreach (Objects item in this.lbObjects.Items)
                item.IsChecked = false;
        }

    }

    /// <summary>
    /// Item shown in lbCIDMessage: a display name from CIDMessageEnumInfo.GetInfo, its enum value,
    /// and a checked flag that raises change notification.
    /// </summary>
    public class CIDMessage : INotifyPropertyChanged
    {
        public string Name { get; set; }

        public Enums.CIDMessageEnum Type { get; set; }

        private bool isChecked;
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // Notifies only on a real change, so setting the same value again raises nothing.
                if (isChecked != value)
                {
                    isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        public CIDMessage(string name, Enums.CIDMessageEnum type, bool isChecked)
        {
            Name = name;
            // No handler can be attached yet inside the constructor, so setting IsChecked here
            // raises no event.
            IsChecked = isChecked;
            Type = type;
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each handler whose target is a DispatcherObject owned by another thread is invoked
        /// synchronously through that object's dispatcher at DataBind priority. All other handlers
        /// run directly on the calling thread. Each call gets fresh event args.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler x in PropertyChanged.GetInvocationList())
                {
                    var dispObj = x.Target as System.Windows.Threading.DispatcherObject;
                    if (dispObj != null && !dispObj.CheckAccess())
                        dispObj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, x, this, new PropertyChangedEventArgs(propName));
                    else
                        x.Invoke(this, new PropertyChangedEventArgs(propName));
                }
            }
        }
    }
}
