/*
 * Holds a code entry made of a CID string, a description and a per-instance Guid, and announces
 * CID changes through PropertyChanged. The notifier calls each subscribed handler on its target's
 * own thread when that target is a WPF DispatcherObject, so bindings stay usable when CID is set
 * from another thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new
{
    public class Codes : INotifyPropertyChanged
    {
        public Guid ID { get; private set; }

        private string cid;
        public string CID
        {
            get
            {
                return this.cid;
            }
            set
            {
                // Equal values return early, so assigning the same CID again raises no event.
                if (cid != value)
                {
                    this.cid = value;
                    this.OnPropertyChanged("CID");
                }
            }
        }

        /// <summary>
        /// Unlike CID, changes to Description are not announced, so a bound view shows a new value
        /// only when it reads the property again.
        /// </summary>
        public string Description { get; set; }

        public Codes(string cid, string description)
        {
            ID = Guid.NewGuid();
            this.CID = cid;
            this.Description = description;
        }

        void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                // The handlers are walked one by one because each may belong to a different
                // dispatcher. A handler whose target lacks access from this thread runs
                // synchronously on that dispatcher at DataBind priority. Any other handler runs
                // directly on the calling thread.
                var delList = this.PropertyChanged.GetInvocationList();
                foreach (PropertyChangedEventHandler del in delList)
                {
                    var targetDispObj = del.Target as DispatcherObject;
                    if (targetDispObj != null && !targetDispObj.CheckAccess())
                    {
                        targetDispObj.Dispatcher.Invoke(DispatcherPriority.DataBind,
                                                        del,
                                                        this,
                                                        new object[] { new PropertyChangedEventArgs(propName) });
                    }
                    else
                    {
                        del(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
