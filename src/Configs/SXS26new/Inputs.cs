/*
 * Models one input line for the SXS26new views: a number, a name, an integer state and program
 * output, and checked, continual and enabled flags. Every property except Id and Number raises
 * PropertyChanged only on a real change. Notifications go through OnPropertyChanged, which
 * forwards each handler to its dispatcher thread when the handler is a DispatcherObject owned by
 * another thread.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Threading;
#endregion

namespace Miviro.UniConfig.Configs.SXS26new
{
    //==================================================================================================================
    public class Inputs : INotifyPropertyChanged
    {
        #region Properties
        Guid Id { get; set; }
        public byte Number { get; set; }

        private string name;
        public string Name
        {
            get 
            { return name; }

            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private int state;
        public int State
        {
            get 
            { return state; }

            set
            {
                // No range is enforced on State, so any int is stored and announced.
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        private int programOutput;
        public int ProgramOutput
        {
            get 
            { return programOutput; }

            set
            {
                if (programOutput != value)
                {
                    programOutput = value;
                    OnPropertyChanged("ProgramOutput");
                }
            }

        }

        private bool isChecked;
        public bool IsChecked
        {
            get 
            { return isChecked; }

            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        private bool isContinual;
        public bool IsContinual
        {
            get 
            { return isContinual; }

            set
            {
                if (isContinual != value)
                {
                    isContinual = value;
                    OnPropertyChanged("IsContinual");
                }
            }
        }

        private bool isEnabled;
        public bool IsEnabled
        {
            get 
            { return isEnabled; }

            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }

        }
        #endregion

        /// <summary>
        /// The isContinuous parameter sets IsContinual and enabled sets IsEnabled. IsChecked is not
        /// a parameter and starts false.
        /// </summary>
        public Inputs(byte number, string name, int state, int programOutput, bool isContinuous, bool enabled)
        {
            Id = System.Guid.NewGuid();

            Number = number; 
            // Values go through the setters, but with no handler attached yet the events reach
            // nobody.
            Name = name;
            State = state;
            ProgramOutput = programOutput;
            IsContinual = isContinuous;
            IsEnabled = enabled;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                // The invocation list is walked so that each handler can be routed to its own
                // thread.
                foreach (PropertyChangedEventHandler item in PropertyChanged.GetInvocationList())
                {
                    var target = item.Target as DispatcherObject;
                    // Dispatcher.Invoke is synchronous, so a setter called off the UI thread waits
                    // until the owning element has processed the change at DataBind priority.
                    if (target != null && !target.CheckAccess())
                        target.Dispatcher.Invoke(DispatcherPriority.DataBind, item, this, new PropertyChangedEventArgs(propName));
                    else
                        item(this, new PropertyChangedEventArgs(propName));
                }
            }
        }
        #endregion
    }   
}
