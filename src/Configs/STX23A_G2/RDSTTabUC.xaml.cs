/*
 * Code-behind for the RDST tab. Whenever the Configuration property is set, the change callback
 * makes the new value the data context of Main, and object-number input is filtered through a
 * non-digit pattern.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_G2 {
    public partial class RDSTTabUC : System.Windows.Controls.UserControl {
        #region Dependency properties

        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration), typeof(RDSTTabUC), new UIPropertyMetadata(null, onConfigurationChanged));

        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            if (!(d is RDSTTabUC))
                return;

            ((RDSTTabUC)d).Main.DataContext = e.NewValue;
        }

        public STX23A_G2Configuration Configuration {
            get { return (STX23A_G2Configuration)GetValue(ConfigurationProperty); }
            set { this.SetValue(ConfigurationProperty, value); }
        }

        #endregion



        public RDSTTabUC() {
            InitializeComponent();
            // Unless the control's own XAML sets Configuration, this assigns the null default;
            // later assignments reach Main through the change callback.
            Main.DataContext = Configuration;
        }

        private void PreviewTextInputObjNumber(object sender, TextCompositionEventArgs e) {
            // The pattern matches runs of non-digit characters.
            Shared.PreviewTextInput(sender as TextBox, "[^0-9]+", false, 3, 6, 255, e);
        }
    }
}
