/*
 * Hosts the main window of a device configuration tool. The user picks a device type, which swaps
 * in that type's configuration object and control, and then runs file, device-transfer, port and
 * firmware commands against that object. The current IConfig and the selected device live in
 * dependency properties. The lock flags IsLockedDev and IsLockedComm are computed from them and
 * pushed back into their dependency properties after each change, so bindings see fresh values. A
 * LocalSettings store supplies the default device, COM port and flash delay at startup and
 * receives them again when the window closes, while IsLocked is decided at construction from
 * values read from the machine's physical media over WMI.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Management;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Miviro.UniConfig.CMS;
using Miviro.UniConfig.Configs.JANUS;
using Miviro.UniConfig.Configs.SXS26;
using Miviro.UniConfig.Configs.SXS26new;
using Miviro.UniConfig.Configs.SXS26new_2x;
using Miviro.UniConfig.Configs.SXS26new_i;
using Miviro.UniConfig.Configs.STX20E;
using Miviro.UniConfig.Configs.STX23A;
using Miviro.UniConfig.Configs.STX23A_LAN;
using Miviro.UniConfig.Configs.STX23A_G2;
using Miviro.UniConfig.Properties;


namespace Miviro.UniConfig
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly String appSettingsFileName = "Settings.xml";
        /// <summary>
        /// Settings store read by the constructor for the default device and by
        /// SelectedDeviceChanged for the default COM port and flash delay, and updated in
        /// Window_Closing.
        /// </summary>
        private readonly SettingManager<LocalSettings> setting;

        /// <summary>
        /// Builds the window, decides IsLocked by checking a fixed list of values with FindSerNum,
        /// then restores the device saved in the settings. The order matters: InitializeComponent
        /// must run before SelectedDevice is set, because the change handler writes
        /// DeviceControl.Content. IsLocked must also be settled first, so the chosen configuration
        /// receives the final lock state.
        /// </summary>
        public MainWindow()
        {
            // Created first, because setting SelectedDevice at the end of the constructor runs
            // SelectedDeviceChanged, which dereferences this field.
            setting = new SettingManager<LocalSettings>(appSettingsFileName);

            //load assembly version attribute
            var ver = Assembly.GetEntryAssembly().GetName().Version;
            // Version is the entry assembly's version turned into text, for example 1.2.0.0.
            Version = ver.ToString();
            InitializeComponent();
            // Bindings inside MainGrid resolve against this window's dependency properties, such
            // as Version, Config and the lock flags.
            MainGrid.DataContext = this;
            List<String> keys = new List<string>();
            // IsLocked is already true by default, so this set raises no change; only a switch to
            // false below runs IsLockedChanged.
            IsLocked = true;
            keys.Add("W62DXNJV");
            keys.Add("0026_B728_2B22_4005.");
            keys.Add("S4Y03787");
            keys.Add("WD-WCAD16390770");
            keys.Add("YKC3Q32956 3");
            keys.Add("W772YQJ4");
            keys.Add("Z9A5XPW0");
            keys.Add("W61S7PHL");
            // Stops at the first value FindSerNum finds on the machine. With no match, or with no
            // media reported, the window stays locked. Each call runs its own WMI query, so eight
            // queries run when nothing matches.
            foreach (String key in keys)
            {
                // logSerNum is false here, and Config is still null at this point, so nothing is
                // written to any log.
                if (FindSerNum(key, false))
                {
                    IsLocked = false;
                    break;
                }
            }
            // Restores the saved device by comparing the stored string with each collection value.
            // If several match, the last one wins. If none match, SelectedDevice stays unknown,
            // which equals its default, so SelectedDeviceChanged does not run and no control is
            // loaded. Example: a stored value equal to the STX20E entry's string sets
            // SelectedDevice to STX20E, which loads that configuration and its control.
            foreach (KeyValuePair<Enums.DeviceTypeEnum, String> item in Enums.GetDeviceTypeCollection())
            {
                // String.Equals is ordinal and case-sensitive, so a stored value differing only in
                // letter case selects nothing; a null DefaultDevice simply never matches.
                if (item.Value.Equals(setting.Setting.DefaultDevice))
                {
                    SelectedDevice = item.Key;
                }
            }
        }

        /// <summary>
        /// Set by TextBlock_MouseEnter; until it is true, Window_PreviewKeyUp ignores every key.
        /// </summary>
        private bool setP;
        /// <summary>
        /// Position reached in the key sequence tracked by Window_PreviewKeyUp; 0 means no key of
        /// the sequence has matched yet.
        /// </summary>
        private byte pscounter;

        //properties
        public static readonly DependencyProperty VersionProperty =
            DependencyProperty.Register("Version", typeof(string), typeof(MainWindow),
            new
            PropertyMetadata(""));

        /// <summary>
        /// Shown through bindings; filled once in the constructor from the entry assembly.
        /// </summary>
        public String Version
        {
            get { return (String)GetValue(VersionProperty); }
            set { SetValue(VersionProperty, value); }
        }

        public static readonly DependencyProperty ConfigProperty =
            DependencyProperty.Register("Config", typeof(IConfig), typeof(MainWindow),
            new PropertyMetadata(null));

        /// <summary>
        /// Configuration object of the selected device, or null when no device is chosen. Most
        /// command handlers return early or do nothing when it is null. It is assigned only in
        /// SelectedDeviceChanged.
        /// </summary>
        public IConfig Config
        {
            get { return (IConfig)GetValue(ConfigProperty); }
            set { SetValue(ConfigProperty, value); }
        }

        /// <summary>
        /// Defaults to true; the constructor sets it to false when a machine value matches, and its
        /// change callback refreshes the two derived lock flags.
        /// </summary>
        public static readonly DependencyProperty IsLockedProperty =
            DependencyProperty.Register("IsLocked", typeof(bool), typeof(MainWindow),
            new PropertyMetadata(true, IsLockedChanged));

        /// <summary>
        /// SelectedDeviceChanged copies this value into the chosen configuration's own IsLocked;
        /// IsLockedChanged does not touch the configuration.
        /// </summary>
        public bool IsLocked
        {
            get { return (bool)GetValue(IsLockedProperty); }
            set { SetValue(IsLockedProperty, value); }
        }


        /// <summary>
        /// Runs on each change of IsLocked and re-pushes both derived lock flags into their
        /// dependency properties; Config.IsLocked is left unchanged here.
        /// </summary>
        private static void IsLockedChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            MainWindow mw = d as MainWindow;
            if (mw == null) return;
            // The self-assignment is deliberate: the getter computes a fresh value, and the setter
            // stores it in the dependency property, which is what bindings read.
            mw.IsLockedDev = mw.IsLockedDev;
            mw.IsLockedComm = mw.IsLockedComm;
        }

        public static readonly DependencyProperty IsLockedDevProperty =
            DependencyProperty.Register("IsLockedDev", typeof(bool), typeof(MainWindow),
            new PropertyMetadata(true));

        /// <summary>
        /// The getter ignores the stored dependency value and recomputes it from SelectedDevice,
        /// while bindings read the stored value through the dependency property system. The two
        /// agree only after code assigns the property to itself, as is done after each device
        /// change. The value is true while no device is selected.
        /// </summary>
        public bool IsLockedDev
        {
            get { return SelectedDevice == Enums.DeviceTypeEnum.unknown; }
            set { SetValue(IsLockedDevProperty, value); }
        }

        public static readonly DependencyProperty IsLockedCommProperty =
            DependencyProperty.Register("IsLockedComm", typeof(bool), typeof(MainWindow),
            new PropertyMetadata(true));

        /// <summary>
        /// True when no device is chosen, no Config exists or its Comm is null; an empty Comm
        /// string still counts as set. As with IsLockedDev, the stored value that bindings see is
        /// refreshed only by assigning the property to itself.
        /// </summary>
        public bool IsLockedComm
        {
            get { return (SelectedDevice == Enums.DeviceTypeEnum.unknown || Config == null || Config.Comm == null); }
            set { SetValue(IsLockedCommProperty, value); }
        }

        /// <summary>
        /// Because the default is unknown, assigning unknown to a fresh window raises no change and
        /// loads nothing.
        /// </summary>
        public static readonly DependencyProperty SelectedDeviceProperty =
            DependencyProperty.Register("SelectedDevice", typeof(Enums.DeviceTypeEnum), typeof(MainWindow),
            new PropertyMetadata(Enums.DeviceTypeEnum.unknown, SelectedDeviceChanged));

        public Enums.DeviceTypeEnum SelectedDevice
        {
            get { return (Enums.DeviceTypeEnum)GetValue(SelectedDeviceProperty); }
            set { SetValue(SelectedDeviceProperty, value); }
        }

        /// <summary>
        /// Reacts to each device change by putting the matching configuration object into Config
        /// and a new control into DeviceControl, then refreshing the derived lock flags. Every
        /// device case takes the same steps in the same order: fill Comm from settings if empty,
        /// copy IsLocked, set the flash delay, assign Config, reset CommunicationStatus and create
        /// the control. An enum value with no case leaves Config and the control as they were.
        /// </summary>
        private static void SelectedDeviceChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            MainWindow mw = d as MainWindow;
            if (mw == null) return;
            switch (mw.SelectedDevice)
            {
                // Clearing both empties the device area and leaves the command handlers that check
                // Config with nothing to act on.
                case Enums.DeviceTypeEnum.unknown:
                    {
                        mw.Config = null;
                        mw.DeviceControl.Content = null;
                        break;
                    }

                // The Comm check below applies the saved port only when this configuration has no
                // port yet, so a port already set on it is kept.
                case Enums.DeviceTypeEnum.SXS26:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(SXS26Configuration.Instance.Comm)) SXS26Configuration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        SXS26Configuration.Instance.IsLocked = mw.IsLocked;
                        // A stored delay above zero is used as is; zero or a negative value falls
                        // back to 100. For example, a stored 0 gives 100 and a stored 250 gives
                        // 250.
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            SXS26Configuration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            SXS26Configuration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        // Config is assigned only after the instance is prepared, so bindings to
                        // Config see the final Comm, lock and delay values.
                        mw.Config = SXS26Configuration.Instance;
                        // The status is reset through Config, that is, on the instance just
                        // prepared above.
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        // A new control is built on every selection, so selecting a device again
                        // replaces the previous control object.
                        mw.DeviceControl.Content = new Configs.SXS26.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.SXS26new:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(SXS26newConfiguration.Instance.Comm)) SXS26newConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        SXS26newConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            SXS26newConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            SXS26newConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = SXS26newConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.SXS26new.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.SXS26new_2x:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(SXS26new_2xConfiguration.Instance.Comm)) SXS26new_2xConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        SXS26new_2xConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            SXS26new_2xConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            SXS26new_2xConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = SXS26new_2xConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.SXS26new_2x.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.SXS26new_i:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(SXS26new_iConfiguration.Instance.Comm)) SXS26new_iConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        SXS26new_iConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            SXS26new_iConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            SXS26new_iConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = SXS26new_iConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.SXS26new_i.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.JANUS:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(JANUSConfiguration.Instance.Comm)) JANUSConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        JANUSConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            JANUSConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            JANUSConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = JANUSConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.JANUS.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.STX23A:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(STX23AConfiguration.Instance.Comm)) STX23AConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        STX23AConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            STX23AConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            STX23AConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = STX23AConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.STX23A.MainControl();
                        break;
                    }
                // This is the configuration on which Window_PreviewKeyUp sets NewSMRVersionManual,
                // whichever device is currently selected.
                case Enums.DeviceTypeEnum.STX23A_LAN:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(STX23A_LANConfiguration.Instance.Comm)) STX23A_LANConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        STX23A_LANConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            STX23A_LANConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            STX23A_LANConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = STX23A_LANConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.STX23A_LAN.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.STX20E:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(STX20EConfiguration.Instance.Comm)) STX20EConfiguration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        STX20EConfiguration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            STX20EConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            STX20EConfiguration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = STX20EConfiguration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.STX20E.MainControl();
                        break;
                    }
                case Enums.DeviceTypeEnum.STX23A_G2:
                    {
                        //shared properties
                        if (String.IsNullOrEmpty(STX23A_G2Configuration.Instance.Comm)) STX23A_G2Configuration.Instance.Comm = mw.setting.Setting.DefaultComPort;
                        STX23A_G2Configuration.Instance.IsLocked = mw.IsLocked;
                        if (mw.setting.Setting.DefaultFlashFwCommunicationDelayMS > 0)
                        {
                            STX23A_G2Configuration.Instance.DefaultFlashFwCommunicationDelayMS = mw.setting.Setting.DefaultFlashFwCommunicationDelayMS;
                        }
                        else
                        {
                            STX23A_G2Configuration.Instance.DefaultFlashFwCommunicationDelayMS = 100;
                        }
                        mw.Config = STX23A_G2Configuration.Instance;
                        mw.Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                        mw.DeviceControl.Content = new Configs.STX23A_G2.MainControl();
                        break;
                    }
            }
            // Runs after the switch because IsLockedComm depends on Config, which the case just
            // replaced. Without these assignments, bindings would keep the lock state of the
            // previous device.
            mw.IsLockedDev = mw.IsLockedDev;
            mw.IsLockedComm = mw.IsLockedComm;







        }

        /// <summary>
        /// CanExecute handler
        /// </summary>
        private void CmdCanExecuteDev(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same condition as IsLockedDev inverted, but evaluated live by the WPF command system
            // instead of being read from the stored flag.
            e.CanExecute = SelectedDevice != Enums.DeviceTypeEnum.unknown;
        }

        /// <summary>
        /// CanExecute handler
        /// </summary>
        private void CmdCanExecuteCom(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same condition as IsLockedComm inverted; an empty Comm string still enables the
            // command.
            e.CanExecute = (SelectedDevice != Enums.DeviceTypeEnum.unknown && Config != null && Config.Comm != null);
        }


        /// <summary>
        /// Executed handler
        /// </summary>
        private void NewCfgCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // call current active control
            if (Config != null) Config.Clear();
            // After Config.Clear, only SXS26 and SXS26new controls are asked to fill in default
            // values; for every other device the configuration is just cleared.
            if (DeviceControl.Content != null)
            {
                if (DeviceControl.Content is Configs.SXS26.MainControl)
                {
                    ((Configs.SXS26.MainControl) DeviceControl.Content).CreateDefaultValue();
                }
                else if (DeviceControl.Content is Configs.SXS26new.MainControl)
                {
                    ((Configs.SXS26new.MainControl) DeviceControl.Content).CreateDefaultValue();
                }
            }
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void LoadFromFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing without a selected device. The status is reset before the dialog opens,
            // so it stays Unknown even if the user cancels.
            if (Config == null) return;
            Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
            OpenFileDialog dlg = new OpenFileDialog
                                                 {
                                                     CheckFileExists = true,
                                                     CheckPathExists = true,
                                                     RestoreDirectory = true,
                                                     Multiselect = false,
                                                     Title = "Vyberte konfiguraci",
                                                     Filter = Config.LoadFileFilter
                                                 };
            Stream stream = null;
            try
            {
                bool loaded = false;
                // Cancelling the dialog skips both the load and the error message.
                if (dlg.ShowDialog() == true)
                {

                    if ((stream = dlg.OpenFile()) != null)
                    {
                        // The file extension chooses the format, ignoring case: "data.TXT" loads
                        // as TXT and "data.Bin" as BIN. Any other extension loads nothing, so
                        // loaded stays false.
                        if (dlg.FileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                        {
                            loaded = Config.Load(stream, FileTypes.TXT);
                        }
                        else if (dlg.FileName.EndsWith(".bin", StringComparison.CurrentCultureIgnoreCase))

                        {
                            loaded = Config.Load(stream, FileTypes.BIN);
                        }
                    }
                    // Reached for a failed load, an unrecognised extension or a null stream;
                    // exceptions thrown while opening or parsing go to the catch below instead.
                    if (!loaded) MessageBoxWpf.Show("Nastala chyba při načítání konfigurace ze souboru", "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this),false);
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended after a dash only when the message is not empty.
                MessageBoxWpf.Show("Nastala chyba při načítání konfigurace ze souboru" + (String.IsNullOrEmpty(ex.Message) ? "" : (" - " + ex.Message)), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this),false);
            }
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void SaveToFileCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Does nothing without a selected device; the status is reset before the dialog, as in
            // loading.
            if (Config == null) return;
            Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
            SaveFileDialog dlg = new SaveFileDialog
                                                 {
                                                     CheckFileExists = false,
                                                     CheckPathExists = false,
                                                     Filter = Config.SaveFileFilter,
                                                     Title = "Uložit konfiguraci",
                                                     AddExtension = true
                                                 };

            // The dialog result is not checked; cancelling leaves FileName empty, which the next
            // test treats as nothing to save.
            dlg.ShowDialog();
            if (!String.IsNullOrEmpty(dlg.FileName))
            {
                bool saved = false;
                try
                {
                    // As in loading, the extension picks the format. A name with any other
                    // extension writes nothing, and because saved stays false the error message is
                    // shown.
                    if (dlg.FileName.EndsWith(".txt", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The stream from OpenFile is cast to FileStream, SaveConfiguration writes
                        // through it, and it is closed right after the call returns.
                        FileStream stream = (FileStream)dlg.OpenFile();
                        saved = Config.SaveConfiguration(stream, FileTypes.TXT);
                        stream.Close();
                    }
                    else if (dlg.FileName.EndsWith(".bin", StringComparison.CurrentCultureIgnoreCase))

                    {
        
                        FileStream stream = (FileStream)dlg.OpenFile();
                        saved = Config.SaveConfiguration(stream, FileTypes.BIN);
                        stream.Close();

                    }
                    // Reports the result of SaveConfiguration; an exception skips this and shows
                    // its message from the catch below.
                    if (saved)
                    {
                        MessageBoxWpf.Show("Konfigurace byla úspěšně uložena", "Ukládání konfigurace", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information, WPFMessageBoxResult.Ok, GetWindow(this), false);
                    }
                    else
                    {
                        MessageBoxWpf.Show("Nastala chyba při ukládání konfigurace do souboru", "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this),false);
                    }


                }
                catch (Exception ex)
                {
                    MessageBoxWpf.Show("Nastala chyba při ukládání konfigurace do souboru" + (String.IsNullOrEmpty(ex.Message) ? "" : (" - " + ex.Message)), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this), false);
                }
            }

        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void VerifyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void DownloadCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Proceeds only when a configuration exists, DeviceConnected is false and the user
            // confirms the question.
            if (Config != null && !Config.DeviceConnected)
            {
                if (MessageBoxWpf.Show("Opravdu načíst konfiguraci ze zařízení?", "", WPFMessageBoxButtons.YesNo) == WPFMessageBoxResult.Yes)
                {
                    Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                    try
                    {
                        // The terminal is turned off before the transfer. Download is then called
                        // directly on this thread, and any exception it throws is shown below.
                        Config.IsTerminalActive = false;
                        Config.Download();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxWpf.Show("Nastala chyba při vyčítání konfigurace ze zařízení" + (String.IsNullOrEmpty(ex.Message) ? "" : (" - " + ex.Message)), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this), false);
                    }
                }
            }
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void UploadCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Same guard, confirmation and order as the download handler, but the configuration is
            // sent to the device with Upload.
            if (Config != null && !Config.DeviceConnected)
            {
                if (MessageBoxWpf.Show("Opravdu uložit konfiguraci do zařízení?", "", WPFMessageBoxButtons.YesNo) == WPFMessageBoxResult.Yes)
                {
                    Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                    try
                    {
                        Config.IsTerminalActive = false;
                        Config.Upload();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxWpf.Show("Nastala chyba při ukládání konfigurace do zařízení" + (String.IsNullOrEmpty(ex.Message) ? "" : (" - " + ex.Message)), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this),false);
                    }
                }
            }
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void SetCommParamsCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Without a configuration nothing happens, not even the status reset.
            if (Config != null)
            {
                Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                // The dialog opens filled with the current port, baud rate, fixed baud-rate flag
                // and flash delay.
                SetCommParamsWin dlg = new SetCommParamsWin(Config.Comm, Config.BaudRate, Config.FixedBaudRate, Config.DefaultFlashFwCommunicationDelayMS);
                // On OK, the port, baud rate and flash delay are copied back; the fixed baud-rate
                // flag is passed in but not written back here.
                if (dlg.ShowDialog() == true)
                {
                    Config.IsTerminalActive = false;
                    Config.Comm = dlg.SelectedCom;
                    Config.BaudRate = dlg.SelectedBaudRate;
                    Config.DefaultFlashFwCommunicationDelayMS = dlg.DefaultFlashFwCommunicationDelayMS;
                }
                // Refreshed even after Cancel. After OK it picks up a Comm that may have changed
                // from null to a port, which enables the port-dependent bindings.
                IsLockedComm = IsLockedComm;
            }
        }



        /// <summary>
        /// Executed handler
        /// </summary>
        private void SelectDeviceCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Focuses the device selector and opens its list so the user can pick a device
            // straight away.
            DevicesSelection.Focus();
            DevicesSelection.IsDropDownOpen = true;
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void FlashFirmwareCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Config == null) return;

            // The user confirms before choosing a file; answering No leaves the terminal and the
            // status untouched.
            if (MessageBoxWpf.Show("Opravdu nahrát firmware do zařízení?", "", WPFMessageBoxButtons.YesNo) == WPFMessageBoxResult.Yes)
            {
                // The terminal is switched off and the status reset as soon as the user confirms,
                // even if the file dialog is then cancelled.
                Config.IsTerminalActive = false;
                Config.CommunicationStatus = CommunicationStatusEnum.Unknown;
                OpenFileDialog dlg = new OpenFileDialog
                {
                    CheckFileExists = true,
                    CheckPathExists = true,
                    RestoreDirectory = true,
                    Multiselect = false,
                    Title = "Vyberte soubor s firmware",
                    Filter = "Firmware pro zařízení (.bin)|*.bin",

                };
                Stream stream = null;
                try
                {
                    if (dlg.ShowDialog() == true)
                    {
                        if ((stream = dlg.OpenFile()) != null)
                        {
                            // Flash receives the opened stream of the chosen file. Errors from
                            // opening the file or flashing it are shown by the catch below.
                            Config.Flash(stream);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBoxWpf.Show("Nastala chyba při nahrávání firmware" + (String.IsNullOrEmpty(ex.Message) ? "" : (" - " + ex.Message)), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, GetWindow(this), false);
                 }
            }



        }


        /// <summary>
        /// Executed handler
        /// </summary>
        private void ExitCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Turns the terminal off before the application's main window is asked to close.
            if (Config != null) Config.IsTerminalActive = false;
            Application.Current.MainWindow.Close();
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void AboutCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opened modeless with Show, so the main window stays usable and several About windows
            // can be open at once.
            About win = new About();
            win.Show();
        }

        /// <summary>
        /// Executed handler
        /// </summary>
        private void HelpCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            GenerateDeviceHelp();
        }

        /// <summary>
        /// Shows the selected device's name and every command with its key gestures.
        /// </summary>
        private void GenerateDeviceHelp()
        {
            // The help text starts with the description of the selected device, followed by an
            // empty line.
            String help = Enums.DeviceTypeInfo.GetInfo(SelectedDevice) + Environment.NewLine + Environment.NewLine;
            // Each public static field of CustomCommands must hold a RoutedUICommand, because the
            // value is cast without a check and any other type throws.
            foreach (FieldInfo field in typeof(CustomCommands).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                RoutedUICommand command = (RoutedUICommand)field.GetValue(null);
                List<String> gestures = new List<String>();
                // Each input gesture must be a KeyGesture, because the foreach cast throws for any
                // other gesture type.
                foreach (KeyGesture gesture in command.InputGestures)
                {
                    gestures.Add(gesture.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentCulture));
                }
                // Each command adds one line. For example, a command with text "Save" and gestures
                // Ctrl+S and F2 gives "Save: Ctrl+S, F2", and a command without gestures ends in
                // ": ".
                help += command.Text + ": " + String.Join(", ", gestures) + Environment.NewLine;
            }
            MessageBoxWpf.Show(help, "Nápověda", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Information, WPFMessageBoxResult.Ok, GetWindow(this), true);
        }


        /// <summary>
        /// Arms the key tracking in Window_PreviewKeyUp; this handler only sets the flag and never
        /// clears it.
        /// </summary>
        private void TextBlock_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

            setP = true;
        }

        /// <summary>
        /// Follows a fixed key sequence one key release at a time, keeping the position in
        /// pscounter. A matching key advances the counter. Any other key resets it to 0, and that
        /// key is not checked again as a new start: pressing R at position 1 drops the counter to 0
        /// rather than keeping it at 1. As a preview event, it sees keys before the focused control
        /// handles them.
        /// </summary>
        private void Window_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (setP)
            {
                switch (pscounter)
                {

                    case 0:
                        {

                            if (e.Key == Key.R)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            // Checked apart from the first-key test. While the counter is 0, an N
                            // key sets NewSMRVersionManual on the STX23A_LAN configuration, and
                            // the counter stays at 0.
                            if (e.Key == Key.N)
                            {
                                STX23A_LANConfiguration.Instance.NewSMRVersionManual = true;
                            }
                            break;
                        }

                    case 1:
                        {

                            if (e.Key == Key.A)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 2:
                        {

                            if (e.Key == Key.D)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 3:
                        {

                            if (e.Key == Key.O)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 4:
                        {

                            if (e.Key == Key.M)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 5:
                        {

                            if (e.Key == Key.I)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 6:
                        {

                            if (e.Key == Key.S)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 7:
                        {

                            if (e.Key == Key.T)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 8:
                        {

                            if (e.Key == Key.H)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 9:
                        {

                            if (e.Key == Key.E)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 10:
                        {

                            if (e.Key == Key.B)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 11:
                        {

                            if (e.Key == Key.E)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 12:
                        {

                            if (e.Key == Key.S)
                            {
                                pscounter++;
                            }
                            else
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    case 13:
                        {

                            if (e.Key == Key.T)
                            {
                                pscounter = 0;

                            }
                            break;
                        }
                    default:
                        {
                            pscounter = 0;
                            break;
                        }

                        
                }
            }


        }

        /// <summary>
        /// Runs a WMI query over Win32_PhysicalMedia and compares one property of each returned
        /// object, whose name comes from the sen resource, with SerialNumber. Values are trimmed
        /// and compared ordinally and case-sensitively, so a stored " AB12 " matches "AB12" but not
        /// "ab12". Returns true at the first match and false when no object has a matching non-null
        /// value.
        /// </summary>
        public bool FindSerNum(String SerialNumber,bool logSerNum)
        {
            ManagementObjectSearcher searcher =
                new ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMedia");
            if (searcher != null)
            {
                String serNumber = Properties.Resources.sen;
                foreach (ManagementObject wmi_HD in searcher.Get())
                {
                    // Objects with no value for the property are skipped and never logged.
                    if (wmi_HD[serNumber] != null)
                    { 
                        String ser = wmi_HD[serNumber].ToString().Trim();
                        // Logging happens before the comparison, so with logSerNum set and a
                        // configuration present, every value read up to and including the match is
                        // appended to Config.Log, each followed by a CR LF pair.
                        if (logSerNum && Config != null) Config.Log += ser + "\r\n";
                        if (SerialNumber == ser) { return true; }
                    }
                }
            }
            return false;

        }

        /// <summary>
        /// Stores the port, device and flash delay only when a configuration with a non-empty Comm
        /// exists; with no device selected, the stored settings stay as they were.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Config != null && !String.IsNullOrEmpty(Config.Comm))
            {
                setting.Setting.DefaultComPort = Config.Comm;
                // The device is stored as the string from Enums.DeviceTypeInfo.GetInfo, while the
                // constructor matches the stored string against Enums.GetDeviceTypeCollection
                // values. Restoring a device therefore needs both to give the same string for that
                // device.
                setting.Setting.DefaultDevice = Enums.DeviceTypeInfo.GetInfo(Config.DeviceType);
                setting.Setting.DefaultFlashFwCommunicationDelayMS = Config.DefaultFlashFwCommunicationDelayMS;
                // The updated settings object is handed to Actualize; nothing in this handler
                // cancels the close.
                setting.Actualize(setting.Setting);
            }
        }



    }
}
