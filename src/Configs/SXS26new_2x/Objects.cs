/*
 * Holds one monitored object for the configuration: a name, a CID and a check state, tagged with a
 * private Guid per instance. Each of the three public properties raises PropertyChanged only when
 * its value actually changes, and delivery goes to each subscriber's dispatcher thread when
 * needed.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class Objects : INotifyPropertyChanged
    {
        /// <summary>
        /// The Guid is private to the instance and unreachable from outside, unlike the public ID
        /// in Codes and Zones.
        /// </summary>
        private Guid Id { get; set; }

        private string name;
        public string Name
        {
            get { return this.name; }
            set
            {
                // Writing an equal name is ignored, so no event fires.
                if (this.name != value)
                {
                    this.name = value;                   
                    OnPropertyChanged("Name");
                }
            }
        }

        private string cid;
        public string CID
        {
            get { return this.cid; }
            set
            {
                if (this.cid != value)
                {
                    this.cid = value;
                    OnPropertyChanged("CID");
                }
            }
        }

        private bool isChecked;
        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                // Checkbox toggles notify only on a real change, which keeps two-way bindings from
                // echoing.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }

        public Objects(string name, string cid)
        {
            this.Id = Guid.NewGuid();
            this.Name = name;
            this.CID = cid;
        }

        /// <summary>
        /// Handlers whose target is a DispatcherObject on another thread are invoked synchronously
        /// at DataBind priority on that object's dispatcher; all others run directly on the
        /// caller's thread.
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
