/*
 * Holds one editable code entry, a CID string with a description, and reports each real change to
 * bound listeners through INotifyPropertyChanged. When a listener belongs to a dispatcher thread
 * other than the caller's, the change is delivered on that thread.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Codes : INotifyPropertyChanged
    {
        /// <summary>
        /// Set once per instance from Guid.NewGuid, so two entries with equal CID and Description
        /// still differ by ID.
        /// </summary>
        public Guid ID { get; private set; }
        private string cid;
        public string CID
        {
            get { return cid; }
            set { 
                // Equal values are skipped, so reassigning the same string raises no event.
                if (cid != value) 
                { 
                    cid = value; 
                    OnPropertyChanged("CID"); 
                }
            }
        }
        private string description;
        public string Description
        {
            get { return description; }
            set { if (description != value) { description = value; OnPropertyChanged("Description"); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public Codes(string cid, string description)//constructor
        {
            ID = Guid.NewGuid();
            CID = cid;
            Description = description;
        }
        /// <summary>
        /// Sends the change to each subscriber separately. A listener owned by a DispatcherObject
        /// on another thread runs synchronously on that object's dispatcher at DataBind priority,
        /// and every other listener runs on the caller's thread.
        /// </summary>
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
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
