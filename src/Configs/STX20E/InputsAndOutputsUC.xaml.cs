/*
 * Shows the inputs and outputs of an STX20E configuration. It forwards the Configuration
 * dependency property into the DataContext of the Main element.
 */
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX20E
{
    /// <summary>
    /// Interakční logika pro InputsAndOutputsUC.xaml
    /// </summary>
    public partial class InputsAndOutputsUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX20EConfiguration), typeof(InputsAndOutputsUC), new UIPropertyMetadata(null, onConfigurationChanged));
        /// <summary>Datový zdroj</summary>
        public STX20EConfiguration Configuration
        {
            get { return (STX20EConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        /// <summary>
        /// Ignores senders that are not this control type. Otherwise the new value, including null,
        /// replaces Main's DataContext.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            InputsAndOutputsUC control = d as InputsAndOutputsUC;
            if (control == null)
                return;
            control.Main.DataContext = e.NewValue;
        }

        public InputsAndOutputsUC()
        {
            InitializeComponent();
            // Seeds Main with the current value, which is null by default. A later assignment or
            // binding reaches Main through the change callback.
            Main.DataContext = Configuration;
        }
    }
}
