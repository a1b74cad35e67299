/*
 * Code-behind for a WPF user control that edits the shared SXS26new_i configuration. The
 * constructor and the Loaded handler both point the Main element's DataContext at that singleton.
 * Three PreviewTextInput handlers pass each keystroke and its TextBox to the configuration's
 * filtering helpers, two of them with a length argument of 4.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig;


namespace Miviro.UniConfig.Configs.SXS26new_i {
    public partial class CIDMessageUC : UserControl {

        #region AddSXS22new CIDMessageUC, Tab43
        public static readonly DependencyProperty ConfigurationProperty = System.Windows.DependencyProperty.Register(
           "Configuration", typeof(SXS26new_iConfiguration), typeof(CIDMessageUC), new UIPropertyMetadata(null));

        public SXS26new_iConfiguration Configuration {
            get { return (SXS26new_iConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public CIDMessageUC() {
            Configuration = SXS26new_iConfiguration.Instance;
            InitializeComponent();
            this.Main.DataContext = this.Configuration;
        }

        /// <summary>
        /// Assigning DataContext again on every load means Main shows whatever Configuration holds
        /// at that moment, even if the property was replaced after construction.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            this.Main.DataContext = this.Configuration;
        }

        private void CidCode_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            this.Configuration.PreviewTextHex(sender as TextBox, 4, e);
        }

        private void CidCodeWithA_PreviewTextInput(object sender, TextCompositionEventArgs e) {
            this.Configuration.PreviewTextWithA(sender as TextBox, 4, e);
        }

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e) {
            this.Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
        }
        #endregion

    }
}
