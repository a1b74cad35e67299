/*
 * Represents one numbered delay entry with Activate and Deactivate values, an integer TimeType and
 * a Log flag. Each is exposed as a property that notifies listeners only when its value actually
 * changes. Notifications go to each subscriber separately and are marshalled onto the subscriber's
 * dispatcher when it is a DispatcherObject bound to another thread.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Delay : INotifyPropertyChanged
    {
        /// <summary>
        /// Private, so it is generated per instance but cannot be read from outside this class.
        /// </summary>
        private Guid Id { get; set; }
        /// <summary>
        /// Plain auto-property: changing Number raises no PropertyChanged.
        /// </summary>
        public byte Number { get; set; }
        private int activate;
        public int Activate
        {
            get { return activate; }
            set
            {
                // This is an int comparison, so setting the same value again, such as 0 over 0,
                // raises nothing.
                if (activate != value)
                {
                    activate = value;
                    OnPropertyChanged("Activate");
                }
            }
        }
        private int deactivate;
        public int Deactivate
        {
            get { return deactivate; }
            set
            {
                if (deactivate != value)
                {
                    deactivate = value;
                    OnPropertyChanged("Deactivate");
                }
            }
        }
        private int timetype;
        public int TimeType
        {
            get { return timetype; }
            set
            {
                if (timetype != value)
                {
                    timetype = value;
                    OnPropertyChanged("TimeType");
                }
            }
        }
        private bool log;
        public bool Log
        {
            get { return log; }
            set
            {
                if (log != value)
                {
                    log = value;
                    OnPropertyChanged("Log");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Arguments go through the setters in order, and with no subscribers yet, no events
        /// result.
        /// </summary>
        public Delay(byte number, int act, int deac, int timeType, bool log)//constructor
        {
            Id = Guid.NewGuid();
            Number = number;
            Activate = act;
            Deactivate = deac;
            TimeType = timeType;
            Log = log;
        }
        /// <summary>
        /// A static handler has a null Target and therefore always runs directly on the caller's
        /// thread.
        /// </summary>
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
                // CheckAccess returns true on the object's own thread, so same-thread listeners
                // skip the dispatcher round trip.
                if (targetDispacher != null && !targetDispacher.CheckAccess())
                {
                    targetDispacher.Dispatcher.Invoke(DispatcherPriority.DataBind, listener, this, new PropertyChangedEventArgs(propName));
                }
                else
                    listener(this, new PropertyChangedEventArgs(propName));
            }

        }

    }
}
