/*
 * Holds one channel's settings as a bindable object: active flag, frequency, network number,
 * object number and alarm-only flag, plus a fixed channel number and a Guid for each instance.
 * Each notifying setter raises PropertyChanged only when the new value differs from the old one.
 * OnPropertyChanged sends each subscriber's call to that subscriber's dispatcher thread when
 * needed, so the object can be changed off the UI thread while WPF bindings still update.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.STX23A
{
    public class Channel : INotifyPropertyChanged
    {
        /// <summary>
        /// The constructor gives each instance a new Guid, so two channels with equal settings
        /// still differ by Id.
        /// </summary>
        public Guid Id { get; set; }

        public byte Number { get; set; }

        private bool isActive;
        public bool IsActive
        {
            get { return isActive; }
            set
            {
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

        /// <summary>
        /// The assignments go through the setters, so a value equal to the field default (false or
        /// 0) raises no event; nothing is subscribed yet at this point anyway.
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

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A handler whose target is a DispatcherObject owned by another thread runs through a
        /// blocking Dispatcher.Invoke at DataBind priority. All other handlers, including static
        /// ones with a null Target, run directly on the calling thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler d in PropertyChanged.GetInvocationList())
                {
                    DispatcherObject dispObj = d.Target as DispatcherObject;
                    if (dispObj != null && !dispObj.CheckAccess())
                    {
                        dispObj.Dispatcher.Invoke(DispatcherPriority.DataBind, d, this, new PropertyChangedEventArgs(propName));
                        continue;
                    }

                    d(this, new PropertyChangedEventArgs(propName));
                }
            }
        }
    }
}
