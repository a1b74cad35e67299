/*
 * Provides a WPF control for editing an STX20EConfiguration. Setting the Configuration dependency
 * property re-points the inner Main element's DataContext through a change callback. Typed input
 * is filtered by regex-based checks in Shared.PreviewTextInput, and frequency text is rewritten
 * into normalized form whenever its box loses focus.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX20E
{
    /// <summary>
    /// Interaction logic for STX20EUC.xaml
    /// </summary>
    public partial class STX20EUC : UserControl
    {
        public STX20EConfiguration Configuration
        {
            get { return (STX20EConfiguration)GetValue(ConfigurationProperty); }
            set{ SetValue(ConfigurationProperty, value); }
        }
        
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX20EConfiguration), typeof(STX20EUC),
            new UIPropertyMetadata(null, onConfigurationChanged));

        /// <summary>
        /// Runs on every value change, including back to null, so Main always shows the current
        /// configuration.
        /// </summary>
        static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as STX20EUC;

            if (control == null)
                return;

            control.Main.DataContext = e.NewValue;
        }

        public STX20EUC()
        {
            InitializeComponent();

            // Configuration still holds its null default here, so later values arrive only through
            // the change callback.
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputObjNumber(object sender, TextCompositionEventArgs e)
        {
            // The pattern "[^0-9]+" matches any non-digit character.
            Shared.PreviewTextInput(sender as TextBox, "[^0-9]+", false, 3, 6, 255, e);
        }

        private void PreviewTextInputtbAccordancesNum(object sender, TextCompositionEventArgs e)
        {
            // The pattern "[^1-7]+" accepts only the digits 1 to 7.
            Shared.PreviewTextInput(sender as TextBox, "[^1-7]+", false, 1, 1, 7,e);
        }

        private void PreviewTextInputTlfId(object sender, TextCompositionEventArgs e)
        {
            Shared.PreviewTextInput(sender as TextBox, "[^0-9|^A-F]+", true, 4, 0, 65535, e);
        }

        private void UTXFreq_LostFocus(object sender, RoutedEventArgs e)
        {
            // Parsing the text to an int and formatting it back replaces whatever was typed with
            // the configuration's normalized text.
            int freqInt = Configuration.ConvertUTXFreqFromString((sender as TextBox).Text);
            (sender as TextBox).Text = Configuration.ConvertUTXFreqToString(freqInt);
        }

        private void UTXFreq_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            int freqInt = Configuration.ConvertUTXFreqFromString((sender as TextBox).Text);
            (sender as TextBox).Text = Configuration.ConvertUTXFreqToString(freqInt);
        }
    }
}
