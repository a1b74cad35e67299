/*
 * Code-behind for a user control showing the JANUS inputs and outputs. It takes the static
 * JANUSConfiguration.Instance as its Configuration and makes it the DataContext of mainGrid. Typed
 * text is filtered by two Configuration checks, and text over 10 characters is cut back.
 */
namespace Miviro.UniConfig.Configs.JANUS
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for InputsAndOutputsUC.xaml
    /// </summary>
    public partial class InputsAndOutputsUC
    {
        /// <summary>
        /// Platform dependency property
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register(
            "Configuration", typeof(JANUSConfiguration), typeof(InputsAndOutputsUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Platform configuration
        /// </summary>
        public JANUSConfiguration Configuration { get { return (JANUSConfiguration)GetValue(ConfigurationProperty); } set { SetValue(ConfigurationProperty, value); } }


        /// <summary>
        /// Konstruktor tak√© inicializuje komponentu: InitializeComponent();
        /// </summary>
        public InputsAndOutputsUC()
        {
            // Configuration is set first, but mainGrid exists only after InitializeComponent, so
            // the DataContext is assigned after that call.
            Configuration = JANUSConfiguration.Instance;
            InitializeComponent();
            mainGrid.DataContext = Configuration;
        }

        /// <summary>
        /// Nastaveni DataContext
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reassigning on Loaded picks up the property's current value if it was replaced after
            // construction.
            mainGrid.DataContext = Configuration;
        }

        /// <summary>
        /// Dynamicka validace textu - znaky a pocet znaku.
        /// </summary>
        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
            Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        protected void OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox currentBox = sender as TextBox;
            if (currentBox.Text.Length > 10)
            {
                // Catches text that bypasses the typed-input checks, such as pasted text:
                // "ABCDEFGHIJKL" becomes "ABCDEFGHIJ". Setting Text raises TextChanged again, but
                // that pass finds 10 characters and stops.
                currentBox.Text = currentBox.Text.Substring(0, 10);
            }
        }
    }
}
