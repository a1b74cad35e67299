/*
 * Holds one code: a CID string and a description, with a new Guid ID per instance. Only CID raises
 * PropertyChanged, so changes to Description are not announced to bound views.
 * ParserExtension.GetCodes writes CID then Description and skips entries where either is empty.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace Miviro.UniConfig.Configs.JANUS {
    public class Codes : INotifyPropertyChanged {

        public Guid ID { get; private set; }

        public Codes(string cid, string description) {

            ID = Guid.NewGuid();
            CID = cid;
            Description = description;
        }
        
        /// <summary>
        /// Walks a copy of the handler list. A handler whose target is a DispatcherObject owned by
        /// another thread runs synchronously on that object's dispatcher at DataBind priority.
        /// Every other handler runs on the calling thread.
        /// </summary>
        private void OnPropertyChanged(String propName) {
            if (PropertyChanged != null) {
                PropertyChangedEventHandler[] Ptrs = PropertyChanged.GetInvocationList().Cast<PropertyChangedEventHandler>().ToArray();
                foreach (PropertyChangedEventHandler Ptr in Ptrs) {
                    System.Windows.Threading.DispatcherObject Synchronizer = Ptr.Target as System.Windows.Threading.DispatcherObject;
                    if (Synchronizer != null && !Synchronizer.CheckAccess())
                        Synchronizer.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind,
                            (Delegate)Ptr, this, new PropertyChangedEventArgs(propName));
                    else
                        Ptr(this, new PropertyChangedEventArgs(propName));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private string cid;
        public string CID {
            get { return cid; }
            set {
                if (cid != value) {
                    cid = value;
                    OnPropertyChanged("CID");
                }
            }
        }
        
        public string Description { get; set; }

    }
}
