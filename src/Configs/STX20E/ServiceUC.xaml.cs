/*
 * Service page for STX20E. It attaches to the shared configuration instance and lets the user save
 * device data, clear the communication log, toggle auto-scrolling by clicking the log, and write
 * the log to a text file. The log text lives in the configuration's Log property, so clearing and
 * saving both act on that shared string. AutoScroll is a dependency property on the control
 * itself, reached by scrollViewer because the control is its DataContext.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX20E
{
    /// <summary>
    /// Interakční logika pro ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX20EConfiguration), typeof(ServiceUC), new UIPropertyMetadata(null, onConfigurationChanged));
        /// <summary>Datový zdroj</summary>
        public STX20EConfiguration Configuration
        {
            get { return (STX20EConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ServiceUC control = d as ServiceUC;
            // The Main check is needed because the constructor assigns Configuration before
            // InitializeComponent, when Main does not exist yet. In that case the constructor sets
            // Main's DataContext itself afterwards.
            if (control == null || control.Main == null)
                return;
            control.Main.DataContext = e.NewValue;
        }

        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.Register("AutoScroll", typeof(bool), typeof(ServiceUC), new UIPropertyMetadata(false));
        public bool AutoScroll
        {
            get { return (bool)GetValue(AutoScrollProperty); }
            set { SetValue(AutoScrollProperty, value); }
        }
        public ServiceUC()
        {
            Configuration = STX20EConfiguration.Instance;

            InitializeComponent();

            Main.DataContext = Configuration;
            // scrollViewer binds to the control so it can read AutoScroll, while Main and logBox
            // bind to the configuration.
            scrollViewer.DataContext = this;
            logBox.DataContext = Configuration;
        }

        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
            Configuration.SaveDeviceData();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            Configuration.Log = string.Empty;
        }

        /// <summary>
        /// Each left-button release on the log flips AutoScroll. The first click turns it from
        /// false to true, and the second turns it back to false.
        /// </summary>
        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            // When either the configuration or its Log is null, no dialog opens. An empty log
            // string is still offered for saving.
            if ((Configuration != null) && (Configuration.Log != null))
            {
                SaveFileDialog SaveFileDialog = new SaveFileDialog()
                {
                    CheckFileExists = false,
                    CheckPathExists = false,
                    Filter = "Textový soubor (.txt)|*.txt",
                    Title = "Uložit výpis komunikace",
                    AddExtension = true
                };
                // The dialog result is not checked. After a cancel, FileName stays empty on this
                // new dialog, and the next test relies on that.
                SaveFileDialog.ShowDialog();
                if (!string.IsNullOrEmpty(SaveFileDialog.FileName))
                {
                    try
                    {
                        FileStream fl = (FileStream)SaveFileDialog.OpenFile();

                        // The text is written in Windows code page 1250 (Central European), not
                        // UTF-8.
                        using (StreamWriter sw = new StreamWriter(fl, System.Text.Encoding.GetEncoding(1250)))
                        {
                            sw.Write(Configuration.Log);
                        }

                        fl.Close();
                    }
                    catch (Exception ex)
                    {
                        // Any exception from opening or writing the file ends up here. The
                        // exception text is appended only when it is non-empty, and the message
                        // box is owned by this control's window.
                        MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (string.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, Window.GetWindow(this));
                    }
                }
            }
        }
    }
}
