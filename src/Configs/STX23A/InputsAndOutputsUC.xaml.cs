/*
 * Inputs-and-outputs tab with no logic of its own. Its Configuration dependency property is
 * mirrored into the DataContext of the Main element, so the XAML bindings follow whichever
 * STX23AConfiguration is assigned.
 */
using Miviro.UniConfig.Configs.STX23A_G2;
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Interaction logic for InputsAndOutputsUC.xaml
    /// </summary>
    public partial class InputsAndOutputsUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23AConfiguration),
                 typeof(InputsAndOutputsUC),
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
            InputsAndOutputsUC control = d as InputsAndOutputsUC;
            if (control == null) return;

            // Runs on each change of Configuration, null included.
            control.Main.DataContext = e.NewValue;
        }

        public InputsAndOutputsUC()
        {
            InitializeComponent();

            // Only picks up a value that was set before this point; usually Configuration is still
            // null here, and onConfigurationChanged sets Main's DataContext later.
            Main.DataContext = Configuration;
        }
    }
}
