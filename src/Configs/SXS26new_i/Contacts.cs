/*
 * Bindable model of one contact entry. Each settable property raises PropertyChanged only when its
 * value actually changes, and changing Name also notifies FullNameToComboBox, whose text is built
 * from Number and Name. Notifications go to each subscriber separately, so a handler belonging to
 * a WPF dispatcher object on another thread runs through that object's dispatcher.
 */
using System;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows;
namespace Miviro.UniConfig.Configs.SXS26new_i {
    public class Contacts : INotifyPropertyChanged {
        public Guid Id { get; set; }
        public byte Number { get; set; }
        private string name;
        private bool sendState;
        private string selectedSMS;

        private string selectedInputs;
        private string selectedInputsBalanced;
        private string selectedObjects;

        //General
        public string Name {
            get { return this.name; }
            set {
                if(this.name != value) {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                    // FullNameToComboBox is derived from Name, so bindings to it must be told to
                    // refresh as well.
                    this.OnPropertyChanged("FullNameToComboBox");
                }
            }
        }
        public bool SendState {
            get { return this.sendState; }
            set {
                if(this.sendState != value) {
                    this.sendState = value;
                    this.OnPropertyChanged("SendState");
                }
            }
        }

        //SMS
        public string SelectedSMS {
            get { return this.selectedSMS; }
            set {
                if(this.selectedSMS != value) {
                    this.selectedSMS = value;
                    this.OnPropertyChanged("SelectedSMS");
                }
            }
        }

        //Inputs
        public string SelectedInputs {
            get { return this.selectedInputs; }
            set {
                if(this.selectedInputs != value) {
                    this.selectedInputs = value;
                    this.OnPropertyChanged("SelectedInputs");
                }
            }
        }
        public string SelectedInputsBalanced {
            get { return this.selectedInputsBalanced; }
            set {
                if(this.selectedInputsBalanced != value) {
                    this.selectedInputsBalanced = value;
                    this.OnPropertyChanged("SelectedInputsBalanced");
                }
            }
        }


        //Objects
        public string SelectedObjects {
            get { return this.selectedObjects; }
            set {
                if(this.selectedObjects != value) {
                    this.selectedObjects = value;
                    this.OnPropertyChanged("SelectedObjects");
                }
            }
        }

        /// <summary>
        /// Read-only label with no field of its own: Number 3 and Name "420123" give "Číslo 3:
        /// +420123". Number's setter raises no notification, so changing Number after construction
        /// does not refresh this text.
        /// </summary>
        public string FullNameToComboBox {
            get { return String.Format("Číslo {0}: +{1}", this.Number.ToString(), this.Name); }
        }

        public Contacts(byte number, string name, bool sendState) {
            //create new Guid
            this.Id = Guid.NewGuid();
            this.Number = number;
            // These setters call OnPropertyChanged, which does nothing here because no handler can
            // be subscribed while the constructor is still running.
            this.Name = name;
            this.SendState = sendState;
        }

        private void OnPropertyChanged(string propName) {
            if(this.PropertyChanged != null) {
                // The invocation list is walked so that each handler gets its own decision about
                // whether a thread hop is needed.
                foreach(PropertyChangedEventHandler handler in PropertyChanged.GetInvocationList()) {
                    System.Windows.Threading.DispatcherObject dispObj = handler.Target as System.Windows.Threading.DispatcherObject;
                    if(dispObj != null && dispObj.CheckAccess() == false) {
                        // Dispatcher.Invoke is synchronous, so the setter waits until the handler
                        // has run on the owner's thread at DataBind priority.
                        dispObj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, handler, this, new Object[] { new PropertyChangedEventArgs(propName) });
                    } else {
                        // Handlers without a dispatcher-object target, or already on the owning
                        // thread, are called directly.
                        handler(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
