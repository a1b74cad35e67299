/*
 * Holds one contact entry for binding in the SXS26new screens: a number, a name, a send flag and
 * three selection strings. Name, SendState and the selection strings raise PropertyChanged only
 * when their value really changes. Notifications go through OnPropertyChanged, which moves each
 * handler call onto that handler's dispatcher thread when needed, so the setters may be called
 * from a background thread. FullNameToComboBox is derived from Number and Name and is re-announced
 * whenever Name changes.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Threading;
#endregion

namespace Miviro.UniConfig.Configs.SXS26new
{
    //==================================================================================================================
    public class Contacts : INotifyPropertyChanged
    {
        #region Properties
        public Guid Id { get; set; }
        public byte Number { get; set; }

        private string name;
        public string Name
        {
            get 
            { return name; }

            set
            {
                // String != compares by value, so assigning an equal string raises no event.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                    // FullNameToComboBox is computed from Name, so bound views are told to re-read
                    // it as well.
                    OnPropertyChanged("FullNameToComboBox");
                }
            }
        }

        private bool sendState;
        public bool SendState
        {
            get 
            { return sendState; }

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

        private string selectedInputsBalanced;
        public string SelectedInputsBalanced 
        {
            get { return selectedInputsBalanced; }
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
        /// For example, Number 3 and Name "420123" give "Číslo 3: +420123".
        /// </summary>
        public string FullNameToComboBox
        { get { return string.Format("Číslo {0}: +{1}", Number.ToString(),Name); } }
        #endregion

        public Contacts(byte number, string name, bool sendState)
        {
            // A fresh Guid per instance, so two contacts with the same number and name still
            // differ by Id.
            Id = System.Guid.NewGuid();

            Number = number;
            // Goes through the setters, but no handler is attached yet during construction, so no
            // event is delivered.
            Name = name;
            SendState = sendState;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                // Each handler is called on its own so that each can be routed to its own thread.
                foreach (PropertyChangedEventHandler item in PropertyChanged.GetInvocationList())
                {
                    var target = item.Target as DispatcherObject;
                    // When a handler belongs to a DispatcherObject on another thread, Invoke runs
                    // it synchronously on that thread at DataBind priority, and the setter waits.
                    // Other handlers, including static ones with no Target, run on the calling
                    // thread.
                    if (target != null && !target.CheckAccess())
                        target.Dispatcher.Invoke(DispatcherPriority.DataBind, item, this, new PropertyChangedEventArgs(propName));
                    else
                        item(this, new PropertyChangedEventArgs(propName));
                }
            }
        }
        #endregion
    }
}
