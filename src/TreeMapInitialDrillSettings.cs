using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.Internal.Enum;
using Syncfusion.Blazor.TreeMap;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Specifies the initial drilling settings of a TreeMap.
    /// </summary>
    public class TreeMapInitialDrillSettings : OwningComponentBase
    {
        /// <summary>
        /// Gets or sets the internal reference to other parent.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Gets or sets the template for the initial drilling settings.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets or sets the configuration for group index while drilling.
        /// </summary>
        [Parameter]
        public int GroupIndex { get; set; } = -1;

        /// <summary>
        /// Gets or sets the name of the group.
        /// </summary>
        [Parameter]
        public string GroupName { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapInitialDrillSettings component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            // Registers the settings once. GroupIndex defaults to -1 and GroupName to null.
            // Parameter changes after this are not reported.
            await base.OnInitializedAsync();
            Parent.UpdateChildProperties("InitialDrillDown", this);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
                ChildContent = null;
            }
        }
    }
}
