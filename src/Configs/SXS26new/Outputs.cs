/*
 * Models one output with a number, a name and an integer state, raising PropertyChanged for Name
 * and State only when they change. As in the input and contact models, OnPropertyChanged runs each
 * handler on that handler's dispatcher thread when it is a DispatcherObject owned by another
 * thread. Otherwise it calls the handler directly.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Threading;
#endregion

namespace Miviro.UniConfig.Configs.SXS26new
{
    //==================================================================================================================
    public class Outputs : INotifyPropertyChanged
    {
        #region Properties
        Guid Id { get; set; }
        /// <summary>
        /// Number raises no notification, so bound views see only the value present when they read
        /// it.
        /// </summary>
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
                // Equal values are ignored, so setting the same state again raises no event.
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }
        #endregion

        public Outputs(byte number, string name, int state)
        {
            Id = System.Guid.NewGuid();

            Number = number; 
            Name = name;
            State = state;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler item in PropertyChanged.GetInvocationList())
                {
                    var target = item.Target as DispatcherObject;
                    // Invoke blocks the setter until the handler has run on its dispatcher thread.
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
