/*
 * Holds an entry with a name, a CID string and a checked flag. It raises PropertyChanged for each
 * of the three, so a list bound to these entries refreshes when one is edited or ticked. Handlers
 * owned by a WPF DispatcherObject receive the notification on that object's dispatcher thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new
{
    public class Objects : INotifyPropertyChanged
    {   
        /// <summary>
        /// A fresh Guid is made for each instance, so two entries with the same name and CID still
        /// differ here.
        /// </summary>
        private Guid Id { get; set; }

        private string name;

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                // Each setter compares first, so assigning an unchanged value raises nothing.
                if (name != value)
                {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        private string cid;

        public string CID
        {
            get
            {
                return this.cid;
            }
            set
            {
                if (cid != value)
                {
                    this.cid = value;
                    this.OnPropertyChanged("CID");
                }
            }
        }

        private bool isChecked;

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                if (isChecked != value)
                {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }

        public Objects(string name, string cid)
        {
            this.Id = Guid.NewGuid();
            // Assigning through the properties raises PropertyChanged, but no handler can be
            // attached yet during construction, so nothing is notified.
            this.Name = name;
            this.CID = cid;
        }

        void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
            {
                // A handler whose target is a DispatcherObject without access from the current
                // thread runs synchronously on that dispatcher at DataBind priority, and the
                // caller blocks until it finishes. Any other handler runs directly on the calling
                // thread.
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
