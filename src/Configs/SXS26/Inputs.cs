/*
 * Models one numbered input with a Name, an integer State, an integer ProgramOutput and an
 * IsChecked flag, raising PropertyChanged whenever one of these four changes value. A subscriber
 * that is a DispatcherObject not owned by the calling thread receives the event on its own
 * dispatcher thread; every other subscriber receives it inline.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Inputs : INotifyPropertyChanged
    {
        private Guid Id { get; set; }
        /// <summary>
        /// Number has no notifying setter, so bound views are not told when it changes.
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
                if (state != value)
                {
                    state = value;
                    OnPropertyChanged("State");
                }
            }
        }
        private int programOutput;
        public int ProgramOutput
        {
            get { return programOutput; }
            set
            {
                if (programOutput != value)
                {
                    programOutput = value;
                    OnPropertyChanged("ProgramOutput");
                }
            }
        }
        /// <summary>
        /// IsChecked is not a constructor argument and starts false.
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
        /// <summary>
        /// Values pass through the setters, but nothing can subscribe before construction ends, so
        /// no events are raised here.
        /// </summary>
        public Inputs(byte number, string name, int state, int programOutput)//constructor
        {
            Id = Guid.NewGuid();
            Number = number;
            Name = name;
            State = state;
            ProgramOutput = programOutput;
        }
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            // GetInvocationList gives a snapshot, so unsubscribing inside a handler does not
            // disturb this loop.
            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
                if (targetDispacher != null && !targetDispacher.CheckAccess())
                {
                    // This call is synchronous: this thread waits until the dispatcher has
                    // executed the handler. A new event-args object is created for each listener.
                    targetDispacher.Dispatcher.Invoke(DispatcherPriority.DataBind, listener, this, new PropertyChangedEventArgs(propName));
                }
                else
                    listener(this, new PropertyChangedEventArgs(propName));
            }

        }

    }
}
