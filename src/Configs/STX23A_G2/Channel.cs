/*
 * Holds one configurable channel of the STX23A_G2 device and reports edits to WPF bindings. Number
 * and Id are plain auto-properties, while the other properties raise PropertyChanged only when
 * their value actually changes. All notifications pass through one helper that delivers each
 * handler on the thread its target object belongs to, so a setter called off the UI thread still
 * reaches dispatcher-bound handlers on their own thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Miviro.UniConfig.Properties;

namespace Miviro.UniConfig.Configs.STX23A_G2
{
    public class Channel : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Gets a fresh Guid in the constructor; changing it raises no notification, so bindings to
        /// it do not refresh.
        /// </summary>
        public Guid Id { get; set; }

        public byte Number { get; set; }

        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // The equality check suppresses repeat notifications: setting IsActive to true
                // twice raises one event, not two.
                if (isActive != value)
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

        private byte freq;
        public byte Freq
        {
            get { return freq; }
            set
            {
                if (freq != value)
                {
                    freq = value;
                    OnPropertyChanged("Freq");
                }
            }
        }

        private byte netNum;
        public byte NetNum
        {
            get { return netNum; }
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
            get { return objNum; }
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
            get { return alarmOnly; }
            set
            {
                if (alarmOnly != value)
                {
                    alarmOnly = value;
                    OnPropertyChanged("AlarmOnly");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Values go through the notifying setters, but no handler can be attached yet, so
        /// construction raises no events.
        /// </summary>
        public Channel(byte number, byte freq, bool isActive, byte netNum, byte objNum, bool alarmOnly)
        {
            Id = Guid.NewGuid();
            Number = number;
            Freq = freq;
            IsActive = isActive;
            NetNum = netNum;
            ObjNum = objNum;
            AlarmOnly = alarmOnly;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Walks the invocation list instead of raising the event once, so each handler is routed
        /// on its own. A handler whose target is a DispatcherObject owned by another thread runs
        /// synchronously on that object's dispatcher at DataBind priority. Static handlers and
        /// other targets run directly on the current thread.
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
