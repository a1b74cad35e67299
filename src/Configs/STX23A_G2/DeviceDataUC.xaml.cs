/*
 * Code-behind for a user control that edits device data of an STX23A_G2 configuration. The
 * Configuration dependency property becomes the DataContext of the Main element, and the input and
 * save handlers delegate to that configuration object.
 */
using Miviro.UniConfig.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_G2
{
    /// <summary>
    /// Interaction logic for DeviceDataUC.xaml
    /// </summary>
    public partial class DeviceDataUC : UserControl
    {
        #region Propeties

        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration), typeof(DeviceDataUC), new UIPropertyMetadata(null, onConfigurationChanged));

        public STX23A_G2Configuration Configuration
        {
            get { return (STX23A_G2Configuration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        /// <summary>
        /// Runs on every Configuration change, including a reset to null, and rebinds Main to the
        /// new value.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as DeviceDataUC;
            if(uc == null)
                return;
            uc.Main.DataContext = e.NewValue;
        }

        #endregion

        #region Constructors

        public DeviceDataUC()
        {
            InitializeComponent();
            // Configuration still holds its null default here; the real binding arrives through
            // onConfigurationChanged once the property is set.
            Main.DataContext = Configuration;
        }

        #endregion

        #region Events

        /// <summary>
        /// These handlers dereference Configuration directly, so it must be set before the user
        /// types or clicks Save.
        /// </summary>
        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNumberVal(sender as TextBox, 255, e);
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void SaveClick(object sender, RoutedEventArgs e)
        {
            Configuration.SaveDeviceData();
        }

        #endregion
    }
}
