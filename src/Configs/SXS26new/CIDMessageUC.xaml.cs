/*
 * Code-behind for a WPF user control that binds its Main element to the shared
 * SXS26newConfiguration instance. Each text-input preview event is handed to a method on that
 * configuration, with the TextBox and, for the two code fields, a value of 4.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

#endregion

namespace Miviro.UniConfig.Configs.SXS26new
{
    //==================================================================================================================
    public partial class  CIDMessageUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26newConfiguration), typeof(CIDMessageUC), new UIPropertyMetadata(null));

        public SXS26newConfiguration Configuration
        {
            get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public CIDMessageUC()
        {
            // Taken from the shared Instance before InitializeComponent, so Configuration already
            // holds a value before any XAML element is created.
            Configuration = SXS26newConfiguration.Instance;
            InitializeComponent();
            // Main exists only after InitializeComponent has run, so its DataContext can only be
            // set from here on.
            Main.DataContext = Configuration;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Re-points Main at the current Configuration, so a value assigned through the
            // dependency property after construction takes effect.
            Main.DataContext = Configuration; 
        }

        private void CidCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextHex(sender as TextBox, 4, e);
        }

        private void CidCodeWithA_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextWithA(sender as TextBox, 4, e);
        }

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
        }
    }
}
