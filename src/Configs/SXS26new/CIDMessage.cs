/*
 * Holds one selectable CID message entry: a name, an enum type and a checked flag. PropertyChanged
 * is raised only when the flag changes, and each handler is called on its own dispatcher thread
 * where needed.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace Miviro.UniConfig.Configs.SXS26new
{
	public class CIDMessage : INotifyPropertyChanged
	{
		public string Name
		{
			get;
			set;
		}

		private bool isChecked;

		public bool IsChecked
		{
			get
			{
				return isChecked;
			}
			set
			{
				// Only a real change notifies, so assigning the current value again raises
				// nothing.
				if (isChecked != value)
				{
					isChecked = value;
					OnPropertyChanged("IsChecked");
				}

			}
		}

		public Enums.CIDMessageEnum Type
		{
			get;
			set;
		}

		public CIDMessage(string name, Enums.CIDMessageEnum type, bool isChecked)
		{
			this.Name = name;
			this.IsChecked = isChecked;
			this.Type = type;
		}

		// Create the OnPropertyChanged method to raise the event
		private void OnPropertyChanged(string propName)
		{
			if (this.PropertyChanged != null)
			{
				foreach (PropertyChangedEventHandler item in PropertyChanged.GetInvocationList())
				{
					DispatcherObject dispObj = item.Target as DispatcherObject;
					// A handler whose target belongs to another thread's dispatcher is invoked
					// synchronously there at DataBind priority. Static handlers have no target and
					// are called directly.
					if (dispObj != null && dispObj.CheckAccess() == false)
					{
						dispObj.Dispatcher.Invoke(
							DispatcherPriority.DataBind,
							item,
							this,
							new PropertyChangedEventArgs(propName));
					}
					else
					{
						item(this, new PropertyChangedEventArgs(propName));
					}
				}
			}
		}
		 
		public event PropertyChangedEventHandler PropertyChanged;

	}
}
