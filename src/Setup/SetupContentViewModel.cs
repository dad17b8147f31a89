/*
 * Gives a content area its own view of a shared setup view model. The page list and current page
 * are read from and written to that owner, so this object and every other wrapper of the same
 * owner see one state. Only Name is kept locally. The setters raise change notifications here as
 * well as on the owner. A change made directly on the owner is announced only by the owner.
 */
using System;
using System.Collections.ObjectModel;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
namespace Sage.CRE300.SetupInfrastructure.Setup
{
    public class SetupContentViewModel : ViewModelBase
    {
        #region Constructors

        public SetupContentViewModel(SetupViewModel setupViewModel)
        {
            // The owner is required because every property except Name dereferences it.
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
                // Reference comparison, so assigning the list already held raises nothing on
                // either object.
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

        public bool IsContentViewVisible
        {
            get
            {
                // Evaluated on each read from the shared list. With 2 pages it is true, and with 0
                // or 1 it is false, so it holds only when there is more than one page.
                return _setupViewModel.PageViews.Count > 1;
            }
        }

        #endregion Properties

        #region Private Members

        private SetupViewModel _setupViewModel;
        private string _name;

        #endregion Private Members
    }
}
