/*
 * Holds one input entry of the JANUS configuration: a number, a name, integer state and
 * program-output values, and flags for checked, continual and enabled. Each editable property
 * raises PropertyChanged only when its value changes. OnPropertyChanged runs a handler on its
 * target's own thread when that target is a DispatcherObject, and on the calling thread otherwise.
 */
namespace Miviro.UniConfig.Configs.JANUS
{
    using System;
    using System.ComponentModel;

   public class Inputs: INotifyPropertyChanged
   {
       string name;
       int state;
       int programOutput;
       bool isChecked;
       bool isContinual;
       bool isEnabled;
       Guid Id { get; set; }
       public byte Number { get; set; }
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
       /// <summary>
       /// State and ProgramOutput accept any int; no range is enforced here.
       /// </summary>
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
        // pro checkboxy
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

       /// <summary>
       /// IsContinual is filled from the constructor's isContinuous argument; the two spellings
       /// name the same value.
       /// </summary>
       public bool IsContinual
       {
           get { return isContinual; }
           set
           {
               if (isContinual != value)
               {
                   isContinual = value;
                   OnPropertyChanged("IsContinual");
               }
           }
       }

       public bool IsEnabled
       {
           get { return isEnabled; }
           set
           {
               if (isEnabled != value)
               {
                   isEnabled = value;
                   OnPropertyChanged("IsEnabled");
               }
           }
       }


       /// <summary>
       /// IsChecked is not set here and starts false; the other values pass through the setters
       /// while PropertyChanged is still null, so nothing is raised.
       /// </summary>
       public Inputs(byte number, string name, int state, int programOutput, bool isContinuous, bool enabled)
       {
           Id = Guid.NewGuid();
           Number = number;
           Name = name;
           State = state;
           ProgramOutput = programOutput;
           IsContinual = isContinuous;
           IsEnabled = enabled;
       }
       #region INotifyPropertyChanged Members
       public event PropertyChangedEventHandler PropertyChanged;

       /// <summary>
       /// Handlers are taken one by one from the invocation list, so a handler bound to a UI object
       /// on another thread goes through its Dispatcher at DataBind priority, while the rest run
       /// directly on the calling thread.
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
                       // Invoke waits for the UI thread, so the setter does not return until that
                       // handler has run.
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
