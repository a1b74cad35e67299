/*
 * Drives the service tab of the SXS26 configuration: saving the serial number, showing the
 * communication log, clearing it, and exporting it to a text file. Serial-number and log actions
 * go to the shared SXS26Configuration singleton. The scroll viewer binds to the control itself so
 * it can read the AutoScroll flag. The panel and log box bind to the configuration, so the log
 * text stays live as the configuration updates it.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.SXS26
{
    /// <summary>
    /// Interaction logic for ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26Configuration), typeof(ServiceUC), new UIPropertyMetadata(null));
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.Register("AutoScroll", typeof(bool), typeof(ServiceUC), new UIPropertyMetadata(false));

        public SXS26Configuration Configuration
        {
            get { return (SXS26Configuration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public bool AutoScroll
        {
            get { return (bool)GetValue(AutoScrollProperty); }
            set { SetValue(AutoScrollProperty, value); }
        }

        public ServiceUC()
        {
            Configuration = SXS26Configuration.Instance;
            InitializeComponent();
            Main.DataContext = Configuration;
            // Only the scroll viewer binds to this control, because AutoScroll lives here and not
            // on the configuration.
            scrollViewer.DataContext = this;
            logBox.DataContext = Configuration;
        }

        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
            Configuration.SetSerNum();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            // Clearing is done by assigning an empty string, which the bound log box then
            // displays.
            Configuration.Log = string.Empty;
        }

        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Every left-button release on the log flips auto-scroll, so one click turns it off
            // and the next turns it back on.
            AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            // A null log skips the dialog entirely, while an empty log still lets the user write
            // an empty file.
            if (Configuration != null && Configuration.Log != null)
            {
                var dialog = new SaveFileDialog()
                {
                    CheckFileExists = false,
                    CheckPathExists = false,
                    Filter = "Textový soubor (.txt)|*.txt",
                    Title = "Uložit výpis komunikace",
                    AddExtension = true
                };
                // The dialog result is not checked; a cancelled dialog leaves FileName empty, and
                // the following test then skips writing.
                dialog.ShowDialog();
                if (!String.IsNullOrEmpty(dialog.FileName))
                {
                    try
                    {
                        // OpenFile opens the chosen path for writing; because CheckFileExists is
                        // false, a path that does not exist yet is accepted.
                        using (Stream stream = dialog.OpenFile())
                        {
                            // The log is written as Windows code page 1250 text rather than the
                            // StreamWriter default of UTF-8.
                            using (StreamWriter sw = new StreamWriter(stream, Encoding.GetEncoding(1250))) // 1250 windows encoding ISO
                            {
                                sw.Write(Configuration.Log);
                            }
                            stream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or writing is reported in an error box owned
                        // by this control's window. The exception message is appended only when it
                        // is non-empty.
                        MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (string.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, Window.GetWindow(this), false);
                    }
                }
            }
        }
    }
}
