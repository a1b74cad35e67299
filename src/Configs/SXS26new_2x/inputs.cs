/*
 * Change-notifying model of one input for WPF binding, with a number, a name, an integer state, an
 * integer program output and three flags. Each settable property except Number compares the new
 * value before storing it and raises PropertyChanged only on a real change. OnPropertyChanged
 * delivers each handler on its target's dispatcher thread when the caller is on another thread.
 * Values can therefore be updated from background work while bound controls stay current.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class Inputs : INotifyPropertyChanged
    {
        /// <summary>
        /// Private, so it is not visible to bindings; each instance gets a new GUID in the
        /// constructor.
        /// </summary>
        private Guid Id { get; set; }

        public byte Number { get; set; }
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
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
            {
                return state;
            }
            set
            {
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
            {
                return programOutput;
            }
            set
            {
                if (programOutput != value)
                {
                    programOutput = value;
                    OnPropertyChanged("ProgramOutput");
                }
            }
        }

        /// <summary>
        /// Not set by the constructor, so it starts false, and its first change to true raises
        /// IsChecked.
        /// </summary>
        private bool isChecked;
        public bool IsChecked {
            get
            {
                return isChecked;
            }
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
        public bool IsContinual {
            get
            {
                return isContinual;
            }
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
            {
                return isEnabled;
            }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// The isContinuous argument is stored in IsContinual. Handlers cannot be attached before
        /// the constructor ends, so these assignments reach no listeners.
        /// </summary>
        public Inputs(byte number, string name, int state, int programOutput, bool isContinuous, bool enabled)
        {
            Id = Guid.NewGuid();
            Number = number;
            Name = name;
            State = state;
            ProgramOutput = programOutput;
            IsContinual = isContinuous;
            IsEnabled = enabled;
        }

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler eventHandler in PropertyChanged.GetInvocationList())
                {
                    var obj = eventHandler.Target as DispatcherObject;

                    // Targets that are not DispatcherObjects, or whose dispatcher belongs to the
                    // current thread, are called directly.
                    if (obj != null && !obj.CheckAccess())
                    {
                        // Blocking call: the setter returns only after the target's dispatcher
                        // thread runs the handler at DataBind priority.
                        obj.Dispatcher.Invoke(
                            DispatcherPriority.DataBind, eventHandler, this, new PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        eventHandler(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }
       
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
