/*
 * Holds one channel's settings (number, frequency, network and object numbers, active and
 * alarm-only flags) as an object WPF bindings can watch. The setters for IsActive, Freq, NetNum,
 * ObjNum and AlarmOnly raise PropertyChanged only when the stored value actually changes.
 * OnPropertyChanged delivers each notification to each subscriber separately. When a subscriber's
 * target belongs to another dispatcher thread, the call is moved onto that thread.
 */
using System.ComponentModel;
using System.Windows.Threading;
using System;

namespace Miviro.UniConfig.Configs.STX23A_LAN
{
    public class Channel : INotifyPropertyChanged
    {
        private bool isActive;
        private byte freq;
        private byte netNum;
        private byte objNum;
        private bool alarmOnly;


        /// <summary>
        /// Id gets a new random Guid per instance. Id and Number are plain auto-properties, so
        /// later changes to them raise no notification and bound views will not refresh.
        /// </summary>
        public Guid Id { get; set; }
        public byte Number{ get; set; }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // Assigning the current value is a no-op, so repeated sets cause no redundant UI
                // updates.
                if (isActive != value)
                {
                    isActive = value;
                    OnPropertyChanged("IsActive");
                }
            }
        }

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

        public byte ObjNum
        {
            get { return objNum; }
            set
            {
                if (objNum != value)
                {
                    objNum = value; OnPropertyChanged("ObjNum");
                }
            }
        }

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

        public Channel(byte number, byte freq, bool isActive, byte netNum, byte objNum, bool alarmOnly)
        {
            // Assigning through the properties is harmless here: no handler can be subscribed yet,
            // so no events fire during construction.
            this.Id = Guid.NewGuid();
            this.Number = number;
            this.Freq = freq;
            this.IsActive = isActive;
            this.NetNum = netNum;
            this.ObjNum = objNum;
            this.AlarmOnly = alarmOnly;
        }

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                foreach (PropertyChangedEventHandler d in PropertyChanged.GetInvocationList())
                {
                    // Target is null for static handlers, and those, like handlers on
                    // non-dispatcher objects or on the current thread, are called directly.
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
