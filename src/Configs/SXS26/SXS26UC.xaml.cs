/*
 * Backs a WPF settings panel for an SXS26Configuration, binding its Main element to the
 * configuration, which starts as SXS26Configuration.Instance. Three combo boxes pick the main path
 * and two backup transmission paths. Each handler records its choice, undoes a non-Unknown path
 * already held by another slot by resetting that box to its first item, and reports all three
 * choices to the enclosing MainControl. Keystrokes pass through the configuration's preview
 * filters, while text-changed handlers cap the length, warn about and clear invalid characters,
 * and for phone numbers tell MainControl whether to show the text SMS tab.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// Interaction logic for SXS26UC.xaml
    /// </summary>
    public partial class SXS26UC : UserControl
    {
        /// <summary>
        /// Registered with a change callback, so any new value set from code or a binding rebinds
        /// Main; the default is null.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty
           = DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(SXS26UC), new UIPropertyMetadata(null, onConfigurationChanged));

        /// <summary>
        /// Runs on each change of Configuration and sets Main's DataContext to the new value, so
        /// assigning null leaves Main with no data context; senders that are not SXS26UC are
        /// ignored.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SXS26UC configUC = d as SXS26UC;
            if (configUC == null)
            {
                return;
            }
            configUC.Main.DataContext = e.NewValue;
        }

        public SXS26Configuration Configuration
        {
            get
            {
                return (SXS26Configuration)GetValue(ConfigurationProperty);
            }
            set
            {
                SetValue(ConfigurationProperty, value);
            }
        }

        /// <summary>
        /// Hands out the password text box itself, not its text.
        /// </summary>
        public TextBox Password
        {
            get
            {
                return tbPassword;
            }
        }

        /// <summary>
        /// Last key chosen in the main path box; the three path properties are checked against each
        /// other for duplicates and sent together to MainControl.
        /// </summary>
        private Enums.TransmissionPathEnum NewTransmissionPathMain { get; set; }
        private Enums.TransmissionPathEnum NewTransmissionPathBackup1 { get; set; }
        private Enums.TransmissionPathEnum NewTransmissionPathBackup2 { get; set; }
        
        public SXS26UC()
        {
            InitializeComponent();
            // Setting the property fires onConfigurationChanged, which binds Main to the shared
            // instance.
            Configuration = SXS26Configuration.Instance;
            Main.DataContext = Configuration;
        }

        private void cbBackup1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Items must be KeyValuePair entries of path and display text; any other item type
                // makes this cast throw InvalidCastException.
                KeyValuePair<Enums.TransmissionPathEnum, string> transmissionPath = (KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0];
                // The key is stored before the check, so a rejected duplicate sits here until the
                // reset to the first item raises this handler again and overwrites it.
                NewTransmissionPathBackup1 = transmissionPath.Key;

                // Unknown is exempt from the duplicate check, so several slots may hold it at once;
                // any other path may appear in only one of Main, Backup1 or Backup2.
                if (transmissionPath.Key != Enums.TransmissionPathEnum.Unknown && (transmissionPath.Key == NewTransmissionPathMain || transmissionPath.Key == NewTransmissionPathBackup2))
                {
                    // The reset re-enters this handler with the first item, which does the check
                    // and the report; returning here keeps the duplicate from being reported.
                    ShowTransmissionPathWarningMessage(sender, transmissionPath.Key);
                    return;
                }
                TransmissionPathChanged();
            }
        }

        private void cbMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                KeyValuePair<Enums.TransmissionPathEnum, string> transmissionPath = (KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0];
                NewTransmissionPathMain = transmissionPath.Key;

                // Example: if Backup1 holds a path and Main picks the same one, the Main box is
                // reset; Unknown in Main passes even while a backup holds Unknown.
                if (transmissionPath.Key != Enums.TransmissionPathEnum.Unknown && (transmissionPath.Key == NewTransmissionPathBackup1 || transmissionPath.Key == NewTransmissionPathBackup2 ))
                {
                    ShowTransmissionPathWarningMessage(sender, transmissionPath.Key);
                    return;
                }
                TransmissionPathChanged();
            }
        }

        private void cbBackup2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                KeyValuePair<Enums.TransmissionPathEnum, string> transmissionPath = (KeyValuePair<Enums.TransmissionPathEnum, string>)e.AddedItems[0];
                NewTransmissionPathBackup2 = transmissionPath.Key;

                // No return follows the reset, so the report below runs after the nested call from
                // the reset, using the value that call stored.
                if (transmissionPath.Key != Enums.TransmissionPathEnum.Unknown && (transmissionPath.Key == NewTransmissionPathMain || transmissionPath.Key == NewTransmissionPathBackup1))
                {
                    ShowTransmissionPathWarningMessage(sender, transmissionPath.Key);
                }
                TransmissionPathChanged();
            }
        }

        private void TransmissionPathChanged()
        {
            // The ancestor is cast to MainControl, so another UserControl type throws
            // InvalidCastException; no ancestor skips the report.
            var userControl = this.TryFindParent<UserControl>();
            if (userControl != null)
            {
                ((MainControl)userControl).ShowTransmitterPathTabs(NewTransmissionPathMain, NewTransmissionPathBackup1, NewTransmissionPathBackup2);
            }
        }

        /// <summary>
        /// Handles a rejected selection by moving the combo box back to its first item; a sender
        /// that is not a ComboBox, or one with no items, is left unchanged.
        /// </summary>
        private void ShowTransmissionPathWarningMessage(object sender, Enums.TransmissionPathEnum transmissionPath)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (comboBox.Items.Count > 0)
                {
                    // When this changes the selection, it raises SelectionChanged on the same box
                    // and re-enters its handler synchronously with the first item.
                    comboBox.SelectedItem = comboBox.Items[0];
                }
            }
        
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Main is bound again each time the control loads.
            Main.DataContext = Configuration;
        }

        /// <summary>
        /// Validates keyboard input - only digits are allowed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // 12 is the maximum length passed to the configuration's input filter; the preview
            // handlers differ only in limit and filter.
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }

        /// <summary>
        /// Validates keyboard input - only digits are allowed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void PreviewTextInputPIN(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 8, e);
        }

        /// <summary>
        /// Validates keyboard input - only hexadecimal characters are allowed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void PreviewTextInputTelInf(object sender, TextCompositionEventArgs e)
        {
            // 4 matches the truncation limit in TextHexIdenfChanged.
            Configuration.PreviewTextHex_19AF(sender as TextBox, 4, e);
        }

        /// <summary>
        /// Validates keyboard input - only digits are allowed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void PreviewTextInputObjectNumber(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 5, e);
        }

        /// <summary>
        /// Validates keyboard input - limits the password length.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextCompositionEventArgs"/> instance containing the event data.</param>
        private void PreviewTextInputPsw(object sender, TextCompositionEventArgs e)
        {
            // 10 matches the cap in OnTextPswChanged.
            Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        private void TextPINChanged(object sender, TextChangedEventArgs e)
        {
            // 8 matches the PIN preview limit; the resource string is the warning template.
            OnTextChanged(sender, 8, Miviro.UniConfig.Properties.Resources.WrongFormatPIN, e);
        }

        private void TextTransNumberChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(sender, 5, Miviro.UniConfig.Properties.Resources.WrongFormatTransNumber, e);
        }

        /// <summary>
        /// Validation of Phone Identification Number
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        private void TextHexIdenfChanged(object sender, TextChangedEventArgs e)
        {
            TextBox phoneIdentificationBox = sender as TextBox;
            // Assigning Text inside this handler raises TextChanged again, so the shortened text
            // is checked by a nested call before this one goes on.
            if (phoneIdentificationBox.Text.Length > 4)
            {
                phoneIdentificationBox.Text = phoneIdentificationBox.Text.Substring(0, 4);
            }

            string strTexBox = phoneIdentificationBox.Text;
            bool result = true;
            // Example: "1A2g" stops at 'g', because IsDigitOrHex accepts only uppercase A to F;
            // the warning gets the whole text as {0} and 'g' as {1}.
            foreach (char c in strTexBox.ToCharArray())
            {
                result = IsDigitOrHex(c);
                if (result == false)
                {
                    string message = string.Format(Miviro.UniConfig.Properties.Resources.WrongFormatIdenf, strTexBox, c.ToString());
                    MessageBoxWpf.Show(message, string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    // Clearing re-enters this handler with empty text, which passes because there
                    // is nothing to check.
                    phoneIdentificationBox.Text = string.Empty;
                    phoneIdentificationBox.Focus();
                    break;
                }
            }
            // result is true for valid or empty text and false only after a rejected character.
            e.Handled = result;
        }

        protected void OnTextPswChanged(object sender, TextChangedEventArgs e)
        {
            TextBox telefonBox = sender as TextBox;
            // Only the length is capped here, with no character check; the assignment re-enters
            // this handler once with the shortened text.
            if (telefonBox.Text.Length > 10)
            {
                telefonBox.Text = telefonBox.Text.Substring(0, 10);
            }
        }

        private bool IsDigitOrHex(char c)
        {
            // && binds tighter than ||, so this tests for a digit or one of six uppercase letters;
            // lowercase a to f return false.
            if (c >= '0' && c <= '9' || c == 'A'|| c == 'B'|| c == 'C'|| c == 'D'|| c == 'E'|| c == 'F')
                return true;
            return false;
        }

        private bool IsDigit(char c)
        {
            if (c >= '0' && c <= '9')
                return true;
            return false;
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The tab updates only after text passes validation; a rejected entry is cleared, and
            // that clearing re-enters this handler with empty text, which passes and updates the
            // tab.
            if (OnTextChanged(sender, 12, Miviro.UniConfig.Properties.Resources.WrongFormatPhoneNumber, e) == true)
            {
                bool isTextBoxIsFilled = false;
                // The tab counts as filled if this box has any text or any of tbNumber1 to
                // tbNumber8 has non-blank text. Example: clearing one box while another holds
                // "123" keeps the tab, and clearing the last filled box hides it.
                if ((sender as TextBox).Text.Length > 0)
                {
                    isTextBoxIsFilled = true;
                }
                else if (string.IsNullOrEmpty(tbNumber1.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber2.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber3.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber4.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber5.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber6.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber7.Text.Trim()) && 
                    string.IsNullOrEmpty(tbNumber8.Text.Trim()))
                {
                    isTextBoxIsFilled = false;
                }
                else
                {
                    isTextBoxIsFilled = true;
                }
                

                //Hide/show TextSMS tab
                var userControl = this.TryFindParent<UserControl>();
                if (userControl != null)
                {
                    ((MainControl)userControl).ShowTextSMSTab(isTextBoxIsFilled);
                }
            }
        }

        /// <summary>
        /// Shared check for numeric fields: text over the limit is cut to it, then the first
        /// non-digit shows a warning built from templateMessage, clears and focuses the box, and
        /// returns false. True means every remaining character is a digit, including empty text.
        /// </summary>
        private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e)
        {
            TextBox phoneTextBox = sender as TextBox;
            if (phoneTextBox.Text.Length > validateTextBoxLenght)
            {
                phoneTextBox.Text = phoneTextBox.Text.Substring(0, validateTextBoxLenght);
            }

            string strTexBox = phoneTextBox.Text;
            foreach (char c in strTexBox.ToCharArray())
            {
                if (!IsDigit(c))
                {
                    // The template's {0} receives the entered text and {1} the offending
                    // character.
                    string message = string.Format(templateMessage, strTexBox, c.ToString());
                    MessageBoxWpf.Show(message, string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    phoneTextBox.Text = string.Empty;
                    phoneTextBox.Focus();
                    return false;
                }
            }
            return true;
        }
    }
}
