/*
 * Code-behind for the LAN settings tab. It binds its Main element to the shared
 * SXS26new_iConfiguration instance and passes IP and MAC keystroke filtering to that
 * configuration. It also keeps keyboard focus in three counter text boxes while they hold an
 * integer outside the allowed range. Text that does not parse as an integer is not checked here,
 * and focus may leave.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for LANTabUC.xaml
    /// </summary>
    public partial class LANTabUC : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register(
                "Configuration",
                typeof(SXS26new_iConfiguration),
                typeof(LANTabUC),
               new UIPropertyMetadata(null));

        #endregion

        #region Properties

        public SXS26new_iConfiguration Configuration
        {
            get
            {
                return (SXS26new_iConfiguration)this.GetValue(ConfigurationProperty);
            }

            set
            {
                this.SetValue(ConfigurationProperty, value);
            }
        }

        #endregion

        #region Constructors and destructors

        public LANTabUC()
        {
            // The shared instance is assigned before the XAML is loaded. Main gets it as
            // DataContext here and again on Loaded.
            this.Configuration = SXS26new_iConfiguration.Instance;
            this.InitializeComponent();
            this.Main.DataContext = this.Configuration;
        }

        #endregion

        #region Methods

        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            this.Configuration.PreviewTextInputIP(e);
        }

        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Main.DataContext = this.Configuration;
        }

        private void PreviewTextInputMACSegment(object sender, TextCompositionEventArgs e)
        {
            // Each MAC segment is limited to 2 hex characters; the check itself is done by
            // PreviewTextHex.
            this.Configuration.PreviewTextHex(sender as TextBox, 2, e);
        }


        private void tbCounterActualCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (int.TryParse(tbCounterActualCommunication.Text, out val))
            {
                // Setting Handled cancels the focus change. A value such as 1 or 300 therefore
                // keeps the cursor in the box, while 2 to 255 lets it leave.
                if (val < 2 || val > 255)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbCounterBackupCommunication_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (int.TryParse(tbCounterBackupCommunication.Text, out val))
            {
                // Here 0 is accepted as well as 2 to 255, so 0 and 120 pass while 1 is held.
                if ((val < 2 && val != 0) || val > 255)
                {
                    e.Handled = true;
                }
            }
        }

        private void tbConnectionLost_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int val;
            if (int.TryParse(tbConnectionLost.Text, out val))
            {
                // The connection-lost counter needs at least 4; for example, 3 keeps focus in the
                // box.
                if (val < 4 || val > 255)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
