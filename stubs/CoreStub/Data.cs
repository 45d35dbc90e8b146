// Stand-in for the core library's data namespace: a data manager handing out its records, and a query.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syncfusion.Blazor.Data
{
    /// <summary>
    /// Holds records and hands them out for a query.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Gets or sets the records.
        /// </summary>
        public IEnumerable? Json { get; set; }

        /// <summary>
        /// Runs a query over the records.
        /// </summary>
        /// <typeparam name="T">Record type.</typeparam>
        /// <param name="query">The query.</param>
        /// <returns>The records as a list of objects.</returns>
        public Task<object> ExecuteQuery<T>(Query query)
        {
            return Task.FromResult<object>(this.Json?.Cast<object>().ToList() ?? new List<object>());
        }
    }

    /// <summary>
    /// A query over a data manager's records.
    /// </summary>
    public class Query
    {
        /// <summary>
        /// Copies the query.
        /// </summary>
        /// <returns>The copy.</returns>
        public Query Clone()
        {
            return (Query)this.MemberwiseClone();
        }
    }
}
