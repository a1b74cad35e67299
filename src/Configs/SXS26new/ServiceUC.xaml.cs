/*
 * Code-behind for the service tab. It binds Main and the log box to the shared
 * SXS26newConfiguration instance, and binds the scroll viewer to the control itself for
 * AutoScroll. Its buttons store the serial number through the configuration, clear its Log, or
 * save Log to a text file the user picks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.SXS26new
{
    /// <summary>
    /// Логика взаимодействия для ServiceUC.xaml
    /// Interaction logic for ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        /// <summary>
        /// Конфигурация
        /// Configuration
        /// </summary>
        public SXS26newConfiguration Configuration
        {
            get { return (SXS26newConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public static readonly DependencyProperty ConfigurationProperty =
             DependencyProperty.Register("Configuration", typeof(SXS26newConfiguration), typeof(ServiceUC),
             new UIPropertyMetadata(null));

        public bool AutoScroll
        {
            get { return (bool)GetValue(AutoScrollProperty); }
            set { SetValue(AutoScrollProperty, value); }
        }

        public static readonly DependencyProperty AutoScrollProperty =
            DependencyProperty.Register("AutoScroll", typeof(bool), typeof(ServiceUC),
            new UIPropertyMetadata(false));

        public ServiceUC()
        {
            Configuration = SXS26newConfiguration.Instance;

            InitializeComponent();

            this.Main.DataContext = Configuration;
            // The scroll viewer binds to this control, not to the configuration, because
            // AutoScroll is declared here.
            this.scrollViewer.DataContext = this;
            this.logBox.DataContext = Configuration;
        }

        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
            Configuration.SetSerNum();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            Configuration.Log = string.Empty;
        }

        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Each left-button release on the log flips AutoScroll, so one click turns it off and
            // the next turns it on again.
            AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            // Nothing happens without a configuration or with a null Log. An empty Log still
            // produces an empty file.
            if (Configuration != null && Configuration.Log != null)
            {
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog()
                {
                    CheckFileExists = false,
                    CheckPathExists = false,
                    Filter = "Textový soubor (.txt)|*.txt",
                    Title = "Uložit výpis komunikace",
                    AddExtension = true,        
                };
                sfd.ShowDialog();

                // Cancelling the dialog leaves FileName empty, so the file name is tested instead
                // of the ShowDialog result.
                if (!string.IsNullOrEmpty(sfd.FileName))
                {                    
                    try
                    {
                        System.IO.FileStream fs = (System.IO.FileStream)sfd.OpenFile();
                        // The log text is written in the Windows-1250 code page, not UTF-8.
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.GetEncoding(1250)))
                        {
                            sw.Write(this.Configuration.Log);
                        }
                        fs.Close();
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure while opening or writing the file is shown in an error box
                        // owned by this control's window, with the exception message appended when
                        // there is one.
                        MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (string.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message),
                            "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, Window.GetWindow(this), false);
                    }
                }
            }
        }
    }
}
