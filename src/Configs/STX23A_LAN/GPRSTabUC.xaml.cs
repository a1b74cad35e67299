/*
 * Code-behind for the GPRS settings tab of an STX23A_LANConfiguration. It binds its Main element
 * to the assigned configuration and restricts phone numbers and IP text as the user types. It also
 * keeps focus in the communication counter boxes while their values are out of range. Phone number
 * text is truncated to 12 characters and rejected, with a warning dialog, if any character is not
 * an ASCII digit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Miviro.UniConfig.Configs.STX23A_LAN;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    public partial class GPRSTabUC : UserControl
    {
        public STX23A_LANConfiguration Configuration
        {
            get { return this.GetValue(ConfigurationProperty) as STX23A_LANConfiguration; }
            set { this.SetValue(ConfigurationProperty, value); }
        }
        // Using a DependencyProperty as the backing store for Configuration.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_LANConfiguration), typeof(GPRSTabUC),
                new UIPropertyMetadata(null, new PropertyChangedCallback(onConfigurationChanged)));
       
        public GPRSTabUC()
        {
            InitializeComponent();
            this.Main.DataContext = this.Configuration;
        }
        #region Methods
        private static void onConfigurationChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
        {
            GPRSTabUC uc = d as GPRSTabUC;
            if (uc == null)
                return;
            uc.Main.DataContext = e.NewValue;
        }
        #endregion
        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // The 12 here is the phone number length handed to the configuration's length check.
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Setting Handled on PreviewLostKeyboardFocus cancels the focus change. For example, 1
            // or 300 keeps the cursor in the box, while 2 or 255 lets it leave. Empty or
            // non-numeric text fails TryParse, so focus may move on.
            int val;
            if (int.TryParse(tbCounterActualCommunication.Text, out val))
            {
                if (val < 2 || val > 255)
                    e.Handled = true;
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (int.TryParse(tbCounterBackupCommunication.Text, out val))
            {
                // The backup counter follows the same 2 to 255 rule as the actual counter.
                if (val < 2 || val > 255)
                    e.Handled = true;
            }
        }

        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {

            // Inside the class, the leading ^ negates the set of digits, '|', '^' and '.'. Any
            // other character, such as a letter, marks the input as handled so it is not inserted.
            Regex regex = new Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The phone number limit is 12 characters. The resource string is the warning template
            // shown for a bad character.
            OnTextChanged(sender, 12, Properties.Resources.WrongFormatPhoneNumber, e);
        }

        /// <summary>
        /// Setting textBox.Text here raises TextChanged again, so the check reruns on the truncated
        /// or cleared text. For example, "12345678901234" becomes "123456789012". templateMessage
        /// receives the whole input as {0} and the first offending character as {1}. After the
        /// warning, the box is emptied and refocused and the method returns false.
        /// </summary>
        private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox.Text.Length > validateTextBoxLenght)
                textBox.Text = textBox.Text.Substring(0, validateTextBoxLenght);
            string input = textBox.Text;
            foreach (char c in input.ToCharArray())
            {
                if (!IsDigit(c))
                {
                    MessageBoxWpf.Show(String.Format(templateMessage, input, c.ToString()), String.Empty,
                             WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    textBox.Text = String.Empty;
                    textBox.Focus();
                    return false;
                }
            }
            return true;
        }
        private bool IsDigit(char c)
        {
            // Only '0' to '9' count, unlike char.IsDigit, which also accepts other Unicode decimal
            // digits.
            return (c >= '0' && c <= '9');
        }
    }
}
