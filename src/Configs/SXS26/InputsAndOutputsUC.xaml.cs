namespace Miviro.UniConfig.Configs.SXS26
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for InputsAndOutputsUC.xaml.
    /// </summary>
    public partial class InputsAndOutputsUC : UserControl
    {
        /// <summary>
        /// Variable DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(InputsAndOutputsUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="InputsAndOutputsUC" /> class.
        /// </summary>
        public InputsAndOutputsUC()
        {
            // Every tab binds to the same shared configuration instance.
            this.Configuration = SXS26Configuration.Instance;
            this.InitializeComponent();
            // mainGrid exists only after InitializeComponent, so the data context is set after it.
            this.mainGrid.DataContext = this.Configuration;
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
            this.mainGrid.DataContext = this.Configuration;
        }

        /// <summary>
        /// TextBox PreviewTextInput event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Both checks run on every keystroke: the non-diacritics rule and a limit of 10
            // characters.
            this.Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
            this.Configuration.PreviewTextInputLenght(sender as TextBox, 10, e);
        }

        /// <summary>
        /// TextBox Text Changed event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        protected void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Pasted or bound text does not raise PreviewTextInput, so anything over 10 characters
            // is cut back here. The trim raises TextChanged again, but at 10 characters it stops.
            var textBox = sender as TextBox;
            if (textBox.Text.Length > 10)
            {
                textBox.Text = textBox.Text.Substring(0, 10);
            }
        }
    }
}
