namespace Miviro.UniConfig.Configs.SXS26
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for LANTabUC.xaml.
    /// </summary>
    public partial class LANTabUC : UserControl
    {
        /// <summary>
        /// Variable DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(LANTabUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="LANTabUC" /> class.
        /// </summary>
        public LANTabUC()
        {
            // Every tab binds to the same shared configuration instance.
            this.Configuration = SXS26Configuration.Instance;
            this.InitializeComponent();
            // Main exists only after InitializeComponent, so the data context is set after it.
            this.Main.DataContext = this.Configuration;
        }

        /// <summary>
        ///  Gets or sets Configuration.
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
        /// TextBox tbCounterActualCommunication PreviewLostKeyboardFocus method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // On this tab the counter's lower limit is 2, not 4 as on the GPRS tab. Focus stays
            // while the value is outside 2–255, and text that is not an integer is let through.
            var number = 0;
            if (int.TryParse(this.tbCounterActualCommunication.Text, out number))
            {
                if (number < 2 || number > 255)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// TextBox tbCounterBackupCommunication PreviewLostKeyboardFocus method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The backup counter also accepts 0. So 0 and 2–255 pass, while 1 and anything above
            // 255 keep focus.
            var number = 0;
            if (int.TryParse(this.tbCounterBackupCommunication.Text, out number))
            {
                if ((number < 2 && number != 0) || number > 255)
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// TextBox tbConnectionLost PreviewLostKeyboardFocus method.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event arguments.</param>
        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // The connection-lost value must be 4–255, unlike the counters on this tab. Text that
            // is not an integer is let through.
            var number = 0;
            if (int.TryParse(this.tbConnectionLost.Text, out number))
            {
                if (number < 4 || number > 255)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
