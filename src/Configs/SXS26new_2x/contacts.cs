/*
 * Change-notifying model of one contact entry for WPF binding, with a byte number, a name, a send
 * flag and three text selections. Each settable property except Number raises PropertyChanged only
 * when its value actually changes. Notifications go through OnPropertyChanged, which moves a
 * handler call onto the subscriber's dispatcher thread when needed, so setters may run on a
 * background thread while bound WPF elements still update. FullNameToComboBox is computed from
 * Number and Name and is announced whenever Name changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new_2x
{
    public class Contacts : INotifyPropertyChanged
    {
        /// <summary>
        /// Each constructed instance gets a fresh GUID; like Number, it raises no change
        /// notification.
        /// </summary>
        public Guid Id { get; set; }   
        public byte Number { get; set; }
        private string name;
        public string Name {
            get
            {
                return name;
            }
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                    // FullNameToComboBox has no field or setter of its own, so bindings to it
                    // refresh only through this extra notification.
                    OnPropertyChanged("FullNameToComboBox");
                }
            }
        }
        private bool sendState;
        public bool SendState 
        {
            get
            {
                return sendState;
            }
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
            get
            {
                return selectedSMS;
            }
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
            get
            {
                return selectedInputs;
            }
            set
            {
                if (selectedInputs != value)
                {
                    selectedInputs = value;
                    OnPropertyChanged("SelectedInputs");
                }
            }
        }
        private string selectedInputsBalanced;
        public string SelectedInputsBalanced
        {
            get
            {
                return selectedInputsBalanced;
            }
            set
            {
                if (selectedInputsBalanced != value)
                {
                    selectedInputsBalanced = value;
                    OnPropertyChanged("SelectedInputsBalanced");
                }
            }
        }
        private string selectedObjects;
        public string SelectedObjects
        {
            get
            {
                return selectedObjects;
            }
            set
            {
                if (selectedObjects != value)
                {
                    selectedObjects = value;
                    OnPropertyChanged("SelectedObjects");
                }
            }
        }
        public string FullNameToComboBox
        {
            get
            {
                // Example: Number 3 and Name "abc" give "Číslo 3: +abc"; a null Name leaves
                // nothing after the plus sign.
                return String.Format("Číslo {0}: +{1}", Number.ToString(), Name);
            }
        }
        /// <summary>
        /// Values go through the property setters, but no handler can be attached yet, so nothing
        /// is raised during construction.
        /// </summary>
        public Contacts(byte number, string name, bool sendState)
        {
            Id = Guid.NewGuid();
            Number = number;
            Name = name;
            SendState = sendState;
        }

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                // Each handler is called separately so that each one can be sent to its own
                // thread.
                foreach (PropertyChangedEventHandler eventHandler in PropertyChanged.GetInvocationList())
                {
                    var obj = eventHandler.Target as DispatcherObject;

                    // Handlers whose target is not a DispatcherObject, including static handlers
                    // with a null target, are called directly on the current thread.
                    if (obj != null && !obj.CheckAccess())
                    {
                        // Invoke is synchronous: the setter waits until the target's dispatcher
                        // thread has run the handler at DataBind priority.
                        obj.Dispatcher.Invoke(
                            DispatcherPriority.DataBind, eventHandler, this, new PropertyChangedEventArgs(propName));
                    }
                    else
                    {
                        eventHandler(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }
       
        public event PropertyChangedEventHandler PropertyChanged;

    }
}
