/*
 * Code-behind for the LAN settings tab. It binds its layout to the shared configuration singleton
 * and forwards IP and MAC keystroke filtering to that configuration. It also keeps keyboard focus
 * inside three numeric boxes while they hold an out-of-range number.
 */
namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for LANTabUC.xaml
    /// </summary>
    public partial class LANTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration), typeof(LANTabUC), new UIPropertyMetadata(null));

        public SXS26new_2xConfiguration Configuration
        {
            get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public LANTabUC()
        {
            // The singleton is assigned before InitializeComponent, so the property already has
            // its value when the XAML parts are built.
            this.Configuration = SXS26new_2xConfiguration.Instance;

            InitializeComponent();

            this.Main.DataContext = Configuration;
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reapplies the same DataContext on Loaded, in case it was replaced after
            // construction.
            this.Main.DataContext = Configuration;
        }

        private void PreviewTextInputMACSegment(object sender, TextCompositionEventArgs e)
        {
            // MAC segments are filtered as hex input limited to 2 characters per box.
            Configuration.PreviewTextHex(sender as TextBox, 2, e);
        }

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int value;

            // Text that does not parse as an int, including an empty box, never blocks focus, so
            // only well-formed numbers are range-checked.
            if (int.TryParse(this.tbCounterActualCommunication.Text, out value))
            {
                // Accepts 2 through 255; for example 1 or 300 keeps focus here, while 4 lets it
                // move on.
                if (value < 2 || value > 255)
                {
                    e.Handled = true;   // not allow correct focus
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int value;

            if (int.TryParse(this.tbCounterBackupCommunication.Text, out value))
            {
                // The backup counter also accepts 0 alongside 2 through 255, so only 1, negatives
                // and values above 255 hold focus.
                if ((value < 2 && value != 0) || value > 255)
                {
                    e.Handled = true; // not allow correct focus
                }
            }
        }

        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int value;

            if (int.TryParse(this.tbConnectionLost.Text, out value))
            {
                // The connection-lost value must be 4 through 255; 3 holds focus.
                if (value < 4 || value > 255)
                {
                    e.Handled = true;   // not allow correct focus
                }
            }
        }
    }
}
