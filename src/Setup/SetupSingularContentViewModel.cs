/*
 * Gives a single-content area a pass-through view of a shared setup view model, with no visibility
 * rule. Reads and writes of the page list and current page go straight to the owner, and the
 * setters raise notifications on both objects. Only Name is stored here, so several wrappers of
 * one owner always agree on pages and current page.
 */
using System;
using System.Collections.ObjectModel;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
namespace Sage.CRE300.SetupInfrastructure.Setup
{
    public class SetupSingularContentViewModel : ViewModelBase
    {
        #region Constructors

        public SetupSingularContentViewModel(SetupViewModel setupViewModel)
        {
            // Required up front because the page properties dereference the owner on every access.
            if (setupViewModel == null)
                throw new ArgumentNullException("setupViewModel");

            _setupViewModel = setupViewModel;
        }

        #endregion Constructors

        #region Properties
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public ObservableCollection<ViewModelBase> PageViews
        {
            get
            {
                return _setupViewModel.PageViews;
            }
            set
            {
                if (_setupViewModel.PageViews != value)
                {
                    _setupViewModel.PageViews = value;
                    RaisePropertyChanged("PageViews");
                }
            }
        }

        public ViewModelBase CurrentPageView
        {
            get
            {
                return _setupViewModel.CurrentPageView;
            }
            set
            {
                // Reference comparison: assigning the page that is already current raises nothing
                // here or on the owner.
                if (_setupViewModel.CurrentPageView != value)
                {
                    _setupViewModel.CurrentPageView = value;
                    RaisePropertyChanged("CurrentPageView");
                }
            }
        }

        public SetupViewModel SetupViewModel
        {
            get
            {
                return _setupViewModel;
            }
        }

        #endregion Properties

        #region Private Members

        private SetupViewModel _setupViewModel;
        private string _name;

        #endregion Private Members
    }
}
