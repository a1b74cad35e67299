/*
 * Main panel for the SXS26new_i device. It exposes dependency properties for tab visibility,
 * progress display and icon blocking, and MainGrid's DataContext is the control itself.
 * Construction assigns the shared SXS26new_iConfiguration instance, sets the UI language from the
 * current culture and fills the child LAN, GPRS, SMS and SMS-text controls with default values.
 * ShowTransmitterPathTabs works out which communication tabs appear from the main and two backup
 * transmission paths. ShowTextSMSTab and ShowCIDMessageTab set their two flags directly.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// Assigned the shared configuration instance in the constructor.
        /// </summary>
        public static readonly DependencyProperty SXS26new_2xConfigurationProperty =
            DependencyProperty.Register(
                "SXS26new_2xConfiguration",
                typeof(SXS26new_iConfiguration),
                typeof(MainControl),
                new UIPropertyMetadata(null));

        /// <summary>
        /// Progress values start as an empty string and 0 until a caller sets them.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty =
            DependencyProperty.Register(
                "ProgressText",
                typeof(string),
                typeof(MainControl),
                new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// This flag and the other visibility flags below all start false until
        /// ShowTransmitterPathTabs or one of the Show methods sets them.
        /// </summary>
        public static readonly DependencyProperty LANVisibleProperty =
            DependencyProperty.Register(
                "LANVisible",
                typeof(bool),
                typeof(MainControl),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty BlockIconsProperty =
            DependencyProperty.Register(
                "BlockIcons",
                typeof(bool),
                typeof(MainControl),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty ProgressBarValueProperty =
            DependencyProperty.Register(
                "ProgressBarValue",
                typeof(int),
                typeof(MainControl),
                new UIPropertyMetadata(0));

        public static readonly DependencyProperty GPRSVisibleProperty =
            DependencyProperty.Register(
                "GPRSVisible",
                typeof(bool),
                typeof(MainControl),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty SMSVisibleProperty =
            DependencyProperty.Register(
                "SMSVisible",
                typeof(bool),
                typeof(MainControl),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty CIDVisibleProperty =
            DependencyProperty.Register(
                "CIDVisible",
                typeof(bool),
                typeof(MainControl),
                new UIPropertyMetadata(false));

        public static readonly DependencyProperty TextSMSVisibleProperty =
            DependencyProperty.Register(
                "TextSMSVisible",
                typeof(bool),
                typeof(MainControl),
                new UIPropertyMetadata(false));

        #endregion

        #region Properties

        public SXS26new_iConfiguration SXS26new_2xConfiguration
        {
            get
            {
                return (SXS26new_iConfiguration)this.GetValue(SXS26new_2xConfigurationProperty);
            }

            set
            {
                this.SetValue(SXS26new_2xConfigurationProperty, value);
            }
        }

        public string ProgressText
        {
            get
            {
                return (string)this.GetValue(ProgressTextProperty);
            }

            set
            {
                this.SetValue(ProgressTextProperty, value);
            }
        }

        public bool LANVisible
        {
            get
            {
                return (bool)this.GetValue(LANVisibleProperty);
            }

            set
            {
                this.SetValue(LANVisibleProperty, value);
            }
        }

        public bool BlockIcons
        {
            get
            {
                return (bool)this.GetValue(BlockIconsProperty);
            }

            set
            {
                this.SetValue(BlockIconsProperty, value);
            }
        }

        public int ProgressBarValue
        {
            get
            {
                return (int)this.GetValue(ProgressBarValueProperty);
            }

            set
            {
                this.SetValue(ProgressBarValueProperty, value);
            }
        }

        public bool GPRSVisible
        {
            get
            {
                return (bool)this.GetValue(GPRSVisibleProperty);
            }

            set
            {
                this.SetValue(GPRSVisibleProperty, value);
            }
        }

        public bool SMSVisible
        {
            get
            {
                return (bool)this.GetValue(SMSVisibleProperty);
            }

            set
            {
                this.SetValue(SMSVisibleProperty, value);
            }
        }

        public bool CIDVisible
        {
            get
            {
                return (bool)this.GetValue(CIDVisibleProperty);
            }

            set
            {
                this.SetValue(CIDVisibleProperty, value);
            }
        }

        public bool TextSMSVisible
        {
            get
            {
                return (bool)this.GetValue(TextSMSVisibleProperty);
            }

            set
            {
                this.SetValue(TextSMSVisibleProperty, value);
            }
        }

        public System.Guid messageIdentification { get; private set; }

        /// <summary>
        /// Zvoleny typ komunikace
        /// </summary>
        public int RequestMessageType { get; private set; }

        /// <summary>
        /// Pocet stran pri odesilani dat do zarizeni
        /// </summary>
        public int SendNumberPage { get; set; }

        /// <summary>
        /// ProgressBarValuePart and ProgressBarActualeValue are plain doubles with no change
        /// notification, unlike the ProgressBarValue dependency property.
        /// </summary>
        public double ProgressBarValuePart { get; set; }

        public double ProgressBarActualeValue { get; set; }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// The main control.
        /// </summary>
        public MainControl()
        {
            // The shared instance is assigned before InitializeComponent. CreateDefaultValue runs
            // only afterwards, because it writes into child controls that InitializeComponent
            // creates.
            this.SXS26new_2xConfiguration = SXS26new_iConfiguration.Instance;
            this.InitializeComponent();
            // Setting Language from CultureInfo.CurrentCulture makes bindings in this control
            // format numbers and dates by the user's culture instead of WPF's default en-US.
            this.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.Name);

            // MainGrid binds to this control, so its bindings resolve against the dependency
            // properties declared above.
            this.MainGrid.DataContext = this;

            this.CreateDefaultValue();
        }

        /// <summary>
        /// Zobrazi nebo skryje tab pro textove SMS
        /// </summary>
        public void ShowTextSMSTab(bool visible)
        {
            // Only flips TextSMSVisible; the SMS-text defaults written by CreateDefaultValue are
            // kept either way.
            this.TextSMSVisible = visible;
        }

        public void ShowCIDMessageTab(bool visible)
        {
            this.CIDVisible = visible;
        }

        #endregion

        /// <summary>
        /// Writes default text straight into the child controls' text boxes, overwriting what they
        /// hold. Because the method is public, a later call resets the same fields again. The LAN
        /// counters 4, 120 and 4 fall inside the ranges the LAN tab enforces on focus loss: 2 to
        /// 255, 0 or 2 to 255, and 4 to 255. The last call asks the SMS-text control to build its
        /// default CID messages.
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
            this.userControlSMSText.CreateDefaultCIDMessages();
        }

        /// <summary>
        /// Each flag is true when any of the three paths uses that kind. For example, main LAN,
        /// backup 1 SMS and backup 2 LAN gives LANVisible true, GPRSVisible false and SMSVisible
        /// true. A path value other than LAN, GPRS or SMS turns on no tab, and three such values
        /// hide all three.
        /// </summary>
        public void ShowTransmitterPathTabs(Enums.TransmissionPathEnum transmissionPathMain, Enums.TransmissionPathEnum transmissionPathBackup1, Enums.TransmissionPathEnum transmissionPathBackup2)
        {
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
