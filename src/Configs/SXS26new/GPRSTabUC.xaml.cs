/*
 * Code-behind for the GPRS tab. It binds Main to the shared configuration and passes IP text input
 * to the configuration. It also keeps keyboard focus in two counter boxes while they hold an
 * out-of-range number.
 */
#region Using
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace Miviro.UniConfig.Configs.SXS26new
{
    //==================================================================================================================
    public partial class GPRSTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26newConfiguration), typeof(GPRSTabUC), new UIPropertyMetadata(null));

        public SXS26newConfiguration Configuration
        {
            get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public GPRSTabUC()
        {
            Configuration = SXS26newConfiguration.Instance;
            InitializeComponent();
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputIP(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Only the event is passed on, not the TextBox.
            Configuration.PreviewTextInputIP(e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            Main.DataContext = Configuration;
        }

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int num;
            if (Int32.TryParse(tbCounterActualCommunication.Text, out num))
            {
                // Marking PreviewLostKeyboardFocus handled keeps focus in the box. For example, 3
                // or 256 hold focus, while 4 to 255 let it go. Text that does not parse as an int,
                // such as empty text, letters or an overflowing number, never blocks.
                if ((num < 4) || (num > 255))
                {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int num;
            if (Int32.TryParse(tbCounterBackupCommunication.Text, out num))
            {
                // Like the actual counter, except that 0 is also accepted. So 0 and 4 to 255 pass,
                // while 1 to 3, negatives and values above 255 keep focus.
                if (((num < 4) && (num != 0)) || (num > 255))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
