/*
 * Holds one input's number, its integer State and a check flag as a bindable object. State and
 * IsChecked raise PropertyChanged only on real changes. Each handler is routed to its dispatcher
 * thread when needed, as in Channel.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    public class Inputs : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Id is private and only written in the constructor, so no code outside this class can
        /// read it.
        /// </summary>
        private Guid Id { get; set; }
        /// <summary>
        /// Number raises no change notification when reassigned.
        /// </summary>
        public byte Number { get; set; }

        private int state;
        public int State
        {
            get { return state; }
            set
            {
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

        #endregion

        public Inputs(byte number, int state, bool isChecked)
        {
            this.Id = Guid.NewGuid();
            this.Number = number;
            this.State = state;
            this.IsChecked = isChecked;
        }

        private void OnPropertyChanged(string propName)
        {
            // Each handler is called separately. A handler whose target is a DispatcherObject
            // owned by another thread is invoked synchronously on that thread at DataBind
            // priority. Every other handler runs directly on the caller's thread.
            if (this.PropertyChanged != null)
                foreach (PropertyChangedEventHandler d in this.PropertyChanged.GetInvocationList())
                {
                    var dispObj = d.Target as DispatcherObject;
                    if (dispObj != null && !dispObj.CheckAccess())
                        dispObj.Dispatcher.Invoke(DispatcherPriority.DataBind, d, this, new PropertyChangedEventArgs(propName));
                    else
                        d(this, new PropertyChangedEventArgs(propName));
                }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
