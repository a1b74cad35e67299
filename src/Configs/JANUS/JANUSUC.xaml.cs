/*
 * Code-behind for a WPF user control that edits the JANUS configuration singleton. It binds the
 * Main element to the Configuration dependency property, filters typed input through the
 * configuration's preview helpers, and checks text after each change. Three combo boxes pick a
 * main and two backup transmission paths. Each combo handler records its choice in a private
 * property and resets its combo box to the first item when a non-Unknown value is already used by
 * another route; otherwise it reports all three paths to the parent MainControl. Phone-number
 * edits likewise tell MainControl whether the SMS text tab applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Miviro.UniConfig.Enums;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig.Configs.JANUS
{
    public partial class JANUSUC : UserControl
    {
        /// <summary>
        /// Registered with a change callback, so any later assignment, including one from a
        /// binding, rebinds Main's data context to the new configuration. The default value is
        /// null.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(JANUSConfiguration), typeof(JANUSUC), new UIPropertyMetadata(null, onConfigurationChanged));
        public JANUSConfiguration Configuration
        {
            get { return (JANUSConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static, so the instance comes from d; a sender that is not a JANUSUC
            // is ignored.
            var uc = d as JANUSUC;
            if (uc == null)
                return;

            uc.Main.DataContext = e.NewValue;
        }

        /// <summary>
        /// Hands callers the password box itself rather than its text.
        /// </summary>
        public TextBox Password
        {
            get
            {
                return tbPassword;
            }
        }

        /// <summary>
        /// Last chosen path for each route, cached so each combo handler can compare against the
        /// other two without reading the other combo boxes. Each holds the enum's default value
        /// until its combo box reports a selection.
        /// </summary>
        private JANUSTransmissionPathEnum NewTransmissionPathMain { get; set; }
        private JANUSTransmissionPathEnum NewTransmissionPathBackup1 { get; set; }
        private JANUSTransmissionPathEnum NewTransmissionPathBackup2 { get; set; }

        public JANUSUC()
        {
            InitializeComponent();

            // Setting the property runs onConfigurationChanged only when the value differs from
            // the current null, so the direct DataContext assignment below covers both cases.
            this.Configuration = JANUSConfiguration.Instance;

            this.Main.DataContext = this.Configuration;
        }

        private void cbBackup1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Items are KeyValuePair entries of path and display text, and only the key is
                // kept. Any other item type throws InvalidCastException here.
                var transmissionPath = ((System.Collections.Generic.KeyValuePair<JANUSTransmissionPathEnum, string>)(e.AddedItems[0])).Key;
                // Stored before the duplicate check, so a rejected value stays in the field until
                // a later selection overwrites it, such as the one raised when the combo box is
                // reset.
                NewTransmissionPathBackup1 = transmissionPath;

                // Unknown is exempt from the duplicate check, so several routes may
                // hold it at once.
                if (transmissionPath != JANUSTransmissionPathEnum.Unknown)
                {
                    if (transmissionPath == NewTransmissionPathMain ||
                        transmissionPath == NewTransmissionPathBackup2)
                    {
                        // Example: main holds path X and backup 1 picks X. Backup 1 is then reset
                        // to its first item, and MainControl is not told about X.
                        ShowTransmissionPathWarningMessage(sender, transmissionPath);

                        // Returning skips TransmissionPathChanged, so the duplicate pair never
                        // reaches MainControl.
                        return;
                    }
                }

                TransmissionPathChanged();
                
            }
        }

        

        private void cbMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var transmissionPath = ((System.Collections.Generic.KeyValuePair<JANUSTransmissionPathEnum, string>)(e.AddedItems[0])).Key;
                NewTransmissionPathMain = transmissionPath;

                // Unknown may repeat across routes. Any other value must differ from
                // both backup routes.
                if (transmissionPath != JANUSTransmissionPathEnum.Unknown)
                {
                    // Checked against both backups, since main must differ from each of them.
                    if (transmissionPath == NewTransmissionPathBackup1 ||
                        transmissionPath == NewTransmissionPathBackup2)
                    {
                        ShowTransmissionPathWarningMessage(sender, transmissionPath);

                        return;
                    }
                }

                TransmissionPathChanged();

            }
        }

        private void cbBackup2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var transmissionPath = ((System.Collections.Generic.KeyValuePair<JANUSTransmissionPathEnum, string>)(e.AddedItems[0])).Key;
                NewTransmissionPathBackup2 = transmissionPath;

                // Same rule as the other two routes, checked against main and backup 1.
                if (transmissionPath != JANUSTransmissionPathEnum.Unknown)
                {
                    if (transmissionPath == NewTransmissionPathMain ||
                        transmissionPath == NewTransmissionPathBackup1)
                    {
                        ShowTransmissionPathWarningMessage(sender, transmissionPath);
                    }
                }

                TransmissionPathChanged();
                
            }
        }

        private void TransmissionPathChanged()
        {
            // Finds the nearest UserControl ancestor and treats it as MainControl. Nothing is
            // reported when the control has no such ancestor.
            var mainControl = this.TryFindParent<UserControl>();

            if (mainControl != null)
            {
                (mainControl as MainControl).ShowTransmitterPathTabs(this.NewTransmissionPathMain, this.NewTransmissionPathBackup1, this.NewTransmissionPathBackup2);
            }
        }

        private void ShowTransmissionPathWarningMessage(object sender, JANUSTransmissionPathEnum transmissionPath)
        {            
            // Reverts the sending combo box to its first item. Setting SelectedItem raises
            // SelectionChanged again whenever the item actually changes.
            var comboBox = sender as ComboBox;

            if (comboBox != null && comboBox.Items.Count > 0)
            {
                comboBox.SelectedItem = comboBox.Items[0];
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {                  
            // Sets Main's data context again on load, from whatever Configuration holds at that
            // point.
            this.Main.DataContext = this.Configuration;
        }

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // Each preview handler forwards to a JANUSConfiguration helper with that field's
            // limit: 12 for phone numbers, 8 for the PIN, 4 for the hex field, 5 for the object
            // number and 10 for the password.
            this.Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }

        private void PreviewTextInputPIN(object sender, TextCompositionEventArgs e)
        {
            this.Configuration.PreviewTextInputNumberLenght(sender as TextBox, 8, e);
        }

        private void PreviewTextInputTelInf(object sender, TextCompositionEventArgs e)
        {
            this.Configuration.PreviewTextHex(sender as TextBox, 4, e);
        }

        private void PreviewTextInputObjectNumber(object sender, TextCompositionEventArgs e)
        {
            this.Configuration.PreviewTextInputNumberLenght(sender as TextBox, 5, e);
        }

        private void PreviewTextInputPsw(object sender, TextCompositionEventArgs e)
        {
            this.Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Two filters run in turn on the same event args: the non-diacritics filter first,
            // then the 10-character limit.
            this.Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
            this.Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        

        private void TextPINChanged(object sender, TextChangedEventArgs e)
        {
            // The PIN and the transmitter number share the digit-only validator, keeping at most 8
            // and 5 characters.
            this.OnTextChanged(sender, 8, Miviro.UniConfig.Properties.Resources.WrongFormatPIN, e);
        }

        private void TextTransNumberChanged(object sender, TextChangedEventArgs e)
        {
            this.OnTextChanged(sender, 5, Miviro.UniConfig.Properties.Resources.WrongFormatTransNumber, e);
        }

        private void TextHexIdenfChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Truncating assigns Text, which raises TextChanged again with the shortened text, and
            // that nested call runs the same check.
            if (textBox.Text.Length > 4)
                textBox.Text = textBox.Text.Substring(0, 4);

            var hexString = textBox.Text;

            var isValid = true;

            // Example: "1G" stops at 'G', shows WrongFormatIdenf with "1G" and "G", and clears the
            // box. Lowercase a to f count as invalid here.
            foreach (char c in hexString.ToCharArray())
            {
                isValid = this.IsDigitOrHex(c);
                if (!isValid)
                {
                    MessageBoxWpf.Show(string.Format(Miviro.UniConfig.Properties.Resources.WrongFormatIdenf, hexString, c.ToString()), string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, System.Windows.Application.Current.MainWindow, false);

                    textBox.Text = string.Empty;
                    textBox.Focus();

                    break;
                }
            }

            // Handled is true only when every character passed, which includes an empty box.
            e.Handled = isValid;
        }

        /// <summary>
        /// Validace hesla
        /// </summary>
        protected void OnTextPswChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Keeps at most 10 characters and does no character check.
            if (textBox.Text.Length > 10)
                textBox.Text = textBox.Text.Substring(0, 10);
        }

        private bool IsDigitOrHex(char c)
        {
            // Accepts 0 to 9 and uppercase A to F only, so 'a' returns false.
            return '0' <= c && c <= '9' || (c == 'A' || c == 'B' || c == 'C' || c == 'D' || c == 'E' || c == 'F');
        }

        private bool IsDigit(char c)
        {
            return '0' <= c && '9' >= c;
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (OnTextChanged(sender, 12, Miviro.UniConfig.Properties.Resources.WrongFormatPhoneNumber, e))
            {
                var atLeastOne = false;
                // The SMS tab is wanted if this box or any of tbNumber1 to tbNumber8 holds
                // non-blank text. This is evaluated only after the edit passed digit validation.
                if ((sender as TextBox).Text.Length > 0)
                {
                    atLeastOne = true;
                }
                else if (string.IsNullOrEmpty(this.tbNumber1.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber2.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber3.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber4.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber5.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber6.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber7.Text.Trim()) &&
                    string.IsNullOrEmpty(this.tbNumber8.Text.Trim()))
                {
                    atLeastOne = false;
                }
                else
                {
                    atLeastOne = true;
                }

                // Same MainControl lookup as in TransmissionPathChanged.
                var mainControl = this.TryFindParent<UserControl>();

                if (mainControl != null)
                {
                    (mainControl as MainControl).ShowTextSMSTab(atLeastOne);
                }
            }
        }

        /// <summary>
        /// Shared validator that first cuts the text to the given length, then requires every
        /// character to be an ASCII digit. It returns true when all of them pass, including for
        /// empty text.
        /// </summary>
        private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox.Text.Length > validateTextBoxLenght)
                textBox.Text = textBox.Text.Substring(0, validateTextBoxLenght);

            var phoneNumber = textBox.Text;
            foreach (char c in phoneNumber.ToCharArray())
            {
                if (!this.IsDigit(c))
                {
                    // templateMessage receives the whole text as {0} and the first bad character
                    // as {1}. Example: "12a4" fails at 'a'.
                    MessageBoxWpf.Show(string.Format(templateMessage, phoneNumber, c.ToString()), string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, System.Windows.Application.Current.MainWindow, false);

                    // Clearing raises TextChanged again and the empty text passes, so
                    // tbPhoneNumber_TextChanged still updates the SMS tab for the emptied box.
                    textBox.Text = string.Empty;
                    textBox.Focus();

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validace textBoxu
        /// </summary>
        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            // Applies the same 10-character cut as OnTextPswChanged, with no character check.
            if (textBox.Text.Length > 10)
                textBox.Text = textBox.Text.Substring(0, 10);
        }
    }
}
