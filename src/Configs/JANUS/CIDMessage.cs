/*
 * Holds one selectable CID message entry: a display name, its enum value and a checked flag that
 * raises PropertyChanged only when the flag actually changes. Each subscriber is notified
 * separately, on its own dispatcher thread when needed.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.JANUS
{
    public class CIDMessage : INotifyPropertyChanged
    {
        private bool isChecked = false;

        public string Name { get; set; }
        public Enums.CIDMessageEnum Type { get; set; }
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

        public CIDMessage(string name, Enums.CIDMessageEnum type, bool isChecked)
        {
            Name = name;
            IsChecked = isChecked;
            Type = type;
        }

        private void OnPropertyChanged(string propName)
        {

            if (this.PropertyChanged != null)
            {
                // Handlers are called one at a time. A handler whose target is a DispatcherObject
                // owned by another thread runs synchronously through that object's Dispatcher at
                // DataBind priority. All other handlers, including static ones with a null Target,
                // run on the calling thread.
                var listeners = PropertyChanged.GetInvocationList();

                foreach (PropertyChangedEventHandler listener in listeners)
                {
                    var target = listener.Target as DispatcherObject;
                    if (target != null && target.CheckAccess() == false)
                        target.Dispatcher.Invoke(DispatcherPriority.DataBind, listener, this, new object[] { new PropertyChangedEventArgs(propName) });
                    else
                        listener(this, new PropertyChangedEventArgs(propName));
                }
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;
    }
}
