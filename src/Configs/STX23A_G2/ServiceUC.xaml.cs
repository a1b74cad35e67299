/*
 * Code-behind for the service tab, which shows the communication log held by the shared
 * configuration. The user can clear the log, save it to a text file, or toggle automatic scrolling
 * by clicking it. Main and logBox bind to the configuration while the scroll viewer binds to the
 * control itself for AutoScroll. A save writes the whole log in code page 1250 and reports any
 * failure in a message box instead of throwing.
 */
using System;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

namespace Miviro.UniConfig.Configs.STX23A_G2 {
    public partial class ServiceUC : UserControl {
        #region Dependency properties

        public static readonly DependencyProperty ConfigurationProperty = DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration), typeof(ServiceUC), new UIPropertyMetadata(null, onConfigurationChanged));
        
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Main is null when the constructor sets Configuration before InitializeComponent, so
            // the callback returns early there and the constructor assigns the context itself
            // afterwards.
            if (!(d is ServiceUC) || ((ServiceUC)d).Main == null)
                return;

            ((ServiceUC)d).Main.DataContext = e.NewValue;
        }

        public STX23A_G2Configuration Configuration {
            get { return (STX23A_G2Configuration)GetValue(ConfigurationProperty); }
            set { this.SetValue(ConfigurationProperty, value); }
        }

        public static readonly DependencyProperty AutoScrollProperty = DependencyProperty.Register("AutoScroll", typeof(Boolean), typeof(ServiceUC), new UIPropertyMetadata(false));

        public bool AutoScroll {
            get { return (bool)GetValue(AutoScrollProperty); }
            set { this.SetValue(AutoScrollProperty, value); }
        }

        #endregion


        #region Constructor
        public ServiceUC()
        {
            this.Configuration = STX23A_G2Configuration.Instance;
            this.InitializeComponent();
            Main.DataContext = Configuration;
            
            // The scroll viewer binds to this control, which owns AutoScroll, rather than to the
            // configuration.
            scrollViewer.DataContext = this;
            logBox.DataContext = Configuration;
        }
        #endregion

        #region User action handlers

        private void SaveSerNumClick(object sender, RoutedEventArgs e) {
        }

        private void ClearLogClick(object sender, RoutedEventArgs e) {
            // Clearing goes through the configuration, so logBox, bound to it, empties as well.
            Configuration.Log = String.Empty;
        }

        private void logBox_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // Each left-button release flips the flag, so two clicks restore the previous state.
            AutoScroll = !AutoScroll;  
        }

        private void SaveLogClick(object sender, RoutedEventArgs e) {
            // Pokud je config ok
            if (Configuration != null && Configuration.Log != null) {
                // Zept se na jmeno a umisteni souboru
                SaveFileDialog saveFileDialog = new SaveFileDialog();

                // With both checks off the dialog accepts any name; a bad path then fails in
                // OpenFile and is caught below.
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = false;
                saveFileDialog.Filter = "Textový soubor (.txt)|*.txt";
                saveFileDialog.Title = "Uložit výpis komunikace";
                saveFileDialog.AddExtension = true;
                saveFileDialog.ShowDialog();

                // The ShowDialog result is not read; a cancelled dialog leaves FileName empty,
                // which skips the write.
                if (String.IsNullOrEmpty(saveFileDialog.FileName) == false) {
                    // Pokus se otevrit a vytvorit soubor
                    try {
                        FileStream saveStream = (FileStream)saveFileDialog.OpenFile();

                        // Code page 1250 is the Windows Central European encoding, so Central
                        // European characters in the log are kept.
                        using (StreamWriter sw = new StreamWriter(saveStream, System.Text.Encoding.GetEncoding(1250))) {
                            sw.Write(Configuration.Log);
                        }

                        saveStream.Close();
                    } catch (Exception exc) {
                        // oznami uzivateli chybu
                        MessageBoxWpf.Show("Nastala chyba při ukládání výpisu komunikace do souboru" + (String.IsNullOrEmpty(exc.Message) ? "" : " - " + exc.Message),
                            "Chyba",
                            WPFMessageBoxButtons.OK,
                            WPFMessageBoxImage.Error,
                            WPFMessageBoxResult.Ok,
                            Window.GetWindow(this),
                            false);
                    }
                }
            }
        }
        #endregion

        private void logBox_TextChanged(object sender, TextChangedEventArgs e) {
            
        }
    }
}
