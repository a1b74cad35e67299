/*
 * Bindable model of one output holding a number, a name and an integer state. Name and State raise
 * PropertyChanged only when their value changes. Each subscriber that is a WPF dispatcher object
 * on another thread is notified through its own dispatcher.
 */
using System;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows;

namespace Miviro.UniConfig.Configs.SXS26new_i {
    public class Outputs : INotifyPropertyChanged {
        /// <summary>
        /// Private, set to a new Guid by the constructor and read nowhere in this class.
        /// </summary>
        private Guid Id { get; set; }
        public byte Number { get; set; }
        private string name;
        private int state;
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

        /// <summary>
        /// Number is set without notification, while Name and State go through their setters. Those
        /// setters raise nothing yet, because no handler can be attached during construction.
        /// </summary>
        public Outputs(byte number, string name, int state) {
            //create new Guid
            this.Id = Guid.NewGuid();
            this.Number = number;
            this.Name = name;
            this.State = state;
        }

        private void OnPropertyChanged(string propName) {
            if(this.PropertyChanged != null) {
                foreach(PropertyChangedEventHandler handler in PropertyChanged.GetInvocationList()) {
                    System.Windows.Threading.DispatcherObject dispObj = handler.Target as System.Windows.Threading.DispatcherObject;
                    // Handlers whose target belongs to another thread run there synchronously at
                    // DataBind priority; all others are called in place.
                    if(dispObj != null && dispObj.CheckAccess() == false) {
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
