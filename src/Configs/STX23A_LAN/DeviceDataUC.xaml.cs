/*
 * Code-behind for a WPF control that shows device data from an STX23A_LANConfiguration. It filters
 * typed input and saves through that configuration. The inner Main element's DataContext follows
 * whatever object is assigned to Configuration.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig.Configs.STX23A_LAN;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Interaction logic for DeviceDataUC.xaml
    /// </summary>
    public partial class DeviceDataUC : UserControl
    {
        public STX23A_LANConfiguration Configuration
        {
            get { return this.GetValue(ConfigurationProperty) as STX23A_LANConfiguration; }
            set { this.SetValue(ConfigurationProperty, value); }
        }
        // Using a DependencyProperty as the backing store for Configuration.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_LANConfiguration), typeof(DeviceDataUC), 
                new UIPropertyMetadata(null, new PropertyChangedCallback(onConfigurationChanged)));
        public DeviceDataUC()
        {
            InitializeComponent();
            // At this point Configuration still holds its registered default of null. The real
            // DataContext arrives through onConfigurationChanged.
            this.Main.DataContext = this.Configuration;
        }
        #region Methods
        /// <summary>
        /// Runs each time Configuration gets a new value and points Main at it, including null when
        /// the configuration is cleared.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d,
        DependencyPropertyChangedEventArgs e)
        {
            DeviceDataUC uc = d as DeviceDataUC;
            if (uc == null)
                return;
            uc.Main.DataContext = e.NewValue;
        }
        #endregion

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // Checks the typed characters against a numeric limit of 255 using the configuration's
            // helper. Configuration must already be set when the user types.
            Configuration.PreviewTextInputNumberVal(sender as TextBox, 255, e);
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }
        private void SaveClick(object sender, RoutedEventArgs e)
        {
            // Saving is left entirely to the configuration object.
            Configuration.SaveDeviceData();
        }
    }
}
