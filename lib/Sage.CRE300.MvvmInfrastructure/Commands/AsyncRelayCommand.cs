using System;
using System.Threading.Tasks;

namespace Sage.CRE300.MvvmInfrastructure.Commands
{
    /// <summary>
    /// A command whose work is asynchronous; the caller may await the task it returns.
    /// </summary>
    public class AsyncRelayCommand
    {
        private readonly Func<object, Task> execute;
        private readonly Func<object, bool> canExecute;

        public AsyncRelayCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute ?? throw new ArgumentNullException("execute");
            this.canExecute = canExecute;
        }

        public Task ExecuteAsync(object parameter)
        {
            return this.execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return this.canExecute == null || this.canExecute(parameter);
        }
    }
}
