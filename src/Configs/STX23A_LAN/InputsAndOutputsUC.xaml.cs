/*
 * Code-behind for the inputs and outputs view. It only ties its Main element's DataContext to the
 * STX23A_LANConfiguration assigned to Configuration.
 */
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Interaction logic for InputsAndOutputsUC.xaml
    /// </summary>
    public partial class InputsAndOutputsUC : UserControl
    {

        #region Properties
        public STX23A_LANConfiguration Configuration
        {
            get { return this.GetValue(ConfigurationProperty) as STX23A_LANConfiguration; }
            set { this.SetValue(ConfigurationProperty, value); }
        }
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_LANConfiguration), typeof(InputsAndOutputsUC),
                new UIPropertyMetadata(null, new PropertyChangedCallback(onConfigurationChanged)));
        #endregion

        public InputsAndOutputsUC()
        {
            InitializeComponent();
            // Configuration is still null during construction, so binding happens in
            // onConfigurationChanged.
            this.Main.DataContext = this.Configuration;
        }

        private static void onConfigurationChanged(DependencyObject d,
         DependencyPropertyChangedEventArgs e)
        {
            InputsAndOutputsUC uc = d as InputsAndOutputsUC;
            if (uc == null)
                return;
            // Main follows each newly assigned configuration, or null when it is cleared.
            uc.Main.DataContext = e.NewValue;
        }
    }
}
