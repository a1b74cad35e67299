/*
 * Represents one object entry with a name, a CID and a checked flag. Each of the three raises
 * PropertyChanged only when its value actually changes, so bindings can follow edits and check-box
 * toggles. Every instance gets a new Guid in a private Id property on construction.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Threading;

    public class Objects : INotifyPropertyChanged
    {
        #region Constructors and destructors

        public Objects(string name, string cid)
        {
            this.Id = Guid.NewGuid();
            this.Name = name;
            this.CID = cid;
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        private Guid Id { get; set; }

        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                // Equal strings return early, so assigning the same name again raises no event.
                if (this.name == value)
                {
                    return;
                }

                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public string CID
        {
            get
            {
                return this.cid;
            }

            set
            {
                if (this.cid == value)
                {
                    return;
                }

                this.cid = value;
                // Like Name, CID raises its event only after the stored value has changed.
                this.OnPropertyChanged("CID");
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }

            set
            {
                // The same early return applies here: setting true twice raises the event once.
                if (this.isChecked == value)
                {
                    return;
                }

                this.isChecked = value;
                this.OnPropertyChanged("IsChecked");
            }
        }

        #endregion

        #region Methods

        //Required for setting value during save method (WPF data bingding set manually value to null and warnings are occured)
        private void OnPropertyChanged(string propName)
        {
            // Raising with no subscribers does nothing.
            if (this.PropertyChanged == null)
            {
                return;
            }

            // A handler owned by a DispatcherObject on another thread is invoked synchronously
            // through that object's Dispatcher at DataBind priority, so the caller waits until the
            // handler finishes. Other handlers are called directly, and each handler gets its own
            // PropertyChangedEventArgs.
            foreach (PropertyChangedEventHandler target in this.PropertyChanged.GetInvocationList())
            {
                DispatcherObject dispatcherObject = target.Target as DispatcherObject;
                if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                {
                    dispatcherObject.Dispatcher.Invoke(
                        System.Windows.Threading.DispatcherPriority.DataBind,
                        target,
                        this,
                        new PropertyChangedEventArgs(propName));
                }
                else
                {
                    target(this, new PropertyChangedEventArgs(propName));
                }
            }
        }

        #endregion

        #region Fields
        private string name;

        private string cid;

        private bool isChecked;

        #endregion
    }
}
