/*
 * Hosts the JANUS configuration tabs and exposes, as dependency properties, the state its XAML
 * binds to: which transmission tabs are visible, the progress text and value, and icon blocking.
 * The grid binds to the control itself, while the child tab controls bind to the
 * JANUSConfiguration singleton. Construction fills the child tabs with default field values.
 * ShowTransmitterPathTabs later switches the GPRS and SMS tabs according to the three selected
 * transmission paths.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using System.Runtime.InteropServices;
using System.Globalization;
namespace Miviro.UniConfig.Configs.JANUS {
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl {
        public MainControl() {

            // Assigned before InitializeComponent so bindings created while the XAML loads already
            // find the configuration.
            JANUSConfiguration = Configs.JANUS.JANUSConfiguration.Instance;
            InitializeComponent();
            // WPF formats bound values using the element's Language, which defaults to en-US
            // rather than following the current culture. This line makes number and date
            // formatting use the user's culture.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);
            // Bindings inside MainGrid resolve against this control's own dependency properties,
            // such as GPRSVisible and ProgressText.
            MainGrid.DataContext = this;
            // Must run after InitializeComponent, because the child controls it fills are created
            // there.
            CreateDefaultValue();
            
        }

        #region DependencyProperty

        public JANUSConfiguration JANUSConfiguration {
            get { return (JANUSConfiguration)GetValue(JANUSConfigurationProperty); }
            set { SetValue(JANUSConfigurationProperty, value); }
        }
        public static readonly DependencyProperty JANUSConfigurationProperty = DependencyProperty.Register("JANUSConfiguration", typeof(JANUSConfiguration), typeof(MainControl), new UIPropertyMetadata(null));

        public string ProgressText {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }
        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl), new UIPropertyMetadata(string.Empty));

        public bool LANVisible {
            get { return (bool)GetValue(LANVisibleProperty); }
            set { SetValue(LANVisibleProperty, value); }
        }
        public static readonly DependencyProperty LANVisibleProperty = DependencyProperty.Register("LANVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        public bool BlockIcons {
            get { return (bool)GetValue(BlockIconsProperty); }
            set { SetValue(BlockIconsProperty, value); }
        }
        public static readonly DependencyProperty BlockIconsProperty = DependencyProperty.Register("BlockIcons", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        public int ProgressBarValue {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }
        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainControl), new UIPropertyMetadata(0));

        public bool GPRSVisible {
            get { return (bool)GetValue(GPRSVisibleProperty); }
            set { SetValue(GPRSVisibleProperty, value); }
        }
        public static readonly DependencyProperty GPRSVisibleProperty = DependencyProperty.Register("GPRSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        public bool SMSVisible {
            get { return (bool)GetValue(SMSVisibleProperty); }
            set { SetValue(SMSVisibleProperty, value); }
        }
        public static readonly DependencyProperty SMSVisibleProperty = DependencyProperty.Register("SMSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        public bool CIDVisible {
            get { return (bool)GetValue(CIDVisibleProperty); }
            set { SetValue(CIDVisibleProperty, value); }
        }
        /// <summary>
        /// Of the tab visibility flags, only the CID messages flag starts as true.
        /// </summary>
        public static readonly DependencyProperty CIDVisibleProperty = DependencyProperty.Register("CIDVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(true));

        public bool TextSMSVisible {
            get { return (bool)GetValue(TextSMSVisibleProperty); }
            set { SetValue(TextSMSVisibleProperty, value); }
        }
        public static readonly DependencyProperty TextSMSVisibleProperty = DependencyProperty.Register("TextSMSVisible", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));

        #endregion

        #region Property cmd

        public Guid messageIdentification { get; private set; }
        public int RequestMessageType { get; private set; }
        public int SendNumberPage { get; set; }
        public double ProgressBarValuePart { get; set; }
        public double ProgressBarActualeValue { get; set; }

        #endregion

        #region Public metod

        public void ShowTextSMSTab(bool visible) {
            TextSMSVisible = visible;
        }

        public void ShowCIDMessageTab(bool visible) {
            CIDVisible = visible;
        }

        /// <summary>
        /// Overwrites the text of the LAN, GPRS and SMS tab fields with fixed defaults, replacing
        /// anything already typed there. It then asks the text SMS tab to build its default CID
        /// messages. The LAN counter defaults of 4, 120 and 4 fall within the ranges LANTabUC
        /// enforces on focus loss.
        /// </summary>
        public void CreateDefaultValue() {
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
        /// Shows the GPRS tab when any of the main, first backup or second backup paths is GPRS,
        /// and shows the SMS tab on the same rule for SMS. For example, a GPRS main path with an
        /// SMS first backup shows both tabs, while three paths of another kind hide both.
        /// LANVisible is not changed here.
        /// </summary>
        public void ShowTransmitterPathTabs(Miviro.UniConfig.Enums.JANUSTransmissionPathEnum transmissionPathMain,
            Miviro.UniConfig.Enums.JANUSTransmissionPathEnum transmissionPathBackup1,
            Miviro.UniConfig.Enums.JANUSTransmissionPathEnum transmissionPathBackup2) {

            if (transmissionPathMain == Enums.JANUSTransmissionPathEnum.GPRS ||
                transmissionPathBackup1 == Enums.JANUSTransmissionPathEnum.GPRS ||
                transmissionPathBackup2 == Enums.JANUSTransmissionPathEnum.GPRS) {
                GPRSVisible = true;
            } else {
                GPRSVisible = false;
            }

            if (transmissionPathMain == Enums.JANUSTransmissionPathEnum.SMS ||
                transmissionPathBackup1 == Enums.JANUSTransmissionPathEnum.SMS ||
                transmissionPathBackup2 == Enums.JANUSTransmissionPathEnum.SMS) {
                SMSVisible = true;
            } else {
                SMSVisible = false;
            }
        }

        #endregion
    }
}
