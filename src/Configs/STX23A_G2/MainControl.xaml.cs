/*
 * Main content for this device configuration. It exposes the shared configuration instance, a
 * progress text and a progress bar value as dependency properties. It makes itself the data
 * context of MainGrid so the XAML binds straight to them. Only the class itself can change
 * messageIdentification and RequestMessageType.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading; 

namespace Miviro.UniConfig.Configs.STX23A_G2 {
    public partial class MainControl : UserControl {
        #region Dependency properties
        public static readonly DependencyProperty STX23A_G2ConfigurationProperty = DependencyProperty.Register("STX23A_G2Configuration", typeof(STX23A_G2Configuration), typeof(MainControl), new UIPropertyMetadata(null));

        public STX23A_G2Configuration STX23A_G2Configuration {
            get { return (STX23A_G2Configuration)GetValue(STX23A_G2ConfigurationProperty); }
            set { this.SetValue(STX23A_G2ConfigurationProperty, value); }
        }

        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl), new UIPropertyMetadata(String.Empty));

        public string ProgressText {
            get { return (string)GetValue(ProgressTextProperty); }
            set { this.SetValue(ProgressTextProperty, value); }
        }

        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainControl), new UIPropertyMetadata(0));

        public int ProgressBarValue {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { this.SetValue(ProgressBarValueProperty, value); }
        }
        #endregion

        /// <summary>
        /// The private setter leaves this identifier writable only from inside the class.
        /// </summary>
        public Guid messageIdentification { get; private set; }
        public int RequestMessageType { get; private set; }

        public int SendNumberPage { get; set; }

        public double ProgressBarValuePart { get; set; }

        public double ProgressBarActualeValue { get; set; }

        public MainControl() {
            STX23A_G2Configuration = STX23A_G2Configuration.Instance;
            this.InitializeComponent();
            // WPF formats bound numbers and dates with the element's Language, which is en-US
            // unless set, so this applies the user's current culture, e.g. a comma decimal
            // separator under cs-CZ.
            Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.Name);
            // The grid binds against this control rather than the configuration, and reaches
            // configuration data through the STX23A_G2Configuration property.
            MainGrid.DataContext = this;
        }
    }
}
