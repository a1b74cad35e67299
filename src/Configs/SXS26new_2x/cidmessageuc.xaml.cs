/*
 * Code-behind for a WPF user control that binds its element named Main to an
 * SXS26new_2xConfiguration taken from the static Instance property. Each PreviewTextInput event is
 * handed to a checking method of that configuration. The configuration sits in a dependency
 * property, so it can also be replaced from outside, and the Loaded handler then reapplies
 * whatever value it holds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Miviro.UniConfig.Configs.SXS26new_2x;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    /// <summary>
    /// Interakční logika pro CIDMessageUC.xaml
    /// </summary>
    public partial class CIDMessageUC : UserControl
    {
        /// <summary>
        /// Registered with a null default, which the constructor fills before the XAML tree is
        /// built.
        /// </summary>
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration),
            typeof(CIDMessageUC), new UIPropertyMetadata(null));

        public SXS26new_2xConfiguration Configuration
        {
            get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public CIDMessageUC()
        {
            Configuration = SXS26new_2xConfiguration.Instance;

            InitializeComponent();
            // Main exists only after InitializeComponent builds the XAML tree, so this assignment
            // must follow that call.
            Main.DataContext = Configuration;         
        }
        #region UserControl_Loaded

        /// <summary>
        /// Nastavení datového kontextu
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Reassigns the current property value, so a Configuration set from outside after
            // construction reaches Main when the control loads.
            Main.DataContext = Configuration;
        }
        #endregion
        #region CidCode_PreviewTextInput

        /// <summary>
        /// Povoluje zdanejte pouze hexadecimálních znaků a druhým textboxu umožňu i zadat 
        /// A
        /// </summary>
        private void CidCode_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Hands the sending TextBox, the value 4 and the event to the configuration; sender as
            // TextBox yields null if this handler is attached to something that is not a TextBox.
            Configuration.PreviewTextHex(sender as TextBox, 4, e);
        }
        #endregion
        #region CidCodeWithA_PreviewTextInput

        private void CidCodeWithA_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same pattern as the hex handler, routed to PreviewTextWithA with the same value 4.
            Configuration.PreviewTextWithA(sender as TextBox, 4, e);
        }
        #endregion
        #region PreviewTextInput

        private void TextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Unlike the two handlers above, no length value is passed, only the TextBox and the
            // event.
            Configuration.PreviewTextInputNonDiacritics(sender as TextBox, e);
        }

        #endregion
    }
}
