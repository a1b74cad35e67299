/*
 * Holds one CID code and its description as a bindable item, with a new Guid assigned as ID on
 * each construction. Changes to CID raise PropertyChanged, but Description is an auto-property, so
 * a binding is not told when Description changes.
 */
namespace Miviro.UniConfig.Configs.SXS26new_i
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Threading;

    public class Codes : INotifyPropertyChanged
    {
        #region Constructors and destructors

        public Codes(string cid, string description)
        {
            this.ID = Guid.NewGuid();
            this.CID = cid;
            this.Description = description;
        }

        #endregion

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public Guid ID { get; private set; }

        public string CID
        {
            get
            {
                return this.cid;
            }

            set
            {
                // Assigning the same string again returns early, so no event fires for an
                // unchanged value.
                if (this.cid == value)
                {
                    return;
                }

                this.cid = value;
                this.OnPropertyChanged("CID");
            }
        }

        public string Description { get; set; }

        #endregion

        #region Methods

        //Required for setting value during save method (WPF data bingding set manually value to null and warnings are occured)
        private void OnPropertyChanged(string propName)
        {
            // With no subscribers the delegate is null, so nothing is raised.
            if (this.PropertyChanged == null)
            {
                return;
            }

            // Each handler is called separately. A handler whose target is a WPF DispatcherObject
            // owned by another thread runs synchronously on that object's dispatcher at DataBind
            // priority. All other handlers run directly on the calling thread.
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
        private string cid;
    }
}
