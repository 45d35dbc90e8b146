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
    /// Configures the highlight border color and width of a TreeMap leaf item.
    /// </summary>
    public class TreeMapHighlightBorder : TreeMapBorderSettings
    {
        /// <summary>
        /// Gets or sets the internal reference to the dynamic parent.
        /// </summary>
        [CascadingParameter]
        internal TreeMapHighlightSettings DynamicParent { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapHighlightBorder component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Hands itself to the highlight settings, which keep only the last border registered.
            // This component has no change detection, so later edits to Color or Width are never
            // reported.
            this.DynamicParent.UpdateChildProperties(this);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                DynamicParent = null;
            }
        }
    }
}
