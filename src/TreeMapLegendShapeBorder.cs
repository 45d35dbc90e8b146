using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the border in the treemap legend shape.
    /// </summary>
    public class TreeMapLegendShapeBorder : TreeMapBorderSettings
    {
        /// <summary>
        /// These start at their type defaults, so the first parameter pass reports any Color or
        /// Width set to a non-default value.
        /// </summary>
        private string color;
        private double width;
        /// <summary>
        /// Represents the dynamic parent of the current child component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLegendSettings DynamicParent { get; set; }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // DynamicParent comes from the enclosing legend settings. Outside that component it is
            // null, and this throws.
            DynamicParent.UpdateChildProperties("ShapeBorder", this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>

        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            // The guard and the checks below must list the same properties.
            if (Color != color || Width != width)
            {
                List<string> changedPropertyCollection = new List<string>();
                if (Color != color)
                {
                    changedPropertyCollection.Add("Color");
                    color = Color;
                }

                if (Width != width)
                {
                    changedPropertyCollection.Add("Width");
                    width = Width;
                }

                // Changes go to the legend through Parent.TreeMapLegend, not through the legend
                // settings component.
                await Parent.TreeMapLegend.UpdateLegend("TreeMapLegendShapeBorder", changedPropertyCollection).ConfigureAwait(true);
            }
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
                DynamicParent = null;
            }
        }
    }
}
