/*
 * Top-level STX20E view. The constructor takes the shared STX20EConfiguration.Instance, builds the
 * XAML, applies the current culture to WPF formatting and makes the control itself the DataContext
 * of MainGrid. Progress text, progress value and the icon-blocking flag are dependency properties,
 * so bindings inside MainGrid update when they change. The plain properties further down hold
 * message and progress values without any notification.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System;

namespace Miviro.UniConfig.Configs.STX20E
{
    /// <summary>
    /// Interakční logika pro MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        /// <summary>
        /// No change callback is registered, so assigning this only updates bindings that read it.
        /// </summary>
        public static readonly DependencyProperty STX20EConfigurationProperty = DependencyProperty.Register("STX20EConfiguration", typeof(STX20EConfiguration), typeof(MainControl), new UIPropertyMetadata(null));
        public STX20EConfiguration STX20EConfiguration
        {
            get { return (STX20EConfiguration)GetValue(STX20EConfigurationProperty); }
            set { SetValue(STX20EConfigurationProperty, value); }
        }
        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(MainControl), new UIPropertyMetadata(string.Empty));
        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }
        public static readonly DependencyProperty BlockIconsProperty = DependencyProperty.Register("BlockIcons", typeof(bool), typeof(MainControl), new UIPropertyMetadata(false));
        public bool BlockIcons
        {
            get { return (bool)GetValue(BlockIconsProperty); }
            set { SetValue(BlockIconsProperty, value); }
        }
        public static readonly DependencyProperty ProgressBarValueProperty = DependencyProperty.Register("ProgressBarValue", typeof(int), typeof(MainControl), new UIPropertyMetadata(0));
        public int ProgressBarValue
        {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }

        /// <summary>
        /// These auto properties, unlike the dependency properties above, raise no notification to
        /// bindings when they change.
        /// </summary>
        public Guid messageIdentification { get; private set; }
        public int RequestMessageType { get; private set; }
        public int SendNumberPage
        {
            get;
            set;
        }
        // pomocná prom. pro ukládání hodnoty progress baru (z důvodu posouvání o malé hodnoty se zde musí špatně zaokrouhlovat)
        public double ProgressBarValuePart
        {
            get;
            set;
        }
        public double ProgressBarActualeValue
        {
            get;
            set;
        }


        // Konstruktor
        public MainControl()
        {
            // Assigned before InitializeComponent, so the property already holds the shared
            // instance when the XAML elements and their bindings are created.
            STX20EConfiguration = Configs.STX20E.STX20EConfiguration.Instance;
            InitializeComponent();

            // WPF formats bound values as en-US unless Language is set. Taking it from the current
            // culture makes numbers and dates appear in the user's format, for example a decimal
            // comma under a Czech culture.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);

            // MainGrid binds to the control itself, so binding paths inside it name ProgressText,
            // BlockIcons, STX20EConfiguration and the others directly.
            MainGrid.DataContext = this;
        }

    }
}
