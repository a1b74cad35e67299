/*
 * Holds one CID and description pair, tagged with a new Guid per instance, for the configuration's
 * code list. Only CID raises PropertyChanged; changing Description sends no notification, so bound
 * views will not refresh it on their own.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class Codes : INotifyPropertyChanged
    {
        public Guid ID { get; private set; }

        private string cid;
        public string CID
        {
            get { return this.cid; }
            set
            {
                // Assigning the same value again raises no event, so bindings are not woken for
                // no-op writes.
                if (this.cid != value)
                {
                    this.cid = value;
                    OnPropertyChanged("CID");
                }
            }
        }

        public string Description { get; set; }

        public Codes(string cid, string description)
        {
            this.ID = Guid.NewGuid();
            // Going through the property raises PropertyChanged, but nothing can be subscribed yet
            // inside the constructor.
            this.CID = cid;
            this.Description = description;
        }

        /// <summary>
        /// Calls each subscriber on its own terms: a handler whose target is a DispatcherObject,
        /// called from another thread, is run synchronously through that object's dispatcher at
        /// DataBind priority. Any other handler is called directly on the current thread.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                foreach (PropertyChangedEventHandler pcDel in PropertyChanged.GetInvocationList())
                {
                    DispatcherObject dp = pcDel.Target as DispatcherObject;

                    if (dp != null && !dp.CheckAccess())
                    {
                        dp.Dispatcher.Invoke(
                            DispatcherPriority.DataBind,
                            pcDel, this, new PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        pcDel(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
