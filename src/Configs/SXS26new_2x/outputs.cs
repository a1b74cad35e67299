/*
 * Change-notifying model of one output for WPF binding, holding a number, a name and an integer
 * state. Name and State raise PropertyChanged only when the new value differs, while Number raises
 * nothing. Notifications are routed to the subscriber's dispatcher thread when required.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class Outputs : INotifyPropertyChanged
    {
        /// <summary>
        /// Private, so bindings cannot see it; it is set to a new GUID per instance.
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

        /// <summary>
        /// No listener can be attached before this finishes, so these setter calls notify nobody.
        /// </summary>
        public Outputs(byte number, string name, int state)
        {
            Id = Guid.NewGuid();
            Number = number;
            Name = name;
            State = state;

        }

        /// <summary>
        /// Each subscriber is handled on its own. If its target is a DispatcherObject owned by
        /// another thread, the call goes through Dispatcher.Invoke at DataBind priority and the
        /// setter waits for it. Every other handler runs directly on the calling thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler eventHandler in PropertyChanged.GetInvocationList())
                {
                    var obj = eventHandler.Target as DispatcherObject;

                    if (obj != null && !obj.CheckAccess())
                    {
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
