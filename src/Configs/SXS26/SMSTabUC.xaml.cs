/*
 * Provides the SMS settings tab, bound to the shared SXS26Configuration singleton. The dependent
 * fields stay disabled while the PCO phone number box is empty. Phone-number typing is filtered by
 * the configuration's length-limiting helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// Interaction logic for SMSTabUC.xaml
    /// </summary>
    public partial class SMSTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(SMSTabUC), new UIPropertyMetadata(null));

        public SXS26Configuration Configuration
        {
            get { return (SXS26Configuration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public SMSTabUC()
        {
            Configuration = SXS26Configuration.Instance;
            InitializeComponent();
            // Set here and set again on Loaded, so the panel is bound to the configuration both at
            // construction and whenever the control is loaded.
            Main.DataContext = Configuration;
        }

        private void tbPhoneNumberPCO_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Assumes the handler is attached to a TextBox. Any non-empty text, even a single
            // character, enables the dependent fields.
            if ((sender as TextBox).Text.Length > 0)
            {
                IsEditable(true);
            }
            else
            {
                IsEditable(false);
            }
        }

        private void IsEditable(bool isEditable)
        {
            // The chained assignment gives the address, net, both counters and the checkbox the
            // same enabled state.
            tbAddresse.IsEnabled = tbNet.IsEnabled = tbCounterActualCommunication.IsEnabled = tbCounterBackupCommunication.IsEnabled = cbDontSendInfo.IsEnabled = isEditable;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // Passes 12 as the length limit, and the helper receives the event so it can reject
            // the typed input.
            Configuration.PreviewTextInputNumberLenght(sender as TextBox, 12, e);
        }
    }
}
