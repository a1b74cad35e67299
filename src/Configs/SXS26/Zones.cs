/*
 * Keeps one zone's name and description together with a per-instance Guid. Either text changing
 * raises PropertyChanged, and each handler is routed to its owning dispatcher thread if the change
 * is made from another thread.
 */
using System;
using System.ComponentModel;
using System.Net.Configuration;
using System.Windows;
using System.Windows.Threading;


namespace Miviro.UniConfig.Configs.SXS26
{
    public class Zones : INotifyPropertyChanged
    {
        /// <summary>
        /// Only this class can set ID, and it is fixed at construction.
        /// </summary>
        public Guid ID { get; private set; }
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                // Setting Name to its current value, including null over null, raises nothing.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string description;
        public string Description
        {
            get { return description; }
            set { if (description != value) { description = value; OnPropertyChanged("Description"); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public Zones(string name, string description)//constructor
        {
            ID = Guid.NewGuid();
            Name = name;
            Description = description;
        }
        /// <summary>
        /// With no subscribers the method returns early; otherwise every subscriber is called once
        /// with a fresh PropertyChangedEventArgs naming the property.
        /// </summary>
        private void OnPropertyChanged(string propName)//changed value event
        {
            if (PropertyChanged == null)
                return;

            var propChangedListeners = PropertyChanged.GetInvocationList();
            foreach (PropertyChangedEventHandler listener in propChangedListeners)
            {
                var targetDispacher = listener.Target as DispatcherObject;
                // CheckAccess returns false when the caller is on a different thread from the
                // object's dispatcher.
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
