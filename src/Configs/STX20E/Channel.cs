/*
 * Holds one STX20E channel's settings as a bindable object. Each property except Id and Number
 * stores its value and raises PropertyChanged only when the new value differs from the stored one.
 * OnPropertyChanged walks every subscribed handler. When a handler's target is a WPF
 * DispatcherObject owned by another thread, it runs that handler synchronously on the object's
 * dispatcher; otherwise it calls the handler directly. The constructor fills the fields through
 * the same setters.
 */
using System.ComponentModel;
using System.Windows.Threading;
using System;

namespace Miviro.UniConfig.Configs.STX20E
{
    public class Channel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a fresh random value in the constructor; reassigning it later raises no
        /// notification.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Plain property with no change notification, so bindings to Number do not refresh if it
        /// is reassigned.
        /// </summary>
        public byte Number { get; set; }

        private bool isActive;
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                // Equality guard: assigning the value already stored raises no event, so repeated
                // writes of the same value cost no binding updates.
                if (isActive != value)
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }
        private int freq;

        public int Freq
        {
            get
            {
                return freq;
            }
            set
            {
                if (freq != value)
                {
                    freq = value;
                    OnPropertyChanged("Freq");
                }
            }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned. Nothing here keeps
        /// it in step with Freq.
        /// </summary>
        private string freqStr;

        public string FreqStr
        {
            get
            {
                return freqStr;
            }
            set
            {
                if (freqStr!=value)
                {
                    freqStr = value;
                    OnPropertyChanged("FreqStr");
                }
            }
        }


        private byte netNum;

        public byte NetNum
        {
            get
            {
                return netNum;
            }
            set
            {
                if (netNum != value)
                {
                    netNum = value;
                    OnPropertyChanged("NetNum");
                }
            }
        }

        private byte objNum;

        public byte ObjNum
        {
            get
            {
                return objNum;
            }
            set
            {
                if (objNum != value)
                {
                    objNum = value;
                    OnPropertyChanged("ObjNum");
                }
            }
        }

        private bool alarmOnly;
        public bool AlarmOnly
        {
            get
            {
                return alarmOnly;
            }
            set
            {
                if (alarmOnly != value)
                {
                    alarmOnly = value;
                    OnPropertyChanged("AlarmOnly");
                }
            }
        }


        /// <summary>
        /// The byte freq widens into the int Freq property. No handler can be attached yet, so
        /// these setter calls raise nothing. For example, isActive = false leaves IsActive false
        /// and fires nothing, because the guard sees no change.
        /// </summary>
        public Channel(byte number, byte freq, bool isActive, byte netNum, byte objNum, bool alarmOnly)
        {
            Id = Guid.NewGuid();

            this.Number = number;
            this.Freq = freq;
            this.IsActive = isActive;
            this.NetNum = netNum;
            this.ObjNum = objNum;
            this.AlarmOnly = alarmOnly;
        }
        /// <summary>
        /// Vyvolá událost PropertyChanged pro každý listener v listu
        /// </summary>
        /// <param name="propName"></param>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {   // musíme vyvolat událost v každém threadu, kde je zaregistrovaný delegát
                // GetInvocationList lets each handler be dispatched on its own, since different
                // subscribers may belong to different UI threads.
                foreach (PropertyChangedEventHandler propChangedDelegate in PropertyChanged.GetInvocationList())
                {
                    DispatcherObject dispObj = propChangedDelegate.Target as DispatcherObject;

                    // A handler whose target is not a DispatcherObject runs directly on the
                    // calling thread. This includes a static method, whose Target is null.
                    if (dispObj != null && !dispObj.CheckAccess())
                    {
                        // Dispatcher.Invoke blocks the setter's caller until this handler has run
                        // on the owning thread. Each handler gets its own event args object.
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
