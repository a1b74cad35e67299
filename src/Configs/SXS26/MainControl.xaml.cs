/*
 * Hosts the SXS26 settings screen and binds its grid to its own dependency properties, which drive
 * tab visibility, icon blocking and progress display. The constructor attaches the shared
 * SXS26Configuration singleton and builds the XAML tree. It then sets the display language from
 * the current culture and seeds default values into the LAN, GPRS, SMS and SMS-text child
 * controls. Callers switch tabs on and off through the Show methods; ShowTransmitterPathTabs
 * derives the three transport-tab flags from the selected main and backup paths.
 */
using Microsoft.Win32;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// Registered with a null default; the constructor replaces it with the singleton instance,
        /// so every MainControl shares one configuration object.
        /// </summary>
        public static readonly DependencyProperty SXS26ConfigurationProperty = DependencyProperty.Register("SXS26Configuration", typeof(SXS26Configuration), typeof(MainControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// The four visibility flags (LAN, GPRS, SMS, CID) and TextSMSVisible all default to false,
        /// so those tabs stay hidden until a Show method or ShowTransmitterPathTabs sets them.
        /// </summary>
        public static readonly DependencyProperty LANVisibleProperty = DependencyProperty.Register("LANVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty BlockIconsProperty = DependencyProperty.Register("BlockIcons", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainControl), new UIPropertyMetadata(0));
        public static readonly DependencyProperty GPRSVisibleProperty = DependencyProperty.Register("GPRSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty SMSVisibleProperty = DependencyProperty.Register("SMSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty CIDVisibleProperty = DependencyProperty.Register("CIDVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty TextSMSVisibleProperty = DependencyProperty.Register("TextSMSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        public SXS26Configuration SXS26Configuration
        {
            get { return (SXS26Configuration)GetValue(SXS26ConfigurationProperty); }
            set { SetValue(SXS26ConfigurationProperty, value); }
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
        /// <summary>
        /// Store for actual value of progressbar.
        /// </summary>
        public double ProgressBarActualeValue { get; set; }     
        public MainControl()
        {
            // Assigned before InitializeComponent so the value is already in place when the XAML
            // bindings are created.
            SXS26Configuration = SXS26Configuration.Instance;
            InitializeComponent();
            // WPF formats bound values with its own default language unless Language is set, so
            // this makes numbers and dates follow the user's current culture.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);
            // Binding the grid to the control itself lets the XAML reach the visibility and
            // progress properties declared above.
            MainGrid.DataContext = this;
            // Must run after InitializeComponent, because the named child controls it writes to do
            // not exist before then.
            CreateDefaultValue();
        }
        public void ShowTextSMSTab(bool visible)
        {
            TextSMSVisible = visible;
        }
        public void ShowCIDMessageTab(bool visible)
        {
            CIDVisible = visible;
        }

        /// <summary>
        /// Writes the defaults straight into the child controls' text boxes as strings rather than
        /// into the configuration object, then has the SMS-text control build its default CID
        /// messages.
        /// </summary>
        public void CreateDefaultValue()
        {
           userControlLAN.tbPort.Text = "1501";
           userControlLAN.tbPortPCO.Text = "1501";
           userControlLAN.tbNameInDHCP.Text = "SXS26";
           userControlLAN.tbCounterActualCommunication.Text = "4";
           userControlLAN.tbDelayActual.Text = "0";
           userControlLAN.tbCounterBackupCommunication.Text = "120";
           userControlLAN.tbConnectionLost.Text = "4";

           userControlGPRS.tbCounterActualCommunication.Text = "12";
           userControlGPRS.tbCounterBackupCommunication.Text = "240";

           userControlSMS.tbCounterActualCommunication.Text = "12";
           userControlSMS.tbCounterBackupCommunication.Text = "240";

           userControlSMSText.CreateDefaultCIDMessages();
        }
        /// <summary>
        /// Each transport flag becomes true when any of the three paths names that transport, and
        /// false otherwise. For example, main LAN, backup1 SMS and backup2 LAN give LANVisible
        /// true, SMSVisible true and GPRSVisible false. Repeating a path in more than one slot has
        /// no extra effect.
        /// </summary>
        public void ShowTransmitterPathTabs(Enums.TransmissionPathEnum transmissionPathMain, Enums.TransmissionPathEnum transmissionPathBackup1, Enums.TransmissionPathEnum transmissionPathBackup2)
        {
            if (transmissionPathMain == Enums.TransmissionPathEnum.LAN || transmissionPathBackup1 == Enums.TransmissionPathEnum.LAN || transmissionPathBackup2 == Enums.TransmissionPathEnum.LAN)
            {
                LANVisible = true;
            }
            else
            {
                LANVisible = false;
            }
            if (transmissionPathMain == Enums.TransmissionPathEnum.GPRS || transmissionPathBackup1 == Enums.TransmissionPathEnum.GPRS || transmissionPathBackup2 == Enums.TransmissionPathEnum.GPRS)
            {
                GPRSVisible = true;
            }
            else
            {
                GPRSVisible = false;
            }
            if (transmissionPathMain == Enums.TransmissionPathEnum.SMS || transmissionPathBackup1 == Enums.TransmissionPathEnum.SMS || transmissionPathBackup2 == Enums.TransmissionPathEnum.SMS)
            {
                SMSVisible = true;
            }
            else
            {
                SMSVisible = false;
            }
        }

    }
}
