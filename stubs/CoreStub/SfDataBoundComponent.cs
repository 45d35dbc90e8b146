// Stand-in for the core library's data-bound component base, written from the TreeMap's calls to it.
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Data;

namespace Syncfusion.Blazor
{
    /// <summary>
    /// Base of the components that take their records from a data manager.
    /// </summary>
    public abstract class SfDataBoundComponent : SfBaseComponent
    {
        /// <summary>
        /// Gets or sets the data manager the records come from; null unless the host hands one in.
        /// </summary>
        [Parameter]
        public DataManager? DataManager { get; set; }
    }
}
