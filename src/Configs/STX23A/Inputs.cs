/*
 * Holds one input's state and checked flag as a bindable object. Its setters raise PropertyChanged
 * only on a real change. OnPropertyChanged moves a handler's call onto its owner's dispatcher
 * thread when the handler's target is a DispatcherObject owned by another thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.STX23A
{
    public class Inputs : INotifyPropertyChanged
    {
        /// <summary>
        /// This property is private, so neither bindings nor other classes can reach it; the
        /// constructor gives each instance a new Guid.
        /// </summary>
        private Guid Id { get; set; }

        public byte Number { get; set; }

        private int state;
        public int State
        {
            get { return state; }
            set
            {
                if(state != value)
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

        public Inputs(byte number, int state, bool isChecked)
        {
            Id = Guid.NewGuid();
            Number = number;
            State = state;
            IsChecked = isChecked;            
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler d in PropertyChanged.GetInvocationList())
                {
                    DispatcherObject dispObj = d.Target as DispatcherObject;
                    if (dispObj != null && !dispObj.CheckAccess())
                    {
                        // Invoke blocks until the handler has run on the owning thread, and only
                        // then does the loop move on to the next handler.
                        dispObj.Dispatcher.Invoke(DispatcherPriority.DataBind, d, this, new PropertyChangedEventArgs(propName));
                        continue;
                    }

                    d(this, new PropertyChangedEventArgs(propName));
                }
            }
        }
    }
}
