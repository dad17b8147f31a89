/*
 * Describes one search field of a setup screen. It records the object it binds to, the path
 * strings for its name, value, description, validity and read-only state, its input limits, and
 * the asynchronous functions that load its options and react to a selection. One constructor takes
 * several named fetch functions, one per view, and starts on the first. The other takes a single
 * fetch function and leaves the view properties null. After construction only IsEnabled,
 * IsReadOnly and Valid can be changed from outside, because everything else has private setters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
namespace Sage.CRE300.SetupInfrastructure.Setup.ViewModel
{
    public class SetupSearchItemViewModel : ViewModelBase
    {

        #region Constructors

        /// <summary>
        /// Creates a new SetupSearchItemViewModel for a combobox.
        /// </summary>
        /// <param name="binding">The object the combo box will set when selection changes.</param>
        /// <param name="namepath">Display member path for the combo box.</param>
        /// <param name="valuepath">Backing data value for the combo box selection.</param>
        /// <param name="fetchmethod">Methods that fetch the options for the combo box upon opening it.</param>
        /// <param name="selectmethod">Method to run when the user has selected an item from the combo box.</param>
        public SetupSearchItemViewModel(object binding, string namepath, string valuepath, string descriptionpath, string validpath,
            string readonlypath, bool capitals, int maxlength, Dictionary<string, Func<Task<Dictionary<string, Dictionary<string, string>>>>> fetchmethod,
            Func<string, Task> selectmethod)
        {
            // Every argument except descriptionpath and readonlypath is required; those two may be
            // null and are stored as given.
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }

            // An empty path is rejected the same way as null, with ArgumentNullException naming
            // the parameter.
            if (string.IsNullOrEmpty(namepath))
            {
                throw new ArgumentNullException("namepath");
            }

            if (string.IsNullOrEmpty(valuepath))
            {
                throw new ArgumentNullException("valuepath");
            }

            if (string.IsNullOrEmpty(validpath))
            {
                throw new ArgumentNullException("validpath");
            }

            if (fetchmethod == null)
            {
                throw new ArgumentNullException("fetchmethod");
            }

            if (selectmethod == null)
            {
                throw new ArgumentNullException("selectmethod");
            }

            this.itemBindingObject = binding;
            this.itemName = namepath;
            this.itemValue = valuepath;
            this.itemDescription = descriptionpath;
            this.itemValid = validpath;
            // maxlength and capitals are stored without checks, so a zero or negative length
            // passes through unchanged.
            this.maxLength = maxlength;
            this.capitals = capitals;
            this.fetchViewListAsync = fetchmethod;
            // The starting fetch function is the first entry the dictionary enumerates. An empty
            // dictionary passes the null check above but makes First throw
            // InvalidOperationException.
            this.fetchListAsync = fetchmethod.First().Value;
            // The key list is a copy taken now, while the dictionary itself is stored by
            // reference. Entries added to the caller's dictionary later appear in
            // FetchViewListAsync but not in ViewValues.
            this.viewValues = fetchmethod.Keys.ToList();
            this.selectItemAsync = selectmethod;

            this.readOnlyValue = readonlypath;
        }

        /// <summary>
        /// Creates a new SetupSearchItemViewModel for a single result.
        /// </summary>
        /// <param name="binding">The object the combo box will set when selection changes.</param>
        /// <param name="namepath">Display member path for the combo box.</param>
        /// <param name="valuepath">Backing data value for the combo box selection.</param>
        /// <param name="validpath">Is the input valid.</param>
        /// <param name="fetchmethod">Method that fetches the options for the combo box upon opening it.</param>
        /// <param name="selectmethod">Method to run when the user has selected an item from the combo box.</param>
        public SetupSearchItemViewModel(object binding, string namepath, string valuepath, string descriptionpath, string validpath, string readonlypath, bool capitals,
            int maxlength, Func<Task<Dictionary<string, Dictionary<string, string>>>> fetchmethod, Func<string, Task> selectmethod)
        {
            // Same checks as the multi-view constructor in the same order, so the first missing
            // argument decides which exception is thrown.
            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }

            if (string.IsNullOrEmpty(namepath))
            {
                throw new ArgumentNullException("namepath");
            }

            if (string.IsNullOrEmpty(valuepath))
            {
                throw new ArgumentNullException("valuepath");
            }

            if (string.IsNullOrEmpty(validpath))
            {
                throw new ArgumentNullException("validpath");
            }

            if (fetchmethod == null)
            {
                throw new ArgumentNullException("fetchmethod");
            }

            if (selectmethod == null)
            {
                throw new ArgumentNullException("selectmethod");
            }

            this.itemBindingObject = binding;
            this.itemName = namepath;
            this.itemValue = valuepath;
            this.itemDescription = descriptionpath;
            this.itemValid = validpath;
            this.maxLength = maxlength;
            this.capitals = capitals;
            // viewValues and fetchViewListAsync stay null here, which is how a single-source field
            // differs from a multi-view one through ViewValues and FetchViewListAsync.
            this.fetchListAsync = fetchmethod;
            this.selectItemAsync = selectmethod;
            this.readOnlyValue = readonlypath;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The private setter is never used after construction, so the binding target stays the
        /// object passed in.
        /// </summary>
        public object BindingObject
        {
            get { return this.itemBindingObject; }
            private set
            {
                if (value != this.itemBindingObject)
                {
                    this.itemBindingObject = value;
                    RaisePropertyChanged("BindingObject");
                }
            }
        }

        /// <summary>
        /// The names of the fetch methods' views; null for a single fetch method.
        /// </summary>
        public IList<string> ViewValues => viewValues;

        /// <summary>
        /// Holds the namepath argument, a member path string rather than display data; Value,
        /// Description, Valid and ReadOnlyValue likewise hold paths.
        /// </summary>
        public string Name
        {
            get { return this.itemName; }
            private set
            {
                if (this.itemName != value)
                {
                    this.itemName = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public bool Capitals
        {
            get { return this.capitals; }
        }

        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set
            {
                if (this.isEnabled != value)
                {
                    this.isEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        public int MaxLength
        {
            get { return this.maxLength; }
        }

        /// <summary>
        /// Separate from ReadOnlyValue: this flag is changed by callers at run time, while
        /// ReadOnlyValue is the path string fixed at construction.
        /// </summary>
        public bool IsReadOnly
        {
            get { return isReadOnly; }
            set
            {
                if (isReadOnly != value)
                {
                    isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Holds valuepath, not a selected value; nothing in this class changes it after
        /// construction.
        /// </summary>
        public string Value
        {
            get { return this.itemValue; }
            private set
            {
                if (this.itemValue != value)
                {
                    this.itemValue = value;
                    RaisePropertyChanged("Value");
                }
            }
        }

        public string ReadOnlyValue
        {
            get { return this.readOnlyValue; }
            private set
            {
                if (this.readOnlyValue != value)
                {
                    this.readOnlyValue = value;
                    RaisePropertyChanged("ReadOnlyValue");
                }
            }
        }

        public string Description
        {
            get { return this.itemDescription; }
            private set
            {
                if (this.itemDescription != value)
                {
                    this.itemDescription = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Unlike the other path properties, this one has a public setter, so the validity path can
        /// be replaced later with a change notification.
        /// </summary>
        public string Valid
        {
            get { return this.itemValid; }
            set
            {
                if (this.itemValid != value)
                {
                    this.itemValid = value;
                    RaisePropertyChanged("Valid");
                }
            }
        }

        /// <summary>
        /// In multi-view mode this starts as the dictionary's first value. In single mode it is the
        /// only fetch function.
        /// </summary>
        public Func<Task<Dictionary<string, Dictionary<string, string>>>> FetchListAsync
        {
            get { return this.fetchListAsync; }
            private set
            {
                if (this.fetchListAsync != value)
                {
                    this.fetchListAsync = value;
                    RaisePropertyChanged("FetchListAsync");
                }
            }
        }

        public Dictionary<string, Func<Task<Dictionary<string, Dictionary<string, string>>>>> FetchViewListAsync
        {
            get { return this.fetchViewListAsync; }
            private set
            {
                if (this.fetchViewListAsync != value)
                {
                    this.fetchViewListAsync = value;
                    RaisePropertyChanged("FetchViewListAsync");
                }
            }
        }

        /// <summary>
        /// Both constructors reject null and the setter is private, so this is always set.
        /// </summary>
        public Func<string, Task> SelectItemAsync
        {
            get { return this.selectItemAsync; }
            private set
            {
                if (this.selectItemAsync != value)
                {
                    this.selectItemAsync = value;
                    RaisePropertyChanged("SelectItemAsync");
                }
            }
        }
        #endregion

        #region Private Members
        private string itemName;
        private string itemValue;
        private string readOnlyValue;
        private int maxLength;
        private bool capitals;
        private string itemDescription;
        private object itemBindingObject;
        private string itemValid;
        private bool isEnabled;
        private bool isReadOnly;

        /// <summary>
        /// Null unless the multi-view constructor ran.
        /// </summary>
        private IList<string> viewValues;

        private Func<Task<Dictionary<string, Dictionary<string, string>>>> fetchListAsync;
        private Dictionary<string, Func<Task<Dictionary<string, Dictionary<string, string>>>>> fetchViewListAsync;
        private Func<string, Task> selectItemAsync;
        #endregion
    }
}
