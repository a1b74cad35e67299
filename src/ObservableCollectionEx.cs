/*
 * Observable collection that hands each change notification to every subscriber, switching to a
 * subscriber's own dispatcher thread when the subscriber is a WPF dispatcher object on another
 * thread.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Threading;

namespace Miviro.UniConfig
{
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {

        /// <summary>
        /// Overrides the base event so the subscribers are held here and OnCollectionChanged can
        /// call them one by one.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        #region Ctor

        public ObservableCollectionEx()
            : base()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public ObservableCollectionEx(List<T> list)
            : base(list)
        {
        }

        #endregion Ctor

        #region Public Events

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            using (this.BlockReentrancy())
            {
                NotifyCollectionChangedEventHandler eh = CollectionChanged;
                if (eh == null)
                    return;

                foreach (NotifyCollectionChangedEventHandler nh in eh.GetInvocationList())
                {

                    // A handler whose target is a DispatcherObject on another thread runs
                    // synchronously through its Dispatcher at DataBind priority; other handlers,
                    // including static ones with a null Target, run directly on the calling
                    // thread.
                    DispatcherObject dispObj = nh.Target as DispatcherObject;
                    if (dispObj != null && !dispObj.CheckAccess())
                        dispObj.Dispatcher.Invoke(DispatcherPriority.DataBind, nh, this, new object[] { e });
                    else
                        nh(this, e);
                }
            }
        }
        #endregion Public Events
    }
}
