using System.ComponentModel;

namespace Sage.CRE300.MvvmInfrastructure.ViewModels
{
    /// <summary>
    /// Base for view models: raises property change notification for the views bound to them.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
