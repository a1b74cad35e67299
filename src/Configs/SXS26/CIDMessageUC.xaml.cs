namespace Miviro.UniConfig.Configs.SXS26
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for CIDMessageUC.xaml.
    /// </summary>
    public partial class CIDMessageUC : UserControl
    {
        /// <summary>
        /// Variable DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(CIDMessageUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="CIDMessageUC" /> class.
        /// </summary>
        public CIDMessageUC()
        {
            // Every tab binds to the same shared configuration instance.
            this.Configuration = SXS26Configuration.Instance;
            this.InitializeComponent();
            // Main exists only after InitializeComponent, so the data context is set after it.
            this.Main.DataContext = this.Configuration;
        }

        /// <summary>
        /// Gets or sets Configuration.
        /// </summary>
        public SXS26Configuration Configuration
        {
            get
            {
                return (SXS26Configuration)GetValue(ConfigurationProperty);
            }

            set
            {
                SetValue(ConfigurationProperty, value);
            }
        }

        /// <summary>
        /// UserControl Loaded event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reapplying the data context on every load lets a Configuration assigned after
            // construction take effect.
            this.Main.DataContext = this.Configuration;
        }

        /// <summary>
        /// Cid Code PreviewTextInput event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void CidCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Passes a limit of 4 to the shared hex input check.
            this.Configuration.PreviewTextHex(sender as TextBox, 4, e);
        }

        /// <summary>
        /// CidCodeWithA PreviewTextInput event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void CidCodeWithA_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Passes a limit of 4 to the shared check that also admits "A".
            this.Configuration.PreviewTextWithA(sender as TextBox, 4, e);
        }

        /// <summary>
        /// The TextBox PreviewTextInput event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text goes through the shared non-diacritics check.
            this.Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
        }
    }
}
