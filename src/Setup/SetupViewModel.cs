/*
 * Holds the state a setup screen's wrappers share: its page list, current page, button row,
 * attachment flag and a busy counter. Derived classes supply the title, the loaded and dirty
 * state, the button reset and the async initialization. Content, singular-content and search view
 * models receive this object and read or write its pages through it. User messages go to an
 * optional View. When no View is set, messages are dropped and confirmations answer false.
 */
using System;
using System.Threading.Tasks;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
using System.Collections.ObjectModel;
using System.Collections;
using Sage.CRE300.SetupInfrastructure.Setup.ViewModel;

namespace Sage.CRE300.SetupInfrastructure.Setup
{
    public abstract class SetupViewModel : ValidatableViewModelBase
    {
        #region Private Members

        /// <summary>
        /// Guards _busyCount so that concurrent SetBusy calls cannot lose increments or decrements.
        /// </summary>
        private object _busyLockObject = new object();
        /// <summary>
        /// A counter rather than a flag, so overlapping operations nest and the screen stays busy
        /// until each one has ended.
        /// </summary>
        private int _busyCount;
        private ViewModelBase _currentPageView;
        private bool _supportsAttachments;
        private ObservableCollection<SetupButtonViewModel> _setupButtons = new ObservableCollection<SetupButtonViewModel>();
        private ObservableCollection<ViewModelBase> _pageViews = new ObservableCollection<ViewModelBase>();

        #endregion

        #region Constructors

        protected SetupViewModel() { }

        #endregion

        #region Public Members

        #region Actions Properties

        public abstract string Title { get; }

        public abstract bool IsLoaded { get; }
        public  abstract bool IsDirty { get; }

        public bool IsBusy
        {
            get
            {
                // Read without the lock; reading a single int is atomic, so at worst this reflects
                // a count from a moment earlier.
                return _busyCount > 0;
            }
        }

        public ObservableCollection<SetupButtonViewModel> SetupButtons
        {
            get { return _setupButtons; }
            set
            {
                if (_setupButtons != value)
                {
                    _setupButtons = value;
                    this.RaisePropertyChanged("SetupButtons");
                }
            }
        }

        public ObservableCollection<ViewModelBase> PageViews
        {
            get { return _pageViews; }
            set
            {
                if (_pageViews != value)
                {
                    _pageViews = value;
                    this.RaisePropertyChanged("PageViews");
                }
            }
        }

        public ViewModelBase CurrentPageView
        {
            get { return _currentPageView; }
            set
            {
                if (_currentPageView != value)
                {
                    _currentPageView = value;
                    this.RaisePropertyChanged("CurrentPageView");
                }
            }
        }

        public SetupContentViewModel ContentViewModel { get; set; }

        public SetupSingularContentViewModel SingularContentViewModel { get; set; }

        public SetupSearchViewModel SearchViewModel { get; set; }

        public ISetupViewModelView View { get; set; }

        #endregion

        #region Attachment Properties
        public bool SupportsAttachments
        {
            get { return _supportsAttachments; }
            set
            {
                if (value != _supportsAttachments)
                {
                    _supportsAttachments = value;
                    this.RaisePropertyChanged("SupportsAttachments");
                }
            }
        }

        public virtual bool HasAttachments { get; set; }
        #endregion

        #region Notes and Links Properties
        public virtual string Notes { get; set; }        
        public virtual ArrayList Links { get; set; }
        #endregion

        #endregion

        #region Methods

        #region Setup Buttons

        public abstract void ResetSetupButtons();
        #endregion

        #region WaitCursor

        /// <summary>
        /// Pair every SetBusy(true) with a SetBusy(false). For example, true, true, false leaves
        /// the count at 1 and IsBusy true, and one more false brings it to 0.
        /// </summary>
        public void SetBusy(bool state)
        {
            lock (this._busyLockObject)
            {
                if (state)
                {
                    _busyCount++;
                }
                else
                {
                    _busyCount--;

                    // Clamped so that an unmatched false cannot push the count below zero, which
                    // would otherwise take an extra true before IsBusy turned true again.
                    if (_busyCount < 0)
                    {
                        _busyCount = 0;
                    }
                }
            }

            // Raised outside the lock on every call, even when IsBusy keeps its value, so handlers
            // never run while the lock is held.
            this.RaisePropertyChanged("IsBusy");
        }
        #endregion

        #region Messages

        public void OnHandleException(Exception ex, string message)
        {
            if (View != null)
            {
                View.HandleException(ex, message);
            }
        }

        public void OnShowMessage(string message)
        {
            if (View != null)
            {
                View.ShowMessage(message);
            }
        }

        public void OnShowWarning(string message)
        {
            if (View != null)
            {
                View.ShowWarning(message);
            }
        }

        public bool OnShowConfirmationDialog(string title, string message)
        {
            // Short-circuits: without a View no dialog is shown and the answer is false, so a
            // missing view counts as a declined confirmation.
            return View != null
                && View.ShowConfirmationDialog(title, message);
        }
        #endregion

        #endregion

        #region Model

        public abstract Task InitializeViewModelAsync();
        #endregion

    }
}
