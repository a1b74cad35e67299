/*
 * Holds one contact entry of the JANUS configuration: an Id, a Number, a Name, a send flag and
 * four selection strings. Each editable property raises PropertyChanged only when its value really
 * changes. Combo-box display text is built from Number and Name, so a Name change also announces
 * that derived property. All notifications go through OnPropertyChanged, which runs each handler
 * on the thread that owns its target.
 */
namespace Miviro.UniConfig.Configs.JANUS
{
    using System;
    using System.ComponentModel;

   public class Contacts : INotifyPropertyChanged
   {
       string name;
       bool sendState;
       string selectedSMS;
       string selectedInputs;
       string selectedInputsBalanced;
       string selectedObjects;

       public Guid Id { get; set; }
       public byte Number { get; set; }
       public string Name
       {
           get { return name; }
           set
           {
               // String != compares the text itself, so assigning an equal string raises nothing.
               if (name != value)
               {
                   name = value;
                   OnPropertyChanged("Name");
                   // FullNameToComboBox has no setter and is built from Name, so bound views learn
                   // of its new text only through this extra notification.
                   OnPropertyChanged("FullNameToComboBox");
               }
           }
       }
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
       /// For Number 3 and Name "abc" the result is "Číslo 3: +abc"; a null Name gives "Číslo 3:
       /// +", since string.Format writes null as empty.
       /// </summary>
       public string FullNameToComboBox
       {
           get{return string.Format("Číslo {0}: +{1}", Number.ToString(), Name);}
       }

       /// <summary>
       /// Values pass through the setters, but nobody can have subscribed yet, so PropertyChanged
       /// is null and no events fire during construction.
       /// </summary>
       public Contacts(byte number, string name, bool sendState)
       {
           Id = Guid.NewGuid();
           Number = number;
           Name = name;
           SendState = sendState;
       }

       #region INotifyPropertyChanged Members
       public event PropertyChangedEventHandler PropertyChanged;

       /// <summary>
       /// Each subscriber is handled on its own: if its target is a DispatcherObject on another
       /// thread, the call is marshalled with a blocking Dispatcher.Invoke at DataBind priority;
       /// otherwise, including static handlers with a null target, it runs at once on the calling
       /// thread.
       /// </summary>
       void OnPropertyChanged(string propName)
       {
           if (PropertyChanged != null)
           {
               foreach (PropertyChangedEventHandler handler in PropertyChanged.GetInvocationList())
               {
                   var dispatcherObject = handler.Target as System.Windows.Threading.DispatcherObject;
                   if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                   {
                       dispatcherObject.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, handler, this, new PropertyChangedEventArgs(propName));
                   }
                   else
                   {
                       handler(this, new PropertyChangedEventArgs(propName));
                   }
               }
           }
       }
       #endregion
    }
}
