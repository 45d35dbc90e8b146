using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using System;
using System.Linq;
using System.Threading.Tasks;

#nullable disable

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the selection behavior for TreeMap items, allowing you to enable selection, adjust border styles, and set the selection mode.
    /// </summary>
    public class TreeMapSelectionSettings: OwningComponentBase
    {
        /// <summary>
        /// Retrieves the child content, such as TreeMapSelectionBorder component.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets the Border component.
        /// </summary>
        internal TreeMapSelectionBorder Border { get; set; }

        /// <summary>
        /// Gets the cascading parent of current TreeMap.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Enables the current selection in the TreeMap items.
        /// The default value is false.
        /// </summary>
        [Parameter]
        public bool Enable { get; set; } = false;

        /// <summary>
        /// Enables the opacity or color of the selected group.
        /// </summary>
        [Parameter]
        public string Fill { get; set; } = null;

        /// <summary>
        /// Sets the mode in which the selection will be applied.
        /// </summary>
        [Parameter]
        public SelectionMode Mode { get; set; }

        /// <summary>
        /// Sets the opacity level for the selected group in the TreeMap item.
        /// The default value is 0.5.
        /// </summary>
        [Parameter]
        public double Opacity { get; set; } = 0.5;

        /// <summary>
        ///  Method used to update the properties from parent component.
        /// </summary>
        internal void UpdateChildProperties(TreeMapSelectionBorder border)
        {
            // Each call replaces the stored border, so only the last one passed in is kept.
            this.Border = border;
        }

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers this instance with the enclosing TreeMap under the key
            // "SelectionSettings". Parent is a cascading parameter, so used outside a TreeMap it
            // is null and this line throws.
            this.Parent.UpdateChildProperties("SelectionSettings", this);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Base disposal runs first. The references are cleared only on the managed path, so
            // the disposed component no longer keeps the TreeMap, its content or the border
            // reachable.
            if (disposing)
            {
                Parent = null;
                ChildContent = null;
                Border = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance to the child content so nested components can register with
            // it. The sequence numbers are constants, so the diff treats the frames as the same on
            // every render.
            builder.OpenComponent<CascadingValue<TreeMapSelectionSettings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, ChildContent)));
            builder.CloseComponent();
        }
   }
}
