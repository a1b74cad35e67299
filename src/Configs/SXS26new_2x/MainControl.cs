/*
 * Main view for this device's configuration. It binds its grid to itself, so the tab visibility
 * flags, progress values and the configuration singleton are all exposed as dependency properties
 * for the XAML. After construction it fills the LAN, GPRS and SMS child tabs with default texts
 * and asks the SMS text tab for its default CID messages. Callers then show or hide tabs through
 * ShowTransmitterPathTabs, ShowTextSMSTab and ShowCIDMessageTab.
 */
namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Markup;
    using System.Globalization;

    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Every property below is registered as a dependency property, so XAML bindings through
        /// MainGrid's DataContext see changes without extra notification code.
        /// </summary>
        public static readonly DependencyProperty SXS26new_2xConfigurationProperty = DependencyProperty.Register("SXS26new_2xConfiguration", typeof(SXS26new_2xConfiguration), typeof(MainControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Each tab flag defaults to false, so every optional tab starts hidden until a Show method
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty LANVisibleProperty = DependencyProperty.Register("LANVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BlockIconsProperty = DependencyProperty.Register("BlockIcons", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        /// <summary>
        /// Progress values start at 0 and an empty text.
        /// </summary>
        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainControl), new UIPropertyMetadata(0));
        public static readonly DependencyProperty GPRSVisibleProperty = DependencyProperty.Register("GPRSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty SMSVisibleProperty = DependencyProperty.Register("SMSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty CIDVisibleProperty = DependencyProperty.Register("CIDVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty TextSMSVisibleProperty = DependencyProperty.Register("TextSMSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        public SXS26new_2xConfiguration SXS26new_2xConfiguration
        {
            get { return (SXS26new_2xConfiguration)GetValue(SXS26new_2xConfigurationProperty); }
            set { SetValue(SXS26new_2xConfigurationProperty, value); }
        }

        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }

        public bool LANVisible
        {
            get { return (bool)GetValue(LANVisibleProperty); }
            set { SetValue(LANVisibleProperty, value); }
        }

        public bool BlockIcons
        {
            get { return (bool)GetValue(BlockIconsProperty); }
            set { SetValue(BlockIconsProperty, value); }
        }

        public int ProgressBarValue
        {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }

        public bool GPRSVisible
        {
            get { return (bool)GetValue(GPRSVisibleProperty); }
            set { SetValue(GPRSVisibleProperty, value); }
        }

        public bool SMSVisible
        {
            get { return (bool)GetValue(SMSVisibleProperty); }
            set { SetValue(SMSVisibleProperty, value); }
        }

        public bool CIDVisible
        {
            get { return (bool)GetValue(CIDVisibleProperty); }
            set { SetValue(CIDVisibleProperty, value); }
        }

        public bool TextSMSVisible
        {
            get { return (bool)GetValue(TextSMSVisibleProperty); }
            set { SetValue(TextSMSVisibleProperty, value); }
        }

        public Guid messageIdentification { get; private set; }

        public int RequestMessageType { get; private set; }

        public int SendNumberPage { get; set; }

        public double ProgressBarValuePart { get; set; }

        public double ProgressBarActualeValue { get; set; }              

        public MainControl()
        {
            // Same shared instance the child tabs take in their own constructors, so all views
            // edit one configuration.
            this.SXS26new_2xConfiguration = SXS26new_2xConfiguration.Instance;

            InitializeComponent();

            // Binding converters use the control's Language for culture-sensitive formatting,
            // which otherwise defaults to en-US regardless of system settings.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);
            // Binding to the control itself is what lets the visibility flags and progress
            // properties drive the layout.
            this.MainGrid.DataContext = this;
            
            // Must run after InitializeComponent, because it writes into named child controls that
            // exist only after that call.
            CreateDefaultValue();
        }

        public void ShowTextSMSTab(bool visible)
        {
            this.TextSMSVisible = visible;
        }

        public void ShowCIDMessageTab(bool visible)
        {
            this.CIDVisible = visible;
        }

        /// <summary>
        /// Writes plain text into the child text boxes rather than into the configuration, so any
        /// bindings on those boxes carry the values onward. The LAN defaults sit inside the ranges
        /// that LANTabUC enforces on focus loss: counter 4 within 2 to 255, backup 120 within 0 or
        /// 2 to 255, connection lost 4 at the minimum of 4.
        /// </summary>
        public void CreateDefaultValue()
        {
            this.userControlLAN.tbPort.Text = "1501";
            this.userControlLAN.tbPortPCO.Text = "1501";
            this.userControlLAN.tbNameInDHCP.Text = "SXS26";
            this.userControlLAN.tbCounterActualCommunication.Text = "4";
            this.userControlLAN.tbDelayActual.Text = "0";
            this.userControlLAN.tbCounterBackupCommunication.Text = "120";
            this.userControlLAN.tbConnectionLost.Text = "4";
            this.userControlGPRS.tbCounterActualCommunication.Text = "12";
            this.userControlGPRS.tbCounterBackupCommunication.Text = "240";
            this.userControlSMS.tbCounterActualCommunication.Text = "12";
            this.userControlSMS.tbCounterBackupCommunication.Text = "240";
            // CID message defaults are delegated to the SMS text tab, which owns that list.
            this.userControlSMSText.CreateDefaultCIDMessages();
        }

        /// <summary>
        /// Each of the three tabs is shown when any of the main, first backup or second backup
        /// paths selects it. For example, main LAN, backup1 SMS and backup2 LAN shows LAN and SMS
        /// and hides GPRS. Every flag is recomputed on each call, so a tab shown earlier is hidden
        /// again once no path uses it.
        /// </summary>
        public void ShowTransmitterPathTabs(Enums.TransmissionPathEnum transmissionPathMain, Enums.TransmissionPathEnum transmissionPathBackup1, Enums.TransmissionPathEnum transmissionPathBackup2)
        {
            // lan
            if (transmissionPathMain == Enums.TransmissionPathEnum.LAN ||
                transmissionPathBackup1 == Enums.TransmissionPathEnum.LAN ||
                transmissionPathBackup2 == Enums.TransmissionPathEnum.LAN)
            {
                this.LANVisible = true;
            }
            else
            {
                this.LANVisible = false;
            }

            // gprs
            if (transmissionPathMain == Enums.TransmissionPathEnum.GPRS ||
                transmissionPathBackup1 == Enums.TransmissionPathEnum.GPRS ||
                transmissionPathBackup2 == Enums.TransmissionPathEnum.GPRS)
            {
                this.GPRSVisible = true;
            }
            else
            {
                this.GPRSVisible = false;
            }

            // sms
            if (transmissionPathMain == Enums.TransmissionPathEnum.SMS ||
                transmissionPathBackup1 == Enums.TransmissionPathEnum.SMS ||
                transmissionPathBackup2 == Enums.TransmissionPathEnum.SMS)
            {
                this.SMSVisible = true;
            }
            else
            {
                this.SMSVisible = false;
            }
        }
    }
}
