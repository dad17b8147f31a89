/*
 * Base for a setup screen's search panel: derived classes supply the search fields and the
 * new-record section's text and visibility. The constructor subscribes to the setup view model's
 * change notifications. When IsNewRecord changes there, it re-announces both new-record properties
 * so that bindings read them again.
 */
using System;
using System.Collections.Generic;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
namespace Sage.CRE300.SetupInfrastructure.Setup.ViewModel
{
    public abstract class SetupSearchViewModel : ViewModelBase
    {
        #region Constructors

        protected SetupSearchViewModel(SetupViewModel setupViewModel)
        {
            if (setupViewModel == null)
                throw new ArgumentNullException("setupViewModel");

            this._setupViewModel = setupViewModel;

            this._setupViewModel.PropertyChanged += (_, prop) =>
            {
                // Only this property name triggers the relay; other changes on the setup view
                // model are ignored here.
                if (prop.PropertyName == "IsNewRecord")
                {
                    this.RaisePropertyChanged("NewRecordSectionFormat");
                    RaisePropertyChanged("ShowNewRecordSectionFormat");
                }
            };
        }

        #endregion Constructors

        #region Properties
        public abstract List<SetupSearchItemViewModel> SearchItems { get; }
        public abstract string NewRecordSectionFormat { get; }
        public abstract bool ShowNewRecordSectionFormat { get; }

        #endregion Properties

        #region Private Members
        private SetupViewModel _setupViewModel;        

        #endregion Private Members
    }
}
