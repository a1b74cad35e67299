/*
 * Edit view for an STX23A configuration. The Configuration dependency property is pushed into
 * Main's DataContext. Three text boxes filter keystrokes before they are entered, handing the
 * check to the configuration or to the Shared helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Interakční logika pro STX23AUC.xaml
    /// </summary>
    public partial class STX23AUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX23AConfiguration), typeof(STX23AUC), new UIPropertyMetadata(null, onConfigurationChanged));
        public STX23AConfiguration Configuration
        {
            get { return (STX23AConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            STX23AUC control = d as STX23AUC;
            if (control == null)
                return;
            control.Main.DataContext = e.NewValue;
        }

        public STX23AUC()
        {
            InitializeComponent();
            // Configuration is null by default at this point. The input handlers below call into
            // it, so it must be set before any typing reaches them.
            Main.DataContext = Configuration;
        }
        private void PreviewTextInputPhoneNumber(object sender, TextCompositionEventArgs e)
        {
            // The sender is cast with as, so a sender that is not a TextBox arrives as null. The
            // 255 is passed through for PreviewTextInputNumberVal to apply.
            Configuration.PreviewTextInputNumberVal(sender as TextBox,255, e);
        }
        private void PreviewTextInputIP(object sender, TextCompositionEventArgs e)
        {
            // Only the event args are passed, so the IP check receives no reference to the text
            // box.
            Configuration.PreviewTextInputIP(e);
        }
        private void PreviewTextInputObjNumber(object sender, TextCompositionEventArgs e)
        {
            // The pattern [^0-9]+ matches any non-digit character. The remaining numbers are
            // arguments of Shared.PreviewTextInput and are applied there.
            Shared.PreviewTextInput(sender as TextBox, "[^0-9]+", false, 3, 6, 255, e);
        }
    }
}
