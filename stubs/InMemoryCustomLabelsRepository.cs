// Stand-in for the database-backed custom labels repository, whose database cannot be had here:
// the labels are kept in memory.
using System.Collections.Generic;
using Sage.CRE300.AccountingCore.Repositories;

namespace Stubs
{
    public class InMemoryCustomLabelsRepository : ICustomLabelsRepository
    {
        private readonly Dictionary<string, string> labels = new Dictionary<string, string>();

        /// <summary>
        /// The label set under the key, or null when none is.
        /// </summary>
        public string GetLabel(string key)
        {
            lock (this.labels)
            {
                string label;
                return this.labels.TryGetValue(key, out label) ? label : null;
            }
        }

        public void SetLabel(string key, string value)
        {
            lock (this.labels)
            {
                this.labels[key] = value;
            }
        }
    }
}
