/*
 * Bindable model of one input with a name, state, program output and three flags. Each property
 * setter raises PropertyChanged only on a real change. When a subscriber is a WPF dispatcher
 * object owned by another thread, its notification is marshalled through that object's dispatcher.
 */
using System;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows;
namespace Miviro.UniConfig.Configs.SXS26new_i {
    public class Inputs : INotifyPropertyChanged {
        /// <summary>
        /// Private and written only by the constructor, so WPF bindings and other classes cannot
        /// read it.
        /// </summary>
        private Guid Id { get; set; }
        /// <summary>
        /// Number has a plain setter with no notification, so changes to it after construction are
        /// not reported to bindings.
        /// </summary>
        public byte Number { get; set; }
        private string name;
        private int state;
        private int programOutput;
        private bool isChecked;
        private bool isContinual;
        private bool isEnabled;
        public string Name {
            get { return this.name; }
            set {
                if(this.name != value) {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }
        public int State {
            get { return this.state; }
            set {
                if(this.state != value) {
                    this.state = value;
                    this.OnPropertyChanged("State");
                }
            }
        }
        public int ProgramOutput {
            get { return this.programOutput; }
            set {
                if(this.programOutput != value) {
                    this.programOutput = value;
                    this.OnPropertyChanged("ProgramOutput");
                }
            }
        }
        public bool IsChecked {
            get { return this.isChecked; }
            set {
                if(this.isChecked != value) {
                    this.isChecked = value;
                    this.OnPropertyChanged("IsChecked");
                }
            }
        }
        public bool IsContinual {
            get { return this.isContinual; }
            set {
                if(this.isContinual != value) {
                    this.isContinual = value;
                    this.OnPropertyChanged("IsContinual");
                }
            }
        }
        public bool IsEnabled {
            get { return this.isEnabled; }
            set {
                if(this.isEnabled != value) {
                    this.isEnabled = value;
                    this.OnPropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// The setters called here raise no events yet because no handler can be attached during
        /// construction. isContinuous feeds IsContinual and enabled feeds IsEnabled, while
        /// IsChecked is not set and keeps its default of false.
        /// </summary>
        public Inputs(byte number, string name, int state, int programOutput, bool isContinuous, bool enabled) {
            //create new Guid
            this.Id = Guid.NewGuid();
            this.Number = number;
            this.Name = name;
            this.State = state;
            this.ProgramOutput = programOutput;
            this.IsContinual = isContinuous;
            this.IsEnabled = enabled;
        }

        private void OnPropertyChanged(string propName) {
            if(this.PropertyChanged != null) {
                // Each handler is checked on its own, so one invocation list can mix handlers
                // called directly with ones marshalled to another thread.
                foreach(PropertyChangedEventHandler handler in PropertyChanged.GetInvocationList()) {
                    System.Windows.Threading.DispatcherObject dispObj = handler.Target as System.Windows.Threading.DispatcherObject;
                    if(dispObj != null && dispObj.CheckAccess() == false) {
                        // Invoke is synchronous, so the property setter does not return until the
                        // handler has run on the owning thread.
                        dispObj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, handler, this, new Object[] { new PropertyChangedEventArgs(propName) });
                    } else {
                        handler(this, new PropertyChangedEventArgs(propName));
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
