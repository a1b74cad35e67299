/*
 * Code-behind for a WPF user control listing inputs and outputs. It binds mainGrid to the
 * configuration from SXS26new_2xConfiguration.Instance and keeps names in its text boxes to at
 * most 10 characters. Typed characters are filtered first, and the whole text is trimmed
 * afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig.Configs.SXS26new_2x;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    /// <summary>
    /// Interakční logika pro InputsAndOutputsUC.xaml
    /// </summary>
    public partial class InputsAndOutputsUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration),
            typeof(InputsAndOutputsUC), new UIPropertyMetadata(null));

        public SXS26new_2xConfiguration Configuration
        {
            get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        public InputsAndOutputsUC()
        {
            Configuration = SXS26new_2xConfiguration.Instance;

            InitializeComponent();
            // mainGrid is created by InitializeComponent, so this assignment must come after it.
            mainGrid.DataContext = Configuration;
        
        }

        #region UserControl_Loaded

        /// <summary>
        /// Nastavení datového kontextu
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            mainGrid.DataContext = Configuration;
        }
        #endregion
        #region TextBoxPreviewTextInput

        private void PreviewTextBoxInput(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
            // Runs after the diacritics check on the same event, with 10 passed along as the
            // limit.
            Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }
        #endregion
        #region OnTextChanged

        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            // Typed input passes through PreviewTextBoxInput, but pasted text does not raise that
            // event, so this trims any longer result; for example, 12 characters keep their first
            // 10. The assignment raises TextChanged again, and that second call stops at length
            // 10.
            if (tb.Text.Length > 10)
            {
                tb.Text = tb.Text.Substring(0, 10);
            }
        }
        #endregion
    }
}
