/*
 * Hosts the main configuration screen for this transmitter type and exposes the state its XAML
 * binds to: the shared configuration, progress text, a progress bar value and flags that show or
 * hide the LAN, GPRS and RDST tabs. The constructor fills the configuration property from the
 * shared Instance, sets the display language and makes the control itself the DataContext of
 * MainGrid, so bindings there resolve against these properties. ShowTransmitterPathTabs is the
 * only code here that changes the three tab flags, deriving them from the main and backup
 * transmission paths.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;
using System.Windows.Resources;
using Microsoft.Win32;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Holds the configuration the child tabs bind to; registered with a null default and no
        /// change callback, and filled by the constructor from the shared Instance.
        /// </summary>
        public static readonly DependencyProperty STX23A_LANConfigurationProperty =
            DependencyProperty.Register("STX23A_LANConfiguration", typeof(STX23A_LANConfiguration), typeof(MainControl), new UIPropertyMetadata(null, null));

        public STX23A_LANConfiguration STX23A_LANConfiguration
        {
            get { return (STX23A_LANConfiguration)GetValue(STX23A_LANConfigurationProperty); }
            set { SetValue(STX23A_LANConfigurationProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string, so a bound text element shows blank rather than null before
        /// any progress is reported.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl), new UIPropertyMetadata(String.Empty));
        /// <summary>
        /// Text prubehu komunikace
        /// </summary>
        public string ProgressText
        {
            get
            {
                return ((string)base.GetValue(ProgressTextProperty));
            }

            set
            {
                base.SetValue(ProgressTextProperty, value);
            }
        }

        /// <summary>
        /// The three visibility flags start false, so every path tab stays hidden until
        /// ShowTransmitterPathTabs runs.
        /// </summary>
        public static readonly DependencyProperty LANVisibleProperty = DependencyProperty.Register("LANVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public bool LANVisible
        {
            get
            {
                return ((bool)base.GetValue(LANVisibleProperty));
            }

            set
            {
                base.SetValue(LANVisibleProperty, value);
            }
        }

        public static readonly DependencyProperty GPRSVisibleProperty = DependencyProperty.Register("GPRSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public bool GPRSVisible
        {
            get
            {
                return ((bool)base.GetValue(GPRSVisibleProperty));
            }

            set
            {
                base.SetValue(GPRSVisibleProperty, value);
            }
        }

        public static readonly DependencyProperty RDSTVisibleProperty = DependencyProperty.Register("RDSTVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public bool RDSTVisible
        {
            get
            {
                return ((bool)base.GetValue(RDSTVisibleProperty));
            }

            set
            {
                base.SetValue(RDSTVisibleProperty, value);
            }
        }

        /// <summary>
        /// Defaults to false and has no change callback; its effect depends entirely on what the
        /// XAML binds to it.
        /// </summary>
        public static readonly DependencyProperty BlockIconsProperty = DependencyProperty.Register("BlockIcons", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public bool BlockIcons
        {
            get
            {
                return ((bool)base.GetValue(BlockIconsProperty));
            }
            set
            {
                base.SetValue(BlockIconsProperty, value);
            }
        }

        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(Int32), typeof(MainControl), new UIPropertyMetadata((Int32)0));
        public Int32 ProgressBarValue
        {
            get
            {
                return ((Int32)base.GetValue(ProgressBarValueProperty));
            }

            set
            {
                base.SetValue(ProgressBarValueProperty, value);
            }
        }

        /// <summary>
        /// Plain CLR properties rather than dependency properties, so changing them raises no
        /// change notification for bindings; the first two can be set only from inside this class.
        /// </summary>
        public Guid messageIdentification { get; private set; }
        public Int32 RequestMessageType { get; private set; }
        public Int32 SendNumberPage { get; set; }
        public Double ProgressBarValuePart { get; set; }
        public Double ProgressBarActualeValue { get; set; }

        /// <summary>
        /// Konstruktor uzivatelskeho rozhrani
        /// </summary>
        public MainControl()
        {
            // Assigned before InitializeComponent so the property already holds the shared
            // instance when the XAML's bindings are set up.
            STX23A_LANConfiguration = STX23A_LANConfiguration.Instance;
            InitializeComponent();
            // language
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.Name);
            // Makes bindings inside MainGrid resolve against this control's own properties, such
            // as LANVisible or ProgressText.
            MainGrid.DataContext = this;
        }

        /// <summary>
        /// Each flag is recomputed on every call, so a tab shown for an earlier path pair is hidden
        /// again. For example, main GPRS with backup LAN shows LAN and GPRS and hides RDST, while
        /// main SMRGPRS shows both GPRS and RDST. GPRS also comes from the backup path, but only a
        /// plain GPRS backup counts, and RDST depends on the main path alone.
        /// </summary>
        public void ShowTransmitterPathTabs(Enums.STXTransmissionPathEnum transmissionPathMain, Enums.STXTransmissionPathEnum transmissionPathBackup)
        {
            if (transmissionPathMain == Enums.STXTransmissionPathEnum.LAN || transmissionPathBackup == Enums.STXTransmissionPathEnum.LAN)
            { LANVisible = true; }
            else { LANVisible = false; }
            if (transmissionPathMain == Enums.STXTransmissionPathEnum.GPRS || transmissionPathMain == Enums.STXTransmissionPathEnum.SMRGPRS || transmissionPathBackup == Enums.STXTransmissionPathEnum.GPRS)
            { GPRSVisible = true; }
            else { GPRSVisible = false; }
            if (transmissionPathMain == Enums.STXTransmissionPathEnum.SMR || transmissionPathMain == Enums.STXTransmissionPathEnum.SMRGPRS)
            { RDSTVisible = true; }
            else { RDSTVisible = false; }
        }
    }
}
