using System.Threading.Tasks;
using Syncfusion.Blazor.Internal;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Represents the TreeMap selection border settings.
    /// </summary>

    public class TreeMapSelectionBorder : TreeMapBorderSettings
    {
        /// <summary>
        /// Represents child content of the TreeMap.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        ///  Represents the dynamic parent of the current child component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapSelectionSettings DynamicParent { get; set; }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns> Returns the task.</returns>
        protected override async Task OnInitializedAsync()
        {
            // This component registers once and does no change tracking, so later parameter
            // changes are not reported from here.
            await base.OnInitializedAsync();
            // DynamicParent comes from the enclosing selection settings. Outside them it is null,
            // and this throws.
            DynamicParent.UpdateChildProperties(this);
        }

        /// <summary>
        /// Dispose the internal resources.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                ChildContent = null;
                DynamicParent = null;
            }
        }
    }
}
