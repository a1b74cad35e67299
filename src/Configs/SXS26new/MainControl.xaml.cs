/*
 * Top-level control for the SXS26new configuration screen. It exposes dependency properties for
 * progress display, icon blocking and tab visibility, and binds MainGrid to the control itself so
 * XAML can read those flags. On construction it takes the shared SXS26newConfiguration instance,
 * sets the UI language from the current culture and writes starting values into the text boxes of
 * the LAN, GPRS and SMS child controls. ShowTransmitterPathTabs derives the LAN, GPRS and SMS tab
 * flags from the three transmission paths, while the CID and text SMS tabs are switched
 * separately.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using static Miviro.UniConfig.Enums;

namespace Miviro.UniConfig.Configs.SXS26new
{
    /// <summary>
    /// Логика взаимодействия для MainControl.xaml
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        public SXS26newConfiguration SXS26newConfiguration
        {
            get { return (SXS26newConfiguration)GetValue(SXS26newConfigurationProperty); }
            set { SetValue(SXS26newConfigurationProperty, value); }
        }

        /// <summary>
        /// Registered with a null default, which the constructor replaces with the shared instance.
        /// </summary>
        public static readonly DependencyProperty SXS26newConfigurationProperty =
             DependencyProperty.Register("SXS26newConfiguration", typeof(SXS26newConfiguration), typeof(MainControl),
             new UIPropertyMetadata(null));

        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string rather than null, so bound text shows nothing before any
        /// progress is reported.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty =
            DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl),
            new UIPropertyMetadata(string.Empty));

        public bool LANVisible
        {
            get { return (bool)GetValue(LANVisibleProperty); }
            set { SetValue(LANVisibleProperty, value); }
        }

        /// <summary>
        /// The LAN, GPRS and SMS flags start false and are recomputed together on each
        /// ShowTransmitterPathTabs call.
        /// </summary>
        public static readonly DependencyProperty LANVisibleProperty =
                      DependencyProperty.Register("LANVisible", typeof(bool), typeof(MainControl),
                      new UIPropertyMetadata(false));

        public bool BlockIcons
        {
            get { return (bool)GetValue(BlockIconsProperty); }
            set { SetValue(BlockIconsProperty, value); }
        }

        public static readonly DependencyProperty BlockIconsProperty =
            DependencyProperty.Register("BlockIcons", typeof(bool), typeof(MainControl),
            new UIPropertyMetadata(false));

        public int ProgressBarValue
        {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }

        public static readonly DependencyProperty ProgressBarValueProperty =
                      DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainControl),
                      new UIPropertyMetadata(0));

        public bool GPRSVisible
        {
            get { return (bool)GetValue(GPRSVisibleProperty); }
            set { SetValue(GPRSVisibleProperty, value); }
        }

        public static readonly DependencyProperty GPRSVisibleProperty =
                      DependencyProperty.Register("GPRSVisible", typeof(bool), typeof(MainControl),
                      new UIPropertyMetadata(false));

        public bool SMSVisible
        {
            get { return (bool)GetValue(SMSVisibleProperty); }
            set { SetValue(SMSVisibleProperty, value); }
        }

        public static readonly DependencyProperty SMSVisibleProperty =
                      DependencyProperty.Register("SMSVisible", typeof(bool), typeof(MainControl),
                      new UIPropertyMetadata(false));

        public bool CIDVisible
        {
            get { return (bool)GetValue(CIDVisibleProperty); }
            set { SetValue(CIDVisibleProperty, value); }
        }

        /// <summary>
        /// The CID and text SMS flags start false and are changed by ShowCIDMessageTab and
        /// ShowTextSMSTab.
        /// </summary>
        public static readonly DependencyProperty CIDVisibleProperty =
                      DependencyProperty.Register("CIDVisible", typeof(bool), typeof(MainControl),
                      new UIPropertyMetadata(false));

        public bool TextSMSVisible
        {
            get { return (bool)GetValue(TextSMSVisibleProperty); }
            set { SetValue(TextSMSVisibleProperty, value); }
        }

        public static readonly DependencyProperty TextSMSVisibleProperty =
                      DependencyProperty.Register("TextSMSVisible", typeof(bool), typeof(MainControl),
                      new UIPropertyMetadata(false));


        public Guid messageIdentification { get; private set; }
        public int RequestMessageType { get; private set; }      
        public int SendNumberPage { get; set; }

        public double ProgressBarValuePart { get; set; }
        public double ProgressBarActualeValue { get; set; }

        public MainControl()
        {          
            SXS26newConfiguration = SXS26newConfiguration.Instance;

            InitializeComponent();

            // WPF bindings format values using the element's Language, which defaults to en-US.
            // Setting it from the current culture name makes numbers and dates follow the user's
            // regional settings.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);

            // Binding MainGrid to the control itself, not to the configuration, lets the XAML
            // reach the visibility and progress properties declared here.
            MainGrid.DataContext = this;

            // This runs after InitializeComponent because it writes into child controls that the
            // XAML creates.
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

        public void CreateDefaultValue()
        {
            // Each default is written as text into a child control's box, so it goes through
            // whatever binding that box has. The LAN counters 4, 120 and 4 all lie inside the
            // ranges LANTabUC enforces when focus is lost.
            userControlLAN.tbPort.Text = "1501";
            userControlLAN.tbPortPCO.Text = "1501";
            userControlLAN.tbNameInDHCP.Text = "SXS26";
            userControlLAN.tbCounterActualCommunication.Text = "4";
            userControlLAN.tbDelayActual.Text = "0";
            userControlLAN.tbCounterBackupCommunication.Text = "120";
            userControlLAN.tbConnectionLost.Text = "4";

            // GPRS and SMS use the same counter defaults of 12 and 240.
            userControlGPRS.tbCounterActualCommunication.Text = "12";
            userControlGPRS.tbCounterBackupCommunication.Text = "240";

            userControlSMS.tbCounterActualCommunication.Text = "12";
            userControlSMS.tbCounterBackupCommunication.Text = "240";

            // The text SMS child builds its own default list of CID messages.
            userControlSMSText.CreateDefaultCIDMessages();
        }

        /// <summary>
        /// Управляет видимыми закладками в зависимости от пути(путей) передачи на тревожный приемник
        /// </summary>
        /// <param name="transmissionPathMain">Путь передачи Главный (возможные значения: LAN, GPRS, SMS)</param>
        /// <param name="transmissionPathBackup1">Путь передачи Резерв 1 (возможные значения: LAN, GPRS, SMS)</param>
        /// <param name="transmissionPathBackup2">Путь передачи Резерв 2 (возможные значения: LAN, GPRS, SMS)</param>
        public void ShowTransmitterPathTabs(TransmissionPathEnum transmissionPathMain,
            TransmissionPathEnum transmissionPathBackup1, TransmissionPathEnum transmissionPathBackup2)
        {
            // A transport's flag is true when any of the three paths selects it, so one path alone
            // can turn a tab on. For example, Main LAN, Backup1 SMS and Backup2 LAN give LAN true,
            // GPRS false and SMS true.
            if (transmissionPathMain == TransmissionPathEnum.LAN || transmissionPathBackup1 == TransmissionPathEnum.LAN || transmissionPathBackup2 == TransmissionPathEnum.LAN)
            {
                this.LANVisible = true;
            }
            else
            {
                this.LANVisible = false;
            }

            if (transmissionPathMain == TransmissionPathEnum.GPRS || transmissionPathBackup1 == TransmissionPathEnum.GPRS || transmissionPathBackup2 == TransmissionPathEnum.GPRS)
            {
                this.GPRSVisible = true;
            }
            else
            {
                this.GPRSVisible = false;
            }

            if (transmissionPathMain == TransmissionPathEnum.SMS || transmissionPathBackup1 == TransmissionPathEnum.SMS || transmissionPathBackup2 == TransmissionPathEnum.SMS)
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
