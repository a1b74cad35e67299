/*
 * Pairs a user control for the inputs-and-outputs tab with Inputs, a bindable model for one input.
 * The control follows the same pattern as the other tabs: its Configuration dependency property is
 * pushed into Main's DataContext whenever it changes. Inputs raises PropertyChanged for State and
 * IsChecked only on real changes, routing each handler to its own dispatcher thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Miviro.UniConfig.Configs.STX23A_G2
{
    /// <summary>
    /// Interaction logic for InputsAndOutputsUC.xaml
    /// </summary>
    public partial class InputsAndOutputsUC : UserControl
    {
        #region Propeties

        public static readonly DependencyProperty ConfigurationProperty =
            DependencyProperty.Register("Configuration", typeof(STX23A_G2Configuration), typeof(InputsAndOutputsUC), new UIPropertyMetadata(null, onConfigurationChanged));

        public STX23A_G2Configuration Configuration
        {
            get { return (STX23A_G2Configuration)GetValue(ConfigurationProperty); }
            set { SetValue(ConfigurationProperty, value); }
        }

        /// <summary>
        /// Also fires when Configuration is set back to null, which clears the DataContext.
        /// </summary>
        private static void onConfigurationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as InputsAndOutputsUC;
            if (uc == null)
                return;
            uc.Main.DataContext = e.NewValue;
        }

        #endregion

        #region Constructors

        public InputsAndOutputsUC()
        {
            InitializeComponent();
            Main.DataContext = Configuration;
        }

        #endregion
    }

    public class Inputs : INotifyPropertyChanged
    {
        #region Properties

        private Guid Id { get; set; }

        public byte Number { get; set; }

        private int state;
        public int State
        {
            get { return state; }
            set
            {
                // Equal values return early, so assigning the same State again raises no event.
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// State and IsChecked are set through their setters before any handler can subscribe, so
        /// construction raises no events. An initial State of 0 or IsChecked of false matches the
        /// field defaults and skips the setter body anyway.
        /// </summary>
        public Inputs(byte number, int state, bool isChecked)
        {
            Id = Guid.NewGuid();
            Number = number;
            State = state;
            IsChecked = isChecked;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each handler is invoked individually. One whose target is a DispatcherObject on another
        /// thread runs synchronously through Dispatcher.Invoke at DataBind priority; any other runs
        /// on the caller's thread with a new event-args object.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler item in PropertyChanged.GetInvocationList())
                {
                    var d = item.Target as System.Windows.Threading.DispatcherObject;
                    if (d != null && !d.CheckAccess())
                    {
                        d.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, item, this, new PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        item(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }

        #endregion
    }
}
