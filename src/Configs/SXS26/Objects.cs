/*
 * Represents a named object with a CID string and a selection flag. Each setter compares the old
 * and new values and raises PropertyChanged only on a change. The raise helper marshals each
 * handler to its owner's dispatcher when it is called from a foreign thread.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Objects : INotifyPropertyChanged
    {
        /// <summary>
        /// Generated in the constructor and private, so nothing outside this class sees it.
        /// </summary>
        private Guid Id { get; set; }
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string cid;
        public string CID
        {
            get { return cid; }
            set
            {
                // String != compares contents, not references, so assigning an equal copy raises
                // nothing.
                if (cid != value)
                {
                    cid = value;
                    OnPropertyChanged("CID");
                }
            }
        }
        /// <summary>
        /// Starts false because the constructor leaves it untouched.
        /// </summary>
        private bool isChecked;
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged("IsChecked");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public Objects(string name, string cid)//constructor
        {
            Id = Guid.NewGuid();
            Name = name;
            CID = cid;
        }
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
                // Handlers whose Target is null, is not a DispatcherObject, or is on the
                // dispatcher's own thread go to the else branch and run immediately.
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
