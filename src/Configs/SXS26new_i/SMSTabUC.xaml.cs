/*
 * Holds the SMS tab of the SXS26new_i configuration and binds it to the shared
 * SXS26new_iConfiguration singleton. Typing in the PCO phone number box enables or disables the
 * dependent fields, and keystrokes into the phone number are filtered by a configuration helper.
 */
using Miviro.UniConfig;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace Miviro.UniConfig.Configs.SXS26new_i
{
    public partial class SMSTabUC : UserControl
    {
        public SXS26new_iConfiguration Configuration
        {
            get { return (SXS26new_iConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26new_iConfiguration), typeof(SMSTabUC), new UIPropertyMetadata(null));

        public SMSTabUC()
        {
            // Main only exists after InitializeComponent, so its data context is assigned
            // afterwards. SMSTextUC takes the same singleton, so both tabs edit one object.
            this.Configuration = SXS26new_iConfiguration.Instance;
            this.InitializeComponent();
            this.Main.DataContext = this.Configuration;
        }

        private void tbPhoneNumberPCO_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any character enables the six dependent controls, and clearing the box disables them
            // again.
            if ((sender as TextBox).Text.Length > 0)
                this.IsEditable(true);
            else
                this.IsEditable(false);
        }

        private void IsEditable(bool isEditable)
        {
            this.tbAddresse.IsEnabled =
            this.tbNet.IsEnabled =
            this.tbCounterActualCommunication.IsEnabled =
            this.tbCounterBackupCommunication.IsEnabled =
            this.cbDontSendInfo.IsEnabled =
            this.cbTestTlfLine.IsEnabled = isEditable;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Assigning again on Loaded picks up the current Configuration value in case the
            // property was replaced after construction.
            this.Main.DataContext = this.Configuration;
        }

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // The value 12 is the length limit passed to the helper, which decides what input is
            // accepted.
            this.Configuration.PreviewTextInputNumberLenght((sender as TextBox), 12, e);
        }
    }
}
