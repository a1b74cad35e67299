/*
 * Device-data tab that shows an STX23AConfiguration by making it the DataContext of its Main
 * element, and hands text-input checks for its boxes to that configuration.
 */
using Miviro.UniConfig.Configs.STX23A_G2;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Interaction logic for DeviceDataUC.xaml
    /// </summary>
    public partial class DeviceDataUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23AConfiguration),
                 typeof(DeviceDataUC),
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
            DeviceDataUC control = d as DeviceDataUC;
            if (control == null) return;

            // Every new Configuration value, null included, replaces Main's DataContext, so the
            // bindings inside follow the assigned object.
            control.Main.DataContext = e.NewValue;
        }

        public DeviceDataUC()
        {
            InitializeComponent();

            // Copies whatever Configuration holds now, which is usually null; a later assignment
            // reaches Main through onConfigurationChanged.
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // Passes the sending box, the limit 255 and the event to the configuration's check.
            Configuration.PreviewTextInputNumberVal(sender as TextBox, 255, e);
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }
    }
}
