/*
 * Code-behind for the LAN tab: it binds Main to the shared configuration instance and passes IP
 * and MAC-segment key input to the configuration's filters. Three counter boxes keep keyboard
 * focus while they hold an integer outside their allowed range. Text that does not parse as an
 * integer is let through, so only numeric out-of-range values hold focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_G2 {
    public partial class LANTabUC : UserControl {
        #region Dependency properties

        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration), typeof(LANTabUC), new UIPropertyMetadata(null));

        public STX23A_G2Configuration Configuration {
            get { return (STX23A_G2Configuration)GetValue(ConfigurationProperty); }
            set { this.SetValue(ConfigurationProperty, value); }
        }

        #endregion


        #region Constructor

        public LANTabUC()
        {
            // Taken from the singleton, so this tab edits the same object as any other code that
            // reads Instance.
            this.Configuration = STX23A_G2Configuration.Instance;
            this.InitializeComponent();
            this.Main.DataContext = Configuration;
        }

        #endregion


        #region Class methods
        private void PreviewTextInputIP(Object sender, TextCompositionEventArgs e) {
            Configuration.PreviewTextInputIP(e);
        }
        
        #endregion

        // Need to change the information in the LAN tab when the config is loaded
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputMACSegment(object sender, TextCompositionEventArgs e) {
            // The sender is cast with as, so a sender that is not a TextBox reaches the
            // configuration as null.
            Configuration.PreviewTextHex(sender as TextBox, 2, e);
        }

        /// <summary>
        /// Marking the event handled cancels the focus change, so 1 or 300 keeps the caret here
        /// while 2 to 255 lets focus leave.
        /// </summary>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            int val;

            if (Int32.TryParse(tbCounterActualCommunication.Text, out val)) {
                if (val < 2 || val > 255) {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            int val;

            if (Int32.TryParse(tbCounterBackupCommunication.Text, out val)) {
                // Unlike the other counter, 0 is also accepted: 0 and 2 to 255 pass, while 1 or
                // 256 hold focus.
                if ((val < 2 && val != 0) || val > 255) {
                    e.Handled = true;
                }
            }
        }

        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            int val;

            if (Int32.TryParse(tbConnectionLost.Text, out val)) {
                // The lower bound here is 4, so 3 holds focus while 4 passes.
                if (val < 4 || val > 255) {
                    e.Handled = true;
                }
            }
        }
    }
}
