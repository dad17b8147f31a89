/*
 * Checks how SetupSearchItemViewModel reads its fetch dictionary. The first entry's delegate
 * becomes FetchListAsync, and the keys, in the order given, become ViewValues.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sage.CRE300.SetupInfrastructure.Setup.ViewModel;
using Xunit;

namespace Sage.CRE300.SetupInfrastructure.Tests
{
    public class SetupSearchItemViewModelTests
    {
        [Fact]
        public void FetchDictionary_FirstEntryIsTheDefaultFetchAndKeysAreTheViews()
        {
            Func<Task<Dictionary<string, Dictionary<string, string>>>> active = () => Task.FromResult(new Dictionary<string, Dictionary<string, string>>());
            Func<Task<Dictionary<string, Dictionary<string, string>>>> all = () => Task.FromResult(new Dictionary<string, Dictionary<string, string>>());
            var fetch = new Dictionary<string, Func<Task<Dictionary<string, Dictionary<string, string>>>>> { { "Active", active }, { "All", all } };

            // Only the fetch dictionary is asserted here; the last argument is a callback that
            // finishes at once.
            var item = new SetupSearchItemViewModel(new object(), "Vendor", "VendorId", "VendorName", "IsValid", null, true, 10, fetch, _ => Task.CompletedTask);

            // Same instance, not merely an equal delegate: the first entry is used as is.
            Assert.Same(active, item.FetchListAsync);
            Assert.Equal(new[] { "Active", "All" }, item.ViewValues);
        }
    }
}
