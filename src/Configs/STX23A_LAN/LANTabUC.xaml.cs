/*
 * Code-behind for the LAN settings tab. Unlike the other tabs, it takes its configuration from
 * STX23A_LANConfiguration.Instance and has no change callback, so Main's DataContext is set in the
 * constructor and again on Loaded. Its handlers filter IP and hex MAC input and hold focus in
 * numeric boxes whose values are out of range.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig.Configs.STX23A_LAN;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    public partial class LANTabUC : UserControl
    {
        public STX23A_LANConfiguration Configuration 
        {
            get { return this.GetValue(ConfigurationProperty) as STX23A_LANConfiguration; }
            set { this.SetValue(ConfigurationProperty, value); }
        } 
        // Using a DependencyProperty as the backing store for Configuration.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof (STX23A_LANConfiguration), typeof (LANTabUC),
                                        new UIPropertyMetadata(null));
        
        public LANTabUC()
        {
            // Configuration is set before InitializeComponent, so it is not null when the XAML
            // elements are created.
            Configuration = STX23A_LANConfiguration.Instance;
            InitializeComponent();
            this.Main.DataContext = Configuration;
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Re-applying the DataContext here picks up any Configuration value assigned after
            // construction.
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputMACSegment(object sender, TextCompositionEventArgs e)
        {
            // Allows hex characters, at most 2 per MAC segment.
            Configuration.PreviewTextHex(sender as TextBox, 2, e);
        }

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if(int.TryParse(tbCounterActualCommunication.Text, out val))
            {
                if (val < 2 || val > 255)
                    e.Handled = true;
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (int.TryParse(tbCounterBackupCommunication.Text, out val))
            {
                // The backup counter also accepts 0 as well as 2 to 255. For example, 0 lets focus
                // leave, while 1 or 256 keeps it.
                if (val != 0 && (val < 2 || val > 255))
                    e.Handled = true;
            }
        }

        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (int.TryParse(tbConnectionLost.Text, out val))
            {
                // The connection-lost value must be 4 to 255. Unparseable text does not block the
                // focus change.
                if (val < 4 || val > 255)
                    e.Handled = true;
            }
        }
    }
}
