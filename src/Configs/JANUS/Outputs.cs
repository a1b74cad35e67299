/*
 * Holds one output entry of the JANUS configuration with a number, a name and an integer state.
 * Name and State raise PropertyChanged only when their value changes. OnPropertyChanged delivers
 * each handler on its target's own thread when that target is a DispatcherObject, and on the
 * calling thread otherwise.
 */
namespace Miviro.UniConfig.Configs.JANUS
{
    using System;
    using System.ComponentModel;

   public class Outputs: INotifyPropertyChanged
   {
       string name;
       int state;
       /// <summary>
       /// Id is private and gets a new Guid per instance in the constructor.
       /// </summary>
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

       /// <summary>
       /// PropertyChanged is still null while the constructor runs, so these setter calls raise no
       /// events.
       /// </summary>
       public Outputs(byte number, string name, int state)
       {
           Id = Guid.NewGuid();
           Number = number;
           Name = name;
           State = state;
       }
       #region INotifyPropertyChanged Members
       public event PropertyChangedEventHandler PropertyChanged;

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
