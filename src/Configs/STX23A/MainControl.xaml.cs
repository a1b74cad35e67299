/*
 * Root view for the STX23A device. It takes the shared STX23AConfiguration.Instance, sets the
 * view's language to the current culture, and makes itself the DataContext of MainGrid. That way
 * the XAML binds to its own dependency properties for progress text, progress bar value and icon
 * blocking. Unlike the tab controls, its configuration property has no change callback.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX23A
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl
    {
        public static readonly DependencyProperty STX23AConfigurationProperty
            = DependencyProperty.Register("STX23AConfiguration", typeof(STX23AConfiguration),
            typeof(MainControl),
            new UIPropertyMetadata(null));
        public STX23AConfiguration STX23AConfiguration
        {
            get
            {
                return (STX23AConfiguration)GetValue(STX23AConfigurationProperty);
            }
            set
            {
                SetValue(STX23AConfigurationProperty, value);
            }
        }

        /// <summary>
        /// Each of the three properties below starts at its registered default: an empty string,
        /// false and 0.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty
            = DependencyProperty.Register("ProgressText", typeof(string),
            typeof(MainControl),
            new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty BlockIconsProperty
            = DependencyProperty.Register("BlockIcons", typeof(bool),
            typeof(MainControl),
            new UIPropertyMetadata(false));

        public static readonly DependencyProperty ProgressBarValueProperty
            = DependencyProperty.Register("ProgressBarValue", typeof(int),
            typeof(MainControl),
            new UIPropertyMetadata(0));

        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }
        public bool BlockIcons
        {
            get { return (bool)GetValue(BlockIconsProperty); }
            set { SetValue(BlockIconsProperty, value); }
        }

        public int ProgressBarValue
        {
            get { return (int)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }

        public Guid messageIdentification { get; private set; }
        public int RequestMessageType { get; private set; }

        public int SendNumberPage { get; set; }
        public double ProgressBarValuePart { get; set; }
        public double ProgressBarActualeValue { get; set; }

        public MainControl()
        {
            // Inside this class the name STX23AConfiguration resolves to the type for the static
            // Instance, and the property setter then stores it. Doing this before
            // InitializeComponent lets the bindings see the instance as soon as they are created.
            STX23AConfiguration = STX23AConfiguration.Instance;
            InitializeComponent();
            // WPF formats bound values as en-US unless Language is set, so this line makes numbers
            // and dates in bindings follow the user's culture.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.Name);
            MainGrid.DataContext = this;
        }
    }
}
