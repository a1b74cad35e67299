/*
 * Shows the RDST settings tab. Whenever its Configuration property changes, the callback copies
 * the new object into Main's DataContext, and an input handler limits the object number box to
 * digits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Interaction logic for RDSTTabUC.xaml
    /// </summary>
    public partial class RDSTTabUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_LANConfiguration), typeof(RDSTTabUC),
            new UIPropertyMetadata(null, new PropertyChangedCallback(onConfigurationChanged)));

        public STX23A_LANConfiguration Configuration
        {
            get { return (STX23A_LANConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RDSTTabUC ctl = d as RDSTTabUC;
            if (ctl == null) return;

            ctl.Main.DataContext = e.NewValue;
        }

        public RDSTTabUC()
        {
            InitializeComponent();
            // Configuration still has its null default here, so Main has no data until a value is
            // set and the callback runs.
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputObjNumber(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any non-digit run; the remaining limits go to the shared helper
            // unchanged.
            Shared.PreviewTextInput(sender as TextBox, "[^0-9]+", false, 3, 6, 255, e);
        }

    }
}
