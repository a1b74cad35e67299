/*
 * Code-behind for the service tab. It binds the main area and the log box to the shared
 * SXS26new_iConfiguration instance, and the scroll viewer to itself for the AutoScroll flag.
 * Buttons store the serial number through the configuration, clear the log text or save it to a
 * file. A left click on the log toggles automatic scrolling.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for ServiceUC.xaml
    /// </summary>
    public partial class ServiceUC : UserControl
    {
        #region Dependency Properties

        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register(
                "Configuration",
                typeof(SXS26new_iConfiguration),
                typeof(ServiceUC),
               new UIPropertyMetadata(null));


        /// <summary>
        /// По умолчанию автопрокрутка выключена
        /// (иначе не копируется выделенный фрагмент в буфер обмена)
        /// </summary>        
        public static readonly DependencyProperty AutoScrollProperty =
           DependencyProperty.Register(
               "AutoScroll",
               typeof (bool),
               typeof (ServiceUC),
               new UIPropertyMetadata(false));

        #endregion

        #region Properties

        public SXS26new_iConfiguration Configuration
        {
            get
            {
                return (SXS26new_iConfiguration)this.GetValue(ConfigurationProperty);
            }

            set
            {
                this.SetValue(ConfigurationProperty, value);
            }
        }

        public bool AutoScroll
        {
            get
            {
                return (bool) GetValue(AutoScrollProperty);
            }
            set
            {
                SetValue(AutoScrollProperty, value);
            }
        }


        #endregion

        #region Constructors and destructors

        public ServiceUC()
        {
            this.Configuration = SXS26new_iConfiguration.Instance;
            this.InitializeComponent();
            // Main and logBox read from the configuration, while scrollViewer gets the control
            // itself so it can bind to AutoScroll.
            this.Main.DataContext = this.Configuration;

            //scroll viewer
            scrollViewer.DataContext = this;
            
            //log
            logBox.DataContext = this.Configuration;            
        }
        #endregion
        
        #region Handlers

        private void SaveSerNumClick(object sender, RoutedEventArgs e)
        {
            this.Configuration.SetSerNum();
        }

        private void ClearLogClick(object sender, RoutedEventArgs e)
        {
            // Clearing is done on the configuration's Log rather than on logBox, so the box
            // empties only through its binding.
            this.Configuration.Log = string.Empty;
        }

        /// <summary>
        /// По щелчку ЛКМ выключается/включается автоскроллинг
        /// </summary>        
        private void logBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Every left-button release flips the flag, so two clicks bring it back to its earlier
            // state.
            AutoScroll = !AutoScroll;
        }


        /// <summary>
        /// Сохраняем контент лога в файл
        /// </summary>
        private void SaveLogClick(object sender, RoutedEventArgs e)
        {
            // With no configuration or a null log, nothing is saved and no dialog opens.
            if (Configuration == null || Configuration.Log == null) return;

            var sfd = new Microsoft.Win32.SaveFileDialog
                          {
                              CheckFileExists = false,
                              CheckPathExists = false,
                              Filter = "Textový soubor (.txt)|*.txt",
                              Title = "Uložit výpis komunikace",
                              AddExtension = true
                          };

            // The dialog result is not checked. An empty FileName after the dialog, as when it is
            // cancelled, is what ends the save.
            sfd.ShowDialog();

            if (string.IsNullOrEmpty(sfd.FileName)) return;

            try
            {
                // OpenFile creates or overwrites the chosen file, and disposing the writer below
                // also closes this stream.
                var stream = (FileStream)sfd.OpenFile();

                // Text is encoded with Windows code page 1250 rather than UTF-8.
                using (var st = new StreamWriter(stream, Encoding.GetEncoding(1250)))
                {
                    st.Write(Configuration.Log);
                }

                stream.Close();
            }
            catch (Exception ex)
            {
                // Any failure from opening or writing is shown in an error box owned by this
                // control's window. The exception message is appended after a dash when it has
                // one.
                MessageBoxWpf.Show(
                    "Nastala chyba při ukládání výpisu komunikace do souboru" + (string.IsNullOrEmpty(ex.Message) ? "" : " - " + ex.Message)
                    , "Chyba"
                    , WPFMessageBoxButtons.OK
                    , WPFMessageBoxImage.Error
                    , WPFMessageBoxResult.Ok, Window.GetWindow(this), false);
            }
        }
        #endregion
    }
}
