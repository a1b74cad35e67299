/*
 * Code-behind for the service tab. It shows and clears the configuration's communication log,
 * triggers saving of the serial number through the configuration, and toggles auto-scroll when the
 * log is clicked. It can also write the log to a text file chosen by the user, encoded in Windows
 * code page 1250.
 */
namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Interaction logic for ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(SXS26new_2xConfiguration), typeof(ServiceUC), new UIPropertyMetadata(null));

        /// <summary>
        /// Starts off; each left click release on the log box flips it.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.Register("AutoScroll", typeof(bool), typeof(ServiceUC), new UIPropertyMetadata(false));


        public SXS26new_2xConfiguration Configuration
        {
            get { return (SXS26new_2xConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        public bool AutoScroll
        {
            get { return (bool)GetValue(AutoScrollProperty); }
            set { SetValue(AutoScrollProperty, value); }
        }

        public ServiceUC()
        {
            // Shares the configuration singleton with the other tabs, set before
            // InitializeComponent like they do.
            this.Configuration = SXS26new_2xConfiguration.Instance;

            InitializeComponent();

            this.Main.DataContext = Configuration;
            // The scroll viewer binds to the control itself, so it can read AutoScroll, while the
            // rest binds to the configuration and its Log.
            this.scrollViewer.DataContext = this;
            this.logBox.DataContext = Configuration;
        }
        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
            this.Configuration.SetSerNum();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            // Clearing assigns an empty string rather than null, so a later save still writes a
            // file.
            this.Configuration.Log = String.Empty;
        }

        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The toggle fires on every left button release over the log box, so two clicks return
            // to the previous state.
            this.AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            // A null log skips the dialog entirely.
            if (this.Configuration != null && this.Configuration.Log != null)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

                dlg.CheckFileExists = false;
                dlg.CheckPathExists = false;
                dlg.Filter = "Textový soubor (.txt)|*.txt";
                dlg.Title = "Uložit výpis komunikace";
                dlg.AddExtension = true;

                // The dialog's result is ignored; a cancelled dialog leaves FileName empty, and
                // that is what the next check relies on.
                dlg.ShowDialog();

                if (!String.IsNullOrEmpty(dlg.FileName))
                {
                    try
                    {
                        using (FileStream stream = (FileStream)dlg.OpenFile())
                        {
                            // Code page 1250 is used so the log's Central European characters are
                            // written in that single-byte encoding rather than UTF-8.
                            using (StreamWriter writer = new StreamWriter(stream, Encoding.GetEncoding(1250)))
                            {                                
                                writer.Write(this.Configuration.Log);
                            }

                            stream.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or writing is reported in an error box, with
                        // the exception message appended when it has one; nothing is rethrown.
                        MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (String.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error, WPFMessageBoxResult.Ok, Window.GetWindow(this), false);
                    }
                }
            }
        }
    }
}
