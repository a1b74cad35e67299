/*
 * Code-behind for the LAN settings tab, bound to the shared JANUSConfiguration singleton. IP and
 * MAC text input is filtered by methods on the configuration. Three counter boxes refuse to give
 * up keyboard focus while they hold a number outside their allowed range.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
namespace Miviro.UniConfig.Configs.JANUS {
    /// <summary>
    /// Interaction logic for LANTabUC.xaml
    /// </summary>
    public partial class LANTabUC : UserControl {


        public JANUSConfiguration Configuration {
            get { return (JANUSConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(JANUSConfiguration), typeof(LANTabUC), new UIPropertyMetadata(null));

        public LANTabUC() {

            // Set before InitializeComponent so the Configuration property already has a value
            // while the XAML loads.
            Configuration = Configs.JANUS.JANUSConfiguration.Instance;

            InitializeComponent();

            Main.DataContext = Configuration;
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e) {
            Configuration.PreviewTextInputIP(e);
        }	

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            // Reassigns the main element's DataContext each time the control loads, using the
            // Configuration value current at that moment.
            Main.DataContext = Configuration;
        }

		private void PreviewTextInputMACSegment(object sender, System.Windows.Input.TextCompositionEventArgs e) {
            Configuration.PreviewTextHex(sender as TextBox, 2, e);
        }

        /// <summary>
        /// Marking PreviewLostKeyboardFocus as handled cancels the focus change, so the user stays
        /// in the box until the number is between 2 and 255. Text that does not parse as an integer
        /// is let through.
        /// </summary>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            int value;
            if (Int32.TryParse(tbCounterActualCommunication.Text, out value)) {
                if (value < 2 || value > 255)
                    e.Handled = true;
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            int value;
            if (Int32.TryParse(tbCounterBackupCommunication.Text, out value)) {
                // Zero is also accepted here: "0" and "2" pass, while "1" or "300" keep focus.
                if ((value < 2 && value != 0) || value > 255)
                    e.Handled = true;
            }
        }

        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            int value;
            if (Int32.TryParse(tbConnectionLost.Text, out value)) {
                // The minimum here is 4, so "3" keeps focus and "4" passes.
                if (value < 4 || value > 255)
                    e.Handled = true;
            }
        }
	}
}
