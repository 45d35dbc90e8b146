using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// The different colors and ranges corresponding to a data source can be specified using the colormapping such that a color can be applied for proportional values.
    /// </summary>
    public class TreeMapLevelColorMappings : OwningComponentBase
    {
        /// <summary>
        /// This list is shared by reference with the enclosing level. It is changed in place and
        /// never replaced while the component is alive.
        /// </summary>
        private List<TreeMapLevelColorMapping> colorMapping = new List<TreeMapLevelColorMapping>();

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLevel Parent { get; set; }

        /// <summary>
        /// Specifies the child content holding the color mappings.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Updates the child properties when a component has one or more properties and uses the same properties as parameter internally.
        /// </summary>
        /// <param name="value">It contains the value to update for the corresponding key</param>
        internal void UpdateChildProperty(TreeMapLevelColorMapping value)
        {
            // Mappings keep the order in which they initialize. Duplicates are not checked.
            colorMapping.Add(value);
        }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task of set properties in static parent.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This hands the list to the level once. Mappings that register later still appear
            // through the same reference.
            Parent.UpdateChildProperties("ColorMapping", colorMapping);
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
                Parent = null;
                ChildContent = null;
                // After disposal the level may still hold this list, but no further mappings are
                // added to it.
                colorMapping = null;
            }
        }

        /// <summary>
        /// Renders the color mappings component.
        /// </summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This cascades this instance so that each nested color mapping registers with it.
            __builder.OpenComponent<CascadingValue<TreeMapLevelColorMappings>>(0);
            __builder.AddComponentParameter(1, "Value", this);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
                    __builder2.AddContent(3, ChildContent);
                    }
            ));
            __builder.CloseComponent();
        }
    }
}
