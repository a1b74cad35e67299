/*
 * Service tab that shows, clears and saves the communication log kept in the shared configuration.
 * The constructor binds Main and logBox to the configuration and the scroll viewer to the control
 * itself, for AutoScroll. Clicking the log toggles auto-scrolling. Saving writes the log text
 * through a save dialog in Windows code page 1250 and reports failures in a message box.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    /// <summary>
    /// Interaction logic for ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_LANConfiguration), typeof(ServiceUC),
            new UIPropertyMetadata(null, new PropertyChangedCallback(onConfigurationChanged)));

        public STX23A_LANConfiguration Configuration
        {
            get { return (STX23A_LANConfiguration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        /// <summary>
        /// The check on Main is needed because the constructor sets Configuration before
        /// InitializeComponent creates Main, which fires this callback while Main is still null;
        /// the constructor then sets the DataContext itself.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ServiceUC ctl = d as ServiceUC;
            if (ctl == null) return;
            if (ctl.Main == null) return;
            ctl.Main.DataContext = e.NewValue;
        }

        /// <summary>
        /// Bound through scrollViewer's DataContext; starts false and is flipped by mouse clicks on
        /// the log.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.Register("AutoScroll", typeof(bool), typeof(ServiceUC), new UIPropertyMetadata(false));
        public bool AutoScroll
        {
            get
            {
                return ((bool)base.GetValue(AutoScrollProperty));
            }

            set
            {
                base.SetValue(AutoScrollProperty, value);
            }
        }




        public ServiceUC()
        {
            Configuration = STX23A_LANConfiguration.Instance;
            InitializeComponent();
            // The scroll viewer binds to this control for AutoScroll, while the log box binds to
            // the configuration that holds the Log text.
            Main.DataContext = Configuration;
            scrollViewer.DataContext = this;
            logBox.DataContext = Configuration;
        }

        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            // Clears to an empty string rather than null, so a later save still passes the null
            // check and writes an empty file.
            Configuration.Log = string.Empty;
        }

        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Every left-button release over the log flips the flag, so a second click turns
            // scrolling back on.
            AutoScroll = !AutoScroll;
        }

        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            if (Configuration != null)
            {
                if (Configuration.Log != null)
                {
                    Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.CheckFileExists = false;
                    dlg.CheckPathExists = false;
                    dlg.Filter = "Textový soubor (.txt)|*.txt";
                    dlg.Title = "Uložit výpis komunikace";
                    dlg.AddExtension = true;
                    // The dialog result is not read; a cancelled fresh dialog leaves FileName
                    // empty, which the next check uses to skip writing.
                    Nullable<bool> result = dlg.ShowDialog();
                    if (!String.IsNullOrEmpty(dlg.FileName))
                    {

                        try
                        {
                            System.IO.FileStream fileStream = (System.IO.FileStream)dlg.OpenFile();
                            // Writes with Windows code page 1250 rather than UTF-8, so characters
                            // outside that code page cannot be stored as they are.
                            using (StreamWriter writer = new StreamWriter(fileStream, Encoding.GetEncoding(1250)))
                            {
                                writer.Write(Configuration.Log);
                            }

                            fileStream.Close();
                        }
                        catch (System.Exception ex)
                        {
                            // Appends the exception text only when it is non-empty, and shows the
                            // box modally over the window that contains this control.
                            MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (String.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message), "Chyba", WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error,
                                WPFMessageBoxResult.Ok, Window.GetWindow(this), false);
                        }
                    }
                }
            }
        }

        private void logBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

    }
}
