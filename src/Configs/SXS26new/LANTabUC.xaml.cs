/*
 * Code-behind for the LAN settings tab. It binds its Main element to the shared
 * SXS26newConfiguration instance and hands IP and MAC keystroke filtering to that configuration.
 * It also keeps keyboard focus in three counter boxes while their numbers lie outside the allowed
 * ranges.
 */
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new
{
    /// <summary>
    /// Логика взаимодействия для LANTabUC.xaml
    /// Interaction logic for LANTabUC.xaml
    /// </summary>
    public partial class LANTabUC : UserControl
    {
        /// <summary>
        /// Конфигурация
        /// Configuration
        /// </summary>
        public SXS26newConfiguration Configuration
        {
            get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public static readonly DependencyProperty ConfigurationProperty =
             DependencyProperty.Register("Configuration", typeof(SXS26newConfiguration), typeof(LANTabUC),
             new UIPropertyMetadata(null));


        /// <summary>
        /// Конструктор по умолчанию
        /// Default constructor
        /// </summary>
        public LANTabUC()
        {
            // Assigned before InitializeComponent. Main exists only once InitializeComponent has
            // run, so its DataContext is set afterwards.
            Configuration = SXS26newConfiguration.Instance;

            InitializeComponent();

            Main.DataContext = Configuration;
        }

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            Configuration.PreviewTextInputIP(e);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting DataContext again on load picks up any Configuration value assigned after
            // construction.
            Main.DataContext = this.Configuration;
        }

        private void PreviewTextInputMACSegment(object sender, TextCompositionEventArgs e)
        {
            // Hex filtering is delegated together with the sending box and the number 2.
            Configuration.PreviewTextHex(sender as TextBox, 2, e);
        }

        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int value;
            // Marking the event handled keeps focus in the box, and the allowed range is 2 to 255:
            // 1 or 256 holds focus, while 4 lets it go. Text that does not parse as an int never
            // blocks focus.
            if (int.TryParse(tbCounterActualCommunication.Text, out value))
            {
                if (value < 2 || value > 255)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int value;
            if (int.TryParse(tbCounterBackupCommunication.Text, out value))
            {
                // Unlike the actual counter, 0 is also accepted next to 2 to 255. So 0 and 120
                // pass, while 1 holds focus.
                if ((value < 2 && value != 0) || value > 255)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int value;
            if (int.TryParse(tbConnectionLost.Text, out value))
            {
                // The lower bound here is 4: entering 3 keeps focus, while any value from 4 to 255
                // lets it leave.
                if (value < 4 || value > 255)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
