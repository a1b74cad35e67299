/*
 * Holds one numbered output with a name and an integer state, and notifies bound listeners of
 * changes to Name and State. Each handler is delivered on its dispatcher's thread when the caller
 * is on a different one.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Outputs : INotifyPropertyChanged
    {
        private Guid Id { get; set; }
        /// <summary>
        /// Number is set in the constructor and raises no event if it is changed later.
        /// </summary>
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
                }
            }
        }
        private int state;
        public int State
        {
            get { return state; }
            set
            {
                // Reassigning the current state raises nothing.
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public Outputs(byte number, string name, int state)//constructor
        {
            Id = Guid.NewGuid();
            Number = number;
            Name = name;
            State = state;
        }
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            // Copying the invocation list keeps the loop stable if handlers subscribe or
            // unsubscribe meanwhile.
            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
                if (targetDispacher != null && !targetDispacher.CheckAccess())
                {
                    // Invoke runs the handler on the owner's thread at DataBind priority and
                    // returns only after the handler finishes.
                    targetDispacher.Dispatcher.Invoke(DispatcherPriority.DataBind, listener, this, new PropertyChangedEventArgs(propName));
                }
                else
                    listener(this, new PropertyChangedEventArgs(propName));
            }

        }

    }
}
