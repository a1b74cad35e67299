/*
 * Code-behind for a WPF user control showing GPRS settings. It binds the element named Main to the
 * configuration from SXS26new_2xConfiguration.Instance and hands IP text input to that
 * configuration for checking. It also keeps keyboard focus in two counter text boxes while they
 * hold a number outside the allowed range.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Miviro.UniConfig.Configs.SXS26new_2x;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    /// <summary>
    /// Interakční logika pro GPRSTabUC.xaml
    /// </summary>
    public partial class GPRSTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration),
            typeof(GPRSTabUC), new UIPropertyMetadata(null));

        public SXS26new_2xConfiguration Configuration
        {
            get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        public GPRSTabUC()
        {
            Configuration = SXS26new_2xConfiguration.Instance;

            InitializeComponent();
            // Set after InitializeComponent, since Main is created there.
            Main.DataContext = Configuration;
        }
        
        #region PreviewTextInputIP

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            // Only the event is passed; the sending TextBox is not.
            Configuration.PreviewTextInputIP(e);
        }
        #endregion
        #region UserControl_Loaded

        /// <summary>
        /// Nastavení datového kontextu
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reapplies the Configuration value, which may have been replaced since construction,
            // when the control loads.
            Main.DataContext = Configuration;
        }
        #endregion
        #region tbCounterActualCommunication_PreviewLostKeyboardFocus

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            // Text that does not parse as an integer, such as empty text, never blocks the focus
            // change.
            if (Int32.TryParse(tbCounterActualCommunication.Text, out val))
            {
                if (val < 4 || val > 255)
                {
                    // Handling the preview lost-focus event cancels the focus change, so the user
                    // cannot leave the box while it holds, for example, 3 or 256; values 4 to 255
                    // pass.
                    e.Handled = true;
                }
            }
        }
        #endregion
        #region tbCounterBackupCommunication_PreviewLostKeyboardFocus

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (Int32.TryParse(tbCounterBackupCommunication.Text, out val))
            {
                // Same range as the actual counter, except that 0 is also accepted: 0 and 4 leave
                // freely, while 1 to 3 and 256 keep focus.
                if ((val < 4 && val != 0)|| val > 255)
                {
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
