/*
 * Hosts the device data view for an STX20E configuration. Whatever is assigned to the
 * Configuration dependency property becomes the DataContext of the Main element, so the bindings
 * inside Main follow that object.
 */
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX20E
{
    /// <summary>
    /// Interakční logika pro DeviceDataUC.xaml
    /// </summary>
    public partial class DeviceDataUC : UserControl
    {
        /// <summary>
        /// The change callback keeps Main's DataContext in step whenever the property is set or
        /// bound after construction.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX20EConfiguration), typeof(DeviceDataUC), new UIPropertyMetadata(null, onConfigurationChanged));
        /// <summary>Datový zdroj</summary>
        public STX20EConfiguration Configuration
        {
            get { return (STX20EConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DeviceDataUC control = d as DeviceDataUC;
            if (control == null)
                return;
            control.Main.DataContext = e.NewValue;
        }
        public DeviceDataUC()
        {
            InitializeComponent();
            // Configuration still has its default of null here unless something set it already, so
            // Main starts with that value until the callback replaces it.
            Main.DataContext = Configuration;
        }
    }
}
