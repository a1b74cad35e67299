/*
 * Describes one contact slot, identified by a byte Number, with a name, a send flag and three
 * selection strings. Each changed value raises PropertyChanged so bound views refresh. A
 * subscriber that is a DispatcherObject without access from the calling thread receives the
 * notification on its own dispatcher thread.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Contacts : INotifyPropertyChanged
    {
        /// <summary>
        /// A new Guid is made on every construction, and the public setter lets callers replace it
        /// afterwards.
        /// </summary>
        public Guid Id { get; set; }
        public byte Number { get; set; }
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
                    // FullNameToComboBox is computed from Name, so it is announced here too;
                    // without this, a bound combo box would keep showing the old name.
                    OnPropertyChanged("FullNameToComboBox");
                }
            }
        }
        private bool sendState;
        public bool SendState
        {
            get { return sendState; }
            set
            {
                if (sendState != value)
                {
                    sendState = value;
                    OnPropertyChanged("SendState");
                }
            }
        }
        private string selectedSMS;
        public string SelectedSMS
        {
            get { return selectedSMS; }
            set
            {
                if (selectedSMS != value)
                {
                    selectedSMS = value;
                    OnPropertyChanged("SelectedSMS");
                }
            }
        }
        private string selectedInputs;
        public string SelectedInputs
        {
            get { return selectedInputs; }
            set
            {
                if (selectedInputs != value)
                {
                    selectedInputs = value;
                    OnPropertyChanged("SelectedInputs");
                }
            }
        }
        private string selectedObjects;
        public string SelectedObjects
        {
            get { return selectedObjects; }
            set
            {
                if (selectedObjects != value)
                {
                    selectedObjects = value;
                    OnPropertyChanged("SelectedObjects");
                }
            }
        }
        /// <summary>
        /// Built on each read: Number 3 and Name "12345" give "Číslo 3: +12345", and a null Name
        /// leaves nothing after the plus sign.
        /// </summary>
        public string FullNameToComboBox
        {
            get { return string.Format("Číslo {0}: +{1}", Number.ToString(), Name); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The setters run here, but no handler can be attached yet, so no events fire during
        /// construction; the three selection strings start as null.
        /// </summary>
        public Contacts(byte number, string name, bool sendState)//constructor
        {
            Id = Guid.NewGuid();
            Number = number;
            Name = name;
            SendState = sendState;
        }
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            // The invocation list is copied first, so handlers added or removed while this loop
            // runs do not affect the current notification.
            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
                if (targetDispacher != null && !targetDispacher.CheckAccess())
                {
                    // Dispatcher.Invoke blocks this thread until the dispatcher's thread has run
                    // the handler.
                    targetDispacher.Dispatcher.Invoke(DispatcherPriority.DataBind, listener, this, new PropertyChangedEventArgs(propName));
                }
                else
                    listener(this, new PropertyChangedEventArgs(propName));
            }

        }

    }
}
