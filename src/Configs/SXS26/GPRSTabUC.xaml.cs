namespace Miviro.UniConfig.Configs.SXS26
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for GPRSTabUC.xaml.
    /// </summary>
    public partial class GPRSTabUC : UserControl
    {
        /// <summary>
        /// Variable DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(GPRSTabUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="GPRSTabUC" /> class.
        /// </summary>
        public GPRSTabUC()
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
        /// Preview Text Input IP method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            // Typed IP text goes through the shared IP input check.
            this.Configuration.PreviewTextInputIP(e);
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
        /// TextBox tbCounterActualCommunication PreviewLostKeyboardFocus event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus stays in the box while the value is outside 4–255. Text that is not an integer
            // is let through.
            var number = 0;
            if (int.TryParse(this.tbCounterActualCommunication.Text, out number))
            {
                if (number < 4 || number > 255)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// TextBox tbCounterBackupCommunication PreviewLostKeyboardFocus event method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The backup counter also accepts 0. So 0 and 4–255 pass, while 1–3 and anything above
            // 255 keep focus.
            var number = 0;
            if (int.TryParse(this.tbCounterBackupCommunication.Text, out number))
            {
                if ((number < 4 && number != 0) || number > 255)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
