/*
 * Code-behind for the GPRS settings tab of an STX23A_G2 configuration, bound like the other tabs
 * through a Configuration dependency property that becomes Main's DataContext. Text input is
 * filtered by delegating to the configuration. Phone-number text is trimmed to 12 characters and
 * checked digit by digit. The two communication counter boxes keep keyboard focus while they hold
 * a number outside 2 to 255.
 */
using Miviro.UniConfig.Properties;
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_G2
{
    /// <summary>
    /// Interaction logic for GPRSTabUC.xaml
    /// </summary>
    public partial class GPRSTabUC : UserControl
    {
        #region Propeties

        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration), typeof(GPRSTabUC), new UIPropertyMetadata(null, onConfigurationChanged));


        public STX23A_G2Configuration Configuration
        {
            get { return (STX23A_G2Configuration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as GPRSTabUC;
            if (uc == null)
                return;
            uc.Main.DataContext = e.NewValue;
        }

        #endregion

        #region Constructors

        public GPRSTabUC()
        {
            InitializeComponent();
            Main.DataContext = Configuration;
        }

        #endregion

        #region Events

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(12, e);
        }

        /// <summary>
        /// Setting Handled cancels the focus move, so the box keeps focus for a parsed value such
        /// as 1 or 300. Empty or non-numeric text such as "abc" does not parse and lets focus
        /// leave.
        /// </summary>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int counter;
            if (int.TryParse(tbCounterActualCommunication.Text, out counter))
            {
                if (counter < 2 || counter > 255)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int counter;
            if (int.TryParse(tbCounterBackupCommunication.Text, out counter))
            {
                if (counter < 2 || counter > 255)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Handled becomes true, cancelling the keystroke, whenever the typed text contains a
        /// character outside the pattern's class; "1.2" passes and "a" is blocked.
        /// </summary>
        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9|^.]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(sender, 12, Properties.Resources.WrongFormatPhoneNumber, e);
        }

        /// <summary>
        /// Assigning Text inside a TextChanged handler raises TextChanged again, so truncating or
        /// clearing re-enters this method with the shorter text. With a limit of 12,
        /// "1234567890123" becomes "123456789012". Text such as "12a" shows the warning, formatted
        /// with the whole text as {0} and the bad character as {1}, then clears the box and
        /// refocuses it. tbPhoneNumber_TextChanged ignores the returned bool.
        /// </summary>
        private bool OnTextChanged(object sender, int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            //validate textBox lenght
            if (textBox.Text.Length > validateTextBoxLenght)
            {
                textBox.Text = textBox.Text.Substring(0, validateTextBoxLenght);
            }

            string txt = textBox.Text;
            //check each char
            foreach (char c in txt.ToCharArray())
            {
                if (!IsDigit(c))
                {
                    MessageBoxWpf.Show(String.Format(templateMessage, txt, c.ToString()), String.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    textBox.Text = String.Empty;
                    textBox.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Accepts ASCII '0' to '9' only, unlike char.IsDigit, which also accepts other Unicode
        /// decimal digits.
        /// </summary>
        private bool IsDigit(char c)
        {
            if (c >= '0' && c <= '9')
                return true;
            else
                return false;


        }

        #endregion


    }


}
