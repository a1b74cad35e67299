/*
 * Shows the service panel for an STX23A configuration. A dependency property holds the
 * configuration and rebinds the Main element's data context whenever it changes. Buttons save
 * device data, clear the communication log or write it to a text file. Clicking the log box flips
 * AutoScroll, and the scroll viewer gets the control itself as its data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Interaction logic for ServiceUC
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX23AConfiguration), typeof(ServiceUC), new UIPropertyMetadata(null, onConfigurationChanged));

        public STX23AConfiguration Configuration
        {
            get { return (STX23AConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        /// <summary>
        /// Returns early while Main is still null, which happens before InitializeComponent has
        /// built the element tree.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ServiceUC control = d as ServiceUC;
            if (control == null || control.Main == null)
            {
                return;
            }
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
            Configuration = STX23AConfiguration.Instance;
            InitializeComponent();
            Main.DataContext = Configuration;
            // The scroll viewer binds to the control itself rather than the configuration, so it
            // can reach AutoScroll.
            scrollViewer.DataContext = this;
            logBox.DataContext = Configuration;
        }

        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
            Configuration.SaveDeviceData();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            // Resets the log to an empty string rather than null, so the save handler still
            // accepts it.
            Configuration.Log = string.Empty;
        }

        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Each left-button release over the log box toggles auto-scrolling on or off.
            AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            if (Configuration != null && Configuration.Log != null)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    CheckFileExists = false,
                    CheckPathExists = false,
                    Filter = "Textový soubor (.txt)|*.txt",
                    Title = "Uložit výpis komunikace",
                    AddExtension = true
                };
                saveFileDialog.ShowDialog();
                // Continues only when a file name was chosen; the result of ShowDialog is not
                // checked.
                if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    try
                    {
                        FileStream g = (FileStream)saveFileDialog.OpenFile();
                        // Writes the log text with Windows code page 1250; disposing the writer
                        // also flushes it.
                        using (StreamWriter buff = new StreamWriter(g, System.Text.Encoding.GetEncoding(1250)))
                        {
                            buff.Write(Configuration.Log);
                        }
                        g.Close();
                    }
                    catch (Exception ex)
                    {
                        // Appends the exception message only when it is non-empty, and parents the
                        // box to this control's window.
                        MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (string.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, Window.GetWindow(this), false);
                    }
                }
            }
        }
    }
}
