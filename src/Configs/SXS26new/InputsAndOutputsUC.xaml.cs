/*
 * Code-behind for the inputs-and-outputs view. It binds mainGrid to the shared configuration and
 * limits text boxes to 10 characters, first while typing through the configuration's checks and
 * then after any change by truncation.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace Miviro.UniConfig.Configs.SXS26new
{
    // Partial class InputsAndOutputsUC
    //==================================================================================================================
    public partial class InputsAndOutputsUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26newConfiguration), typeof(InputsAndOutputsUC), new UIPropertyMetadata(null));

        public SXS26newConfiguration Configuration
        {
            get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public InputsAndOutputsUC()
        {
            Configuration = SXS26newConfiguration.Instance;
            InitializeComponent();
            mainGrid.DataContext = Configuration;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            mainGrid.DataContext = Configuration;
        }

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
            // Runs after the diacritics check, with a limit of 10 that matches the truncation in
            // OnTextChanged.
            Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Expects the sender to be a TextBox. Catches text that did not come through typing,
            // such as text set from code: 12 characters become the first 10. Setting Text raises
            // TextChanged again, but the length is then 10, so the loop stops.
            if (tb.Text.Length > 10)
                tb.Text = tb.Text.Substring(0, 10);
        }
    }
}
