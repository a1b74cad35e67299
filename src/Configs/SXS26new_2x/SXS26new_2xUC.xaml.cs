/*
 * Backs a WPF editor for a shared configuration object, bound through the Configuration dependency
 * property whose change callback, the constructor and the Loaded handler all point the Main
 * element's DataContext at it. Three combo boxes choose the main and two backup transmission
 * paths; each handler records its choice, resets a box whose non-Unknown path duplicates
 * another's, and passes all three stored paths to the enclosing MainControl. Text boxes are
 * filtered on input by configuration helpers and checked after each change, where over-long text
 * is cut and text with a bad character is cleared after a warning. A valid phone number change
 * also decides whether the parent shows its SMS tab.
 */
using Miviro.UniConfig.Properties;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    /// <summary>
    /// Interaction logic for SXS26new_2xUC.xaml
    /// </summary>
    public partial class SXS26new_2xUC : UserControl
    {
        public SXS26new_2xConfiguration Configuration
        {
            get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        /// <summary>
        /// The registered callback is the only place outside the constructor and Loaded that moves
        /// the DataContext, so assigning a new configuration object rebinds the Main element
        /// immediately.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration), typeof(SXS26new_2xUC), 
            new UIPropertyMetadata(null, onConfigurationChanged));

        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var mc = d as SXS26new_2xUC;
            if (mc == null)
            {
                return;
            }

            mc.Main.DataContext = e.NewValue;
        }

        /// <summary>
        /// Exposes the password box itself, not its text, to code that holds this control.
        /// </summary>
        public TextBox Password
        {
            get { return tbPassword; }
        }

        /// <summary>
        /// The last path picked in each combo box; the handlers compare against these rather than
        /// against the boxes, and set them before the duplicate check.
        /// </summary>
        private Enums.TransmissionPathEnum NewTransmissionPathMain { get; set; }
        private Enums.TransmissionPathEnum NewTransmissionPathBackup1 { get; set; }
        private Enums.TransmissionPathEnum NewTransmissionPathBackup2 { get; set; }

        public SXS26new_2xUC()
        {
            InitializeComponent();
            // Setting the property fires onConfigurationChanged when the instance differs from the
            // null default, so the next line assigns the same DataContext again.
            Configuration = SXS26new_2xConfiguration.Instance;
            Main.DataContext = Configuration;

        }


        private void cbBackup1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Items are key/value pairs whose key is the path; a change that only deselects has no
            // added item and is ignored.
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                var transmissionPath = ((KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0]).Key;
                NewTransmissionPathBackup1 = transmissionPath;
                // Unknown is left out of the duplicate test so several boxes can all hold Unknown
                // at once.
                if (transmissionPath != Enums.TransmissionPathEnum.Unknown)
                {
                    if (transmissionPath == NewTransmissionPathMain || transmissionPath == NewTransmissionPathBackup2)
                    {
                        // On a clash the box is put back to its first item and the parent is not
                        // told; for example picking path X here while main is X resets this box,
                        // and the stored value stays X until that reset raises its own selection
                        // change.
                        ShowTransmissionPathWarningMessage(sender, transmissionPath);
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
                var transmissionPath = ((KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0]).Key;
                NewTransmissionPathMain = transmissionPath;
                if (transmissionPath != Enums.TransmissionPathEnum.Unknown)
                {
                    if (transmissionPath == NewTransmissionPathBackup1 || transmissionPath == NewTransmissionPathBackup2)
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
                var transmissionPath = ((KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0]).Key;
                NewTransmissionPathBackup2 = transmissionPath;
                if (transmissionPath != Enums.TransmissionPathEnum.Unknown)
                {
                    // This branch has no return, so after a reset the parent is still called with
                    // the three stored paths.
                    if (transmissionPath == NewTransmissionPathMain || transmissionPath == NewTransmissionPathBackup1)
                    {
                        ShowTransmissionPathWarningMessage(sender, transmissionPath);
                    }
                }

                TransmissionPathChanged();
            }
        }

        private void TransmissionPathChanged()
        {
            // The nearest ancestor UserControl must be a MainControl, because the cast fails for
            // any other kind; with no ancestor nothing happens.
            var parentControl = this.TryFindParent<UserControl>();
            if (parentControl != null)
            {
                ((MainControl)parentControl).ShowTransmitterPathTabs(NewTransmissionPathMain,
                    NewTransmissionPathBackup1, NewTransmissionPathBackup2);
            }
        }

        /// <summary>
        /// Shows no message: it only selects the first item of the sending ComboBox, and does
        /// nothing when the sender is not a ComboBox or has no items.
        /// </summary>
        private void ShowTransmissionPathWarningMessage(object sender, Enums.TransmissionPathEnum transmissionPath)
        {
            var control = sender as ComboBox;
            if (control != null && control.Items.Count > 0)
            {
                control.SelectedItem = control.Items[0];
            }
        }


        #region Interface

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Main.DataContext = Configuration;
        }

        #endregion

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // Limits used here are 12 digits for phone numbers, 8 for the PIN, 4 hex characters
            // for the identifier, 5 for the object number and 10 for the password.
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }

        private void PreviewTextInputPIN(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 8, e);
        }

        private void PreviewTextInputTelInf(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextHex(sender as TextBox, 4, e);
        }

        private void PreviewTextInputObjectNumber(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 5, e);
        }

        private void PreviewTextInputPsw(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        private void TextPINChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            OnTextChanged(sender, 8, Miviro.UniConfig.Properties.Resources.WrongFormatPIN, e);
        }

        private void TextTransNumberChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            OnTextChanged(sender, 5, Miviro.UniConfig.Properties.Resources.WrongFormatTransNumber, e);
        }

        private void TextHexIdenfChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            // Cutting the text raises TextChanged again, so the check below runs on the shortened
            // text.
            if (txtBox.Text.Length > 4)
            {
                txtBox.Text = txtBox.Text.Substring(0, 4);
            }

            // проверка формата. 
            string invalidData = txtBox.Text;
            bool proverkaOk = true;
            foreach (char c in invalidData.ToCharArray())
            {
                // Only uppercase A to F pass; for input 1a2F the loop stops at a, the warning gets
                // the whole text and that character, and the box is emptied.
                proverkaOk = IsDigitOrHex(c);
                if (!proverkaOk)
                {
                    MessageBoxWpf.Show(string.Format(Miviro.UniConfig.Properties.Resources.WrongFormatIdenf,
                        invalidData, c.ToString()), string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning,
                        WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    // Clearing raises one more change whose empty text passes, because the loop
                    // runs no times and the flag stays true.
                    txtBox.Text = string.Empty;
                    txtBox.Focus();
                    break;
                }
            }
            e.Handled = proverkaOk;

        }

        /// <summary>
        /// Length is the only rule for the password; any characters are kept.
        /// </summary>
        protected void OnTextPswChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox.Text.Length > 10)
            {
                txtBox.Text = txtBox.Text.Substring(0, 10);
            }
        }
        /// <summary>
        /// ASCII digits and uppercase hex letters only; lowercase letters are rejected.
        /// </summary>
        private bool IsDigitOrHex(char c)
        {
            return (c >= '0' && c <= '9')
                    || c == 'A' || c == 'B' || c == 'C' || c == 'D' || c == 'E' || c == 'F';
        }

        /// <summary>
        /// Accepts just ASCII 0 to 9, unlike char.IsDigit, which also takes other Unicode digits.
        /// </summary>
        private bool IsDigit(char c)
        {
            return (c >= '0' && c <= '9');
        }

        private void tbPhoneNumber_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // The SMS tab is only reconsidered when the new text passed validation; a rejected
            // entry returns false and leaves the tab as it was.
            if (OnTextChanged(sender, 12, Miviro.UniConfig.Properties.Resources.WrongFormatPhoneNumber, e))
            {
                bool showSmsTab = false;
                // A non-empty phone number always shows the tab; when it is empty, the tab stays
                // shown if any of the eight number boxes has non-whitespace text and is hidden
                // only when all eight are blank.
                if ((sender as TextBox).Text.Length > 0)
                {
                    showSmsTab = true;
                }
                else if (string.IsNullOrEmpty(tbNumber1.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber2.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber3.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber4.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber5.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber6.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber7.Text.Trim())
                    && string.IsNullOrEmpty(tbNumber8.Text.Trim()))
                {
                    showSmsTab = false;
                }
                else
                {
                    showSmsTab = true;
                }

                var parentControl = this.TryFindParent<UserControl>();
                if (parentControl != null)
                {
                    ((MainControl)parentControl).ShowTextSMSTab(showSmsTab);
                }

            }

        }

        /// <summary>
        /// Returns true when the text is empty or all digits, after cutting it to the given length;
        /// for limit 5, input 123456 becomes 12345, and 12x is rejected at x.
        /// </summary>
        private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox.Text.Length > validateTextBoxLenght)
            {
                txtBox.Text = txtBox.Text.Substring(0, validateTextBoxLenght);
            }

            // проверка формата. 
            string invalidData = txtBox.Text;
            bool proverkaOk = true;
            foreach (char c in invalidData.ToCharArray())
            {
                proverkaOk = IsDigit(c);
                if (!proverkaOk)
                {
                    // The template gets the whole text as its first argument and the bad character
                    // as its second.
                    MessageBoxWpf.Show(string.Format(templateMessage,
                        invalidData, c.ToString()), string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning,
                        WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    txtBox.Text = string.Empty;
                    txtBox.Focus();
                    // Returns at the first bad character, so later characters are not checked and
                    // only one warning is shown.
                    return false;
                }
            }

            return true;
        }
    }
}
