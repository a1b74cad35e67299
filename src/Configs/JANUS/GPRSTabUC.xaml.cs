namespace Miviro.UniConfig.Configs.JANUS
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for GPRSTabUC.xaml
    /// </summary>
    public partial class GPRSTabUC
    {
        /// <summary>
        /// Platform dependency property
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register(
            "Configuration", typeof(JANUSConfiguration), typeof(GPRSTabUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Platform configuration
        /// </summary>
        public JANUSConfiguration Configuration { get { return (JANUSConfiguration)GetValue(ConfigurationProperty); } set { SetValue(ConfigurationProperty, value); } }

        /// <summary>
        /// Konstruktor tak√© inicializuje komponentu: InitializeComponent();
        /// </summary>
        public GPRSTabUC()
        {
            Configuration = JANUSConfiguration.Instance;
            InitializeComponent();
            // Main exists only after InitializeComponent, so the DataContext can be assigned only
            // from here on.
            Main.DataContext = Configuration;
        }

        /// <summary>
        /// Metoda nastavujici validaci textu.
        /// </summary>
        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        /// <summary>
        /// Nastaveni DataContext
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reapplied on every Loaded so that a Configuration replaced after construction still
            // reaches the bindings.
            Main.DataContext = Configuration;
        }

        /// <summary>
        /// Nepusti fokus z textboxu, pokud je hodnota mimo rozsah
        /// </summary>
        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Kontrola, zda je to cislo
            int i;
            // Text that does not parse as an integer never blocks focus. Only a parsed number
            // outside the range does.
            if (Int32.TryParse(tbCounterActualCommunication.Text, out i))
            {
                // Keeps focus in the box while the value is below 4 or above 255. Both 4 and 255
                // are allowed.
                if (i < 4 || i > 255)
                    e.Handled = true;
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Kontrola, zda je to cislo
            int i;
            if (Int32.TryParse(tbCounterBackupCommunication.Text, out i))
            {
                // Same range as the actual counter, except that 0 is also accepted. So 0 and 4 to
                // 255 pass, while 1 to 3 keep focus.
                if ((i < 4 && i != 0 )|| i > 255)
                    e.Handled = true;
            }
        }
    }
}
