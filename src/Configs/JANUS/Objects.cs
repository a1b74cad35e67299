/*
 * Represents one object with a name, a CID and a checked flag. Each of these raises
 * PropertyChanged only when its value actually changes. ParserExtension.GetObjects writes CID
 * followed by Name for every entry, regardless of IsChecked.
 */
using System;
using System.Linq;
using System.ComponentModel;

namespace Miviro.UniConfig.Configs.JANUS {
    public class Objects : INotifyPropertyChanged {

        /// <summary>
        /// Private and set once per instance, so nothing outside the class can read it.
        /// </summary>
        private Guid Id { get; set; }

        /// <summary>
        /// IsChecked is left at its default of false.
        /// </summary>
        public Objects(string name, string cid) {

            Id = Guid.NewGuid();
            // Assigned through the setters. PropertyChanged has no subscribers yet, so no
            // notification is sent during construction.
            Name = name;
            CID = cid;

        }

        public Objects(string name, string cid,bool isChecked) {

            Id = Guid.NewGuid();
            Name = name;
            CID = cid;
            IsChecked = isChecked;

        }

        /// <summary>
        /// Copies the invocation list and calls each handler in turn. A handler whose target is a
        /// DispatcherObject owned by another thread is invoked synchronously on that dispatcher at
        /// DataBind priority; all others run on the current thread.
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

        private string name;
        public string Name {
            get { return name; }
            set {
                if (name != value) {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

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

        private bool isChecked;
        public bool IsChecked {
            get { return isChecked; }
            set {
                if (isChecked != value) {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
    }
}
