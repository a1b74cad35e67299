/*
 * Shows the shared JANUSConfiguration.Instance on the SMS tab. tbAddresse, tbNet, both counter
 * boxes and cbDontSendInfo can be edited only while the PCO phone number box holds text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.JANUS
{
    /// <summary>
    /// Interaction logic for SMSTabUC.xaml
    /// </summary>
    public partial class SMSTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
           DependencyProperty.Register("Configuration", typeof(JANUSConfiguration),
           typeof(SMSTabUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Instancja JANUS.
        /// </summary>
        public JANUSConfiguration Configuration
        {
            get { return (JANUSConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public SMSTabUC()
        {
            Configuration = JANUSConfiguration.Instance;
            InitializeComponent();
            // Main is created by InitializeComponent, so its DataContext can only be set after
            // that call.
            Main.DataContext = Configuration;
        }

        /// <summary>
        /// Any text, even one character, enables the dependent fields, and clearing the box
        /// disables them again.
        /// </summary>
        private void tbPhoneNumberPCO_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb.Text.Length > 0)
            {
                IsEditable(true);
                return;
            }

            IsEditable(false);
        }

        private void IsEditable(bool isEditable)
        {
            // One chained assignment gives all five controls the same state, so they are always
            // enabled or disabled together.
            tbAddresse.IsEnabled = tbNet.IsEnabled = tbCounterActualCommunication.IsEnabled
                = tbCounterBackupCommunication.IsEnabled = cbDontSendInfo.IsEnabled = isEditable;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // Passes the box, the value 12 and the event to the shared configuration, which
            // decides whether the typed input is accepted.
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }
    }
}
