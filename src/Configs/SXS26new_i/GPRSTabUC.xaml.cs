/*
 * Code-behind for a WPF user control bound to the shared SXS26new_i configuration. It sends
 * IP-address keystrokes to the configuration's filter. It also keeps focus in two counter boxes
 * while their text parses to a number outside the allowed range.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig;


namespace Miviro.UniConfig.Configs.SXS26new_i {
    public partial class GPRSTabUC : UserControl {

        #region AddedSXS22new GPRSTab, Tab2
        public static readonly DependencyProperty ConfigurationProperty = System.Windows.DependencyProperty.Register("Configuration", typeof(SXS26new_iConfiguration), typeof(GPRSTabUC), new UIPropertyMetadata(null));

        public SXS26new_iConfiguration Configuration {
            get { return (SXS26new_iConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public GPRSTabUC() {
            Configuration = SXS26new_iConfiguration.Instance;
            InitializeComponent();
            this.Main.DataContext = this.Configuration;
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e) {
            this.Configuration.PreviewTextInputIP(e);
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            this.Main.DataContext = this.Configuration;
        }

        /// <summary>
        /// Setting Handled on PreviewLostKeyboardFocus keeps focus in the box. For example, 3 or
        /// 300 hold focus and 4 to 255 let it go. Text that does not parse as an integer is not
        /// checked here and never holds focus.
        /// </summary>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            int inputValue;
            if(Int32.TryParse(tbCounterActualCommunication.Text, out inputValue)) {
                if(inputValue < 4 || inputValue > 255) {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) {
            int inputValue;
            if(Int32.TryParse(tbCounterBackupCommunication.Text, out inputValue)) {
                // Unlike the actual counter, the backup counter also accepts 0. So 0 and 4 to 255
                // pass, while 1 to 3 and anything above 255 hold focus.
                if((inputValue < 4 && inputValue != 0) || inputValue > 255) {
                    e.Handled = true;
                }
            }
        }
    }
}
