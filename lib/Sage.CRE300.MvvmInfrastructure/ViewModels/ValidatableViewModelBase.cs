using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Sage.CRE300.MvvmInfrastructure.ViewModels
{
    /// <summary>
    /// A view model that keeps one error per property name and reports it to bindings that
    /// validate on data errors.
    /// </summary>
    public abstract class ValidatableViewModelBase : ViewModelBase, IDataErrorInfo
    {
        private readonly Dictionary<string, string> errors = new Dictionary<string, string>();

        /// <summary>
        /// The error of the named property, or null when it has none.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error;
                return this.errors.TryGetValue(columnName, out error) ? error : null;
            }
        }

        /// <summary>
        /// All errors, one a line, or null when there are none.
        /// </summary>
        public string Error
        {
            get { return this.errors.Count == 0 ? null : string.Join(Environment.NewLine, this.errors.Values); }
        }

        protected void SetError(string property, string message)
        {
            this.errors[property] = message;
        }

        protected void ClearError(string property)
        {
            this.errors.Remove(property);
        }

        public void ClearErrors()
        {
            this.errors.Clear();
        }
    }
}
