/*
 * Code-behind for a WPF user control that binds mainGrid to the shared SXS26new_i configuration
 * and limits its text boxes to ten characters. Typed input is filtered through two configuration
 * helpers, and TextChanged cuts any longer text that arrives by another route.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig;


namespace Miviro.UniConfig.Configs.SXS26new_i {
    public partial class InputsAndOutputsUC : UserControl {

        #region AddSXS22new Vstupy + Vystupy
        public static readonly DependencyProperty ConfigurationProperty = System.Windows.DependencyProperty.Register(
           "Configuration", typeof(SXS26new_iConfiguration), typeof(InputsAndOutputsUC), new UIPropertyMetadata(null));

        public SXS26new_iConfiguration Configuration {
            get { return (SXS26new_iConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public InputsAndOutputsUC() {
            Configuration = SXS26new_iConfiguration.Instance;
            InitializeComponent();
            this.mainGrid.DataContext = this.Configuration;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            this.mainGrid.DataContext = this.Configuration;
        }

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e) {
            this.Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
            // The limit of 10 passed here matches the truncation length in OnTextChanged.
            this.Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        protected void OnTextChanged(object sender, TextChangedEventArgs e) {
            var tb = sender as TextBox;
            if(tb.Text.Length > 10) {
                // Setting Text raises TextChanged again, but the new text is exactly 10 long, so
                // the second call changes nothing. An 11-character text becomes its first 10
                // characters.
                tb.Text = tb.Text.Substring(0, 10);
            } 
        }
        #endregion
    }
}
