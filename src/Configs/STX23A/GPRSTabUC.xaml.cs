/*
 * GPRS tab bound to an STX23AConfiguration through its Main element, with input guards for its
 * text boxes. Two counter boxes refuse to give up focus while they hold a whole number outside 2
 * to 255. The IP and phone boxes filter keystrokes through the configuration. The phone box's
 * TextChanged handler cuts the text to 12 characters, and clears it with a warning when a
 * character other than a digit or '+' appears.
 */
using Miviro.UniConfig.Properties;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Interaction logic for GPRSTabUC.xaml
    /// </summary>
    public partial class GPRSTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23AConfiguration),
                 typeof(GPRSTabUC),
                 new UIPropertyMetadata(null,
                     new PropertyChangedCallback(onConfigurationChanged)));

        public STX23AConfiguration Configuration
        {
            get
            {
                return (STX23AConfiguration)GetValue(ConfigurationProperty);
            }
            set
            {
                SetValue(ConfigurationProperty, value);
            }
        }

        private static void onConfigurationChanged(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            GPRSTabUC control = d as GPRSTabUC;
            if (control == null) return;

            control.Main.DataContext = e.NewValue;
        }

        public GPRSTabUC()
        {
            InitializeComponent();

            Main.DataContext = Configuration;
        }

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int result;
            // Marking the event handled keeps focus in the box. For example, '1' or '300' holds
            // focus, while '2' to '255' lets it go. Text that is not a whole number, such as an
            // empty box or 'abc', never blocks.
            if (int.TryParse(tbCounterActualCommunication.Text, out result))
            {
                if (result < 2 || result > 255)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int result;
            // Same 2 to 255 rule as the actual-communication counter.
            if (int.TryParse(tbCounterBackupCommunication.Text, out result))
            {
                if (result < 2 || result > 255)
                {
                    e.Handled = true;
                }
            }
        }

        public void PreviewTextInputIP(TextCompositionEventArgs e)
        {
            // Input is refused when it contains any character outside the class of digits, '|',
            // '^' and '.'.
            Regex regex1 = new Regex("[^0-9|^.]+");
            e.Handled = regex1.IsMatch(e.Text);
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            OnTextChanged(sender, 12, Properties.Resources.WrongFormatPhoneNumber, e);
        }

        /// <summary>
        /// Truncating by assigning Text raises TextChanged again, so the method re-enters with at
        /// most 12 characters; clearing the box re-enters it in the same way. For example,
        /// '+4912345678901' becomes '+49123456789'. Typing '12a' shows the warning with '12a' and
        /// 'a' as format arguments, then empties the box and puts focus back on it.
        /// </summary>
        private bool OnTextChanged(object sender,  int validateTextBoxLenght, string templateMessage, TextChangedEventArgs e)
        {
            TextBox txtBox = sender as TextBox;
            if (txtBox.Text.Length > validateTextBoxLenght)
            {
                txtBox.Text = txtBox.Text.Substring(0, validateTextBoxLenght);
            }
            string number = txtBox.Text;
            foreach (char c in number.ToCharArray())
            {
                if (!IsDigit(c))
                {
                    MessageBoxWpf.Show(string.Format(templateMessage, number, c.ToString()), string.Empty, WPFMessageBoxButtons.OK, WPFMessageBoxImage.Warning, WPFMessageBoxResult.None, Application.Current.MainWindow, false);
                    txtBox.Text = string.Empty;
                    txtBox.Focus();
                    return false;
                }
            }          

            return true;
        }

        private bool IsDigit(char c)
        {
            // '+' is accepted in any position, so '12+3' passes.
            return (c >= '0' && c <= '9' || c == '+');
        }
    }
}
