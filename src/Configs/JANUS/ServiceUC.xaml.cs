/*
 * Code-behind for the service tab, which shows the communication log from the JANUSConfiguration
 * singleton. It lets the user save the serial number, clear the log or save it to a text file, and
 * it toggles automatic scrolling of the log. The scroll viewer binds to this control for
 * AutoScroll, while everything else binds to the configuration.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Miviro.UniConfig.Configs.JANUS {
    /// <summary>
    /// Interaction logic for ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl {

        public JANUSConfiguration Configuration {
            get { return (JANUSConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(JANUSConfiguration), typeof(ServiceUC), new UIPropertyMetadata(null));

        public bool AutoScroll {
            get { return (bool)GetValue(AutoScrollProperty); }
            set { SetValue(AutoScrollProperty, value); }
        }
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.Register("AutoScroll", typeof(bool), typeof(ServiceUC), new UIPropertyMetadata(false));

        public ServiceUC() {
            
            Configuration = Configs.JANUS.JANUSConfiguration.Instance;
            InitializeComponent();

            Main.DataContext = Configuration;
            scrollViewer.DataContext = this;
            logBox.DataContext = Configuration;
        }

        private void SaveSerNumClick(object sender, RoutedEventArgs e) {
            Configuration.SetSerNum();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e) {
            Configuration.Log = string.Empty;
        }

        /// <summary>
        /// Each left-button release on the log flips AutoScroll, so one click stops it and the next
        /// restarts it.
        /// </summary>
        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e) {
            if (Configuration != null) {
                if (Configuration.Log != null) {

                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.CheckFileExists = false;
                    dlg.CheckPathExists = false;
                    dlg.Filter = "Textový soubor (.txt)|*.txt";
                    dlg.Title = "Uložit výpis komunikace";
                    dlg.AddExtension = true;
                    // The dialog's return value is ignored. Saving proceeds only when a file name
                    // is set, so a cancel with no name chosen writes nothing.
                    dlg.ShowDialog();

                    if (!string.IsNullOrEmpty(dlg.FileName)) {
                        try {
                            // OpenFile opens the chosen file for writing and replaces any existing
                            // content. The writer encodes the whole log in Windows code page 1250.
                            System.IO.FileStream fs = (System.IO.FileStream)dlg.OpenFile();
                            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.GetEncoding(1250))) {
                                sw.Write(Configuration.Log);
                            }
                            fs.Close();
                        } catch (System.Exception ex) {
                            MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" +
                                (string.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message), "Chyba",
                                WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok,
                                Window.GetWindow(this), false);
                        }
                    }
                }
            }
        }
    }
}
