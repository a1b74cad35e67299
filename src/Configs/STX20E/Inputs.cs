/*
 * Represents one STX20E input, with an integer state and two flags, for WPF binding. State,
 * IsChecked and IsBalanced raise PropertyChanged only when the new value differs.
 * OnPropertyChanged sends a handler through its target's dispatcher when that target is a WPF
 * object owned by another thread, and otherwise calls it inline.
 */
using System.ComponentModel;
using System.Windows.Threading;
using System;

namespace Miviro.UniConfig.Configs.STX20E
{
    public class Inputs : INotifyPropertyChanged
    {
        private Guid Id { get; set; }
        /// <summary>
        /// Plain property: changing Number raises no notification.
        /// </summary>
        public byte Number { get; set; }

        /// <summary>
        /// Stored as an int, and nothing in this class limits it to a range.
        /// </summary>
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

        private bool isChecked;
        public bool IsChecked
        {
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

        private bool isBalanced;

        public bool IsBalanced
        {
            get
            {
                return isBalanced;
            }
            set
            {
                if (isBalanced != value)
                {
                    isBalanced = value;
                    OnPropertyChanged("IsBalanced");
                }
            }
        }

        /// <summary>
        /// Values are applied through the setters, and with no subscribers yet no event fires. The
        /// parameter order (state, isBalanced, isChecked) differs from the order the properties are
        /// declared in.
        /// </summary>
        public Inputs(byte number, int state, bool isBalanced, bool isChecked)
        {
            Id = Guid.NewGuid();

            this.Number = number;
            this.State = state;
            this.IsBalanced = isBalanced;
            this.IsChecked = isChecked;
        }
        /// <summary>
        /// Vyvolá událost PropertyChanged pro každý listener v listu
        /// </summary>
        /// <param name="propName"></param>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {   // musíme vyvolat událost v každém threadu, kde je zaregistrovaný delegát
                // Handlers are dispatched one at a time, so one subscriber on another thread does
                // not force the rest through a dispatcher.
                foreach (PropertyChangedEventHandler propChangedDelegate in PropertyChanged.GetInvocationList())
                {
                    DispatcherObject dispObj = propChangedDelegate.Target as DispatcherObject;

                    if (dispObj != null && !dispObj.CheckAccess())
                    {
                        // Synchronous: the setter that triggered the change does not return until
                        // this handler has finished on the owning UI thread.
                        dispObj.Dispatcher.Invoke(DispatcherPriority.DataBind, propChangedDelegate, this, new PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        propChangedDelegate(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }

        }

        /// <summary>
        /// Událost uplatnění změny v properties
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
