using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sage.CRE300.AccountingCore.Entities.CustomFields;
using Sage.CRE300.MvvmInfrastructure.Commands;
using Sage.CRE300.MvvmInfrastructure.ViewModels;
using Sage.CRE300.SetupInfrastructure.Setup;
using Sage.CRE300.SetupInfrastructure.Setup.CustomFields.ViewModel;
using Sage.CRE300.SetupInfrastructure.Setup.ViewModel;

namespace SetupExample
{
    /// <summary>
    /// A vendor setup screen over a few vendors kept in memory: the search bar selects a vendor and
    /// its one page edits the vendor's custom fields.
    /// </summary>
    public class VendorSetupViewModel : SetupViewModel
    {
        private readonly Dictionary<string, Tuple<string, List<CustomFieldData>>> vendors = new Dictionary<string, Tuple<string, List<CustomFieldData>>>
        {
            { "ACME", Tuple.Create("Acme Supply", Fields("Net 30", 2500.0, new DateTime(2024, 5, 1), "(555)123-4567", 1, true)) },
            { "BOLT", Tuple.Create("Bolt Electric", Fields("Net 15", 0.0, null, null, 2, false)) },
            { "CRANE", Tuple.Create("Crane Rentals", Fields("Due on receipt", 12000.5, new DateTime(2025, 1, 15), "555-987-6543", 3, true)) }
        };

        private readonly CustomFieldsPageViewModel page = new CustomFieldsPageViewModel();
        private string vendorId;
        private string vendorName;
        private bool isDirty;

        public VendorSetupViewModel()
        {
            this.ContentViewModel = new SetupContentViewModel(this);
            this.PageViews.Add(this.page);
            this.CurrentPageView = this.page;
            var search = new SetupSearchItemViewModel(this, "Vendor", "VendorId", "VendorName", "IsLoaded", "IsSearchReadOnly", true, 10,
                () => Task.FromResult(this.vendors.ToDictionary(v => v.Key, v => new Dictionary<string, string> { { "Name", v.Value.Item1 } })),
                this.LoadVendorAsync);
            this.SearchViewModel = new VendorSearchViewModel(this, search);
        }

        public override string Title => "Vendor Setup";

        public override bool IsLoaded => this.vendorId != null && this.vendors.ContainsKey(this.vendorId);

        public override bool IsDirty => this.isDirty;

        public bool IsSearchReadOnly { get; set; }

        public string VendorId
        {
            get { return this.vendorId; }
            set { this.vendorId = value; this.RaisePropertyChanged("VendorId"); }
        }

        public string VendorName
        {
            get { return this.vendorName; }
            set { this.vendorName = value; this.RaisePropertyChanged("VendorName"); }
        }

        public override Task InitializeViewModelAsync()
        {
            this.ResetSetupButtons();
            return Task.CompletedTask;
        }

        public override void ResetSetupButtons()
        {
            this.SetupButtons.Clear();
            this.SetupButtons.Add(new SetupButtonViewModel("Save", new AsyncRelayCommand(_ => this.SaveAsync(), _ => this.IsLoaded)));
            this.SetupButtons.Add(new SetupButtonViewModel("Close", new RelayCommand(_ => this.View.CloseWindow(false), null)) { IsCancel = true });
        }

        private Task LoadVendorAsync(string id)
        {
            Tuple<string, List<CustomFieldData>> vendor;
            this.vendors.TryGetValue(id ?? string.Empty, out vendor);
            this.VendorId = id;
            this.VendorName = vendor?.Item1;
            this.page.Fields = vendor == null ? new List<CustomFieldViewModel>() : vendor.Item2.Select(f => new CustomFieldViewModel(f)).ToList();
            this.page.Fields.ForEach(f => f.PropertyChanged += (_, __) => this.isDirty = true);
            this.isDirty = false;
            this.RaisePropertyChanged("IsLoaded");
            return Task.CompletedTask;
        }

        /// <summary>
        /// The fields write to the vendor's data as they are edited; saving checks them.
        /// </summary>
        private async Task SaveAsync()
        {
            this.SetBusy(true);
            await Task.Delay(200);
            this.SetBusy(false);
            if (this.page.Fields.All(f => f.ValidateField()))
            {
                this.isDirty = false;
                this.OnShowMessage("Saved " + this.VendorName + ".");
            }
        }

        private static List<CustomFieldData> Fields(string terms, double limit, DateTime? since, string phone, short rating, bool preferred)
        {
            return new List<CustomFieldData>
            {
                new CustomFieldData { FieldName = "TERMS", FieldDescription = "Terms", FieldType = "X_ALPHA", NumberOfDigits = 20, CurrentValue = terms, Required = true },
                new CustomFieldData { FieldName = "LIMIT", FieldDescription = "Credit limit", FieldType = "X_NUMERIC", NumberOfDigits = 9, NumericDecimalPlaces = 2, NumericCommas = true, CurrentValue = limit },
                new CustomFieldData { FieldName = "SINCE", FieldDescription = "Vendor since", FieldType = "X_DATE", DefaultWidth = 10, CurrentValue = since },
                new CustomFieldData { FieldName = "CALL", FieldDescription = "Call after", FieldType = "X_TIME", DefaultWidth = 5, CurrentValue = new DateTime(1, 1, 1, 9, 0, 0) },
                new CustomFieldData { FieldName = "PHONE", FieldDescription = "Office phone", FieldType = "X_PHONE", DefaultWidth = 12, CurrentValue = phone },
                new CustomFieldData { FieldName = "RATING", FieldDescription = "Rating", FieldType = "X_COMBO", FieldListValues = new List<string> { "Good", "Fair", "Poor" }, CurrentValue = rating },
                new CustomFieldData { FieldName = "PREFERRED", FieldDescription = "Preferred", FieldType = "X_CHECKBOX", CurrentValue = preferred }
            };
        }
    }

    /// <summary>
    /// The search bar: one search field, the vendor.
    /// </summary>
    public class VendorSearchViewModel : SetupSearchViewModel
    {
        private readonly List<SetupSearchItemViewModel> searchItems;

        public VendorSearchViewModel(SetupViewModel setupViewModel, SetupSearchItemViewModel vendor)
            : base(setupViewModel)
        {
            this.searchItems = new List<SetupSearchItemViewModel> { vendor };
        }

        public override List<SetupSearchItemViewModel> SearchItems => this.searchItems;

        public override string NewRecordSectionFormat => string.Empty;

        public override bool ShowNewRecordSectionFormat => false;
    }

    /// <summary>
    /// The one page: the custom fields of the selected vendor.
    /// </summary>
    public class CustomFieldsPageViewModel : ViewModelBase
    {
        private List<CustomFieldViewModel> fields = new List<CustomFieldViewModel>();

        public string Name => "Custom fields";

        public List<CustomFieldViewModel> Fields
        {
            get { return this.fields; }
            set { this.fields = value; this.RaisePropertyChanged("Fields"); }
        }
    }
}
