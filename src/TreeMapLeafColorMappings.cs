using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.Internal.Enum;
using Syncfusion.Blazor.TreeMap;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    ///  Specifies the color-mapping for leaf item of a TreeMap.
    /// </summary>
    public class TreeMapLeafColorMappings : OwningComponentBase
    {
        /// <summary>
        /// The same list instance is handed to the leaf settings. Children that add to it later
        /// still show up there, because both sides share the reference.
        /// </summary>
        private List<TreeMapLeafColorMapping> colorMapping = new List<TreeMapLeafColorMapping>();

        /// <summary>
        /// Gets or sets the internal reference to the parent.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLeafItemSettings Parent { get; set; }

        /// <summary>
        /// Gets or sets the template for specifying color-mapping for leaf item.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Duplicates are not checked. The same mapping added twice appears twice.
        /// </summary>
        internal void UpdateChildProperty(TreeMapLeafColorMapping mapValue)
        {
            this.colorMapping.Add(mapValue);
        }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapLeafColorMappings component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // This runs before the children render, so at this point the list is often still
            // empty. It fills up afterwards through the shared reference.
            Parent.UpdateChildProperties("ColorMapping", this.colorMapping);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                this.Parent = null;
                this.ChildContent = null;
                // Setting the field to null also breaks any later UpdateChildProperty call, which
                // would throw.
                this.colorMapping = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this container so the nested mappings can find it as their Parent.
            builder.OpenComponent<CascadingValue<TreeMapLeafColorMappings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, this.ChildContent)));
            builder.CloseComponent();
        }
    }
}
