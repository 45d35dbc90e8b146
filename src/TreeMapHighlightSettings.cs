using System;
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
    /// Represents the highlight settings for a TreeMap leaf item.
    /// </summary>
    public class TreeMapHighlightSettings : OwningComponentBase
    {
        /// <summary>
        /// Set by a nested TreeMapHighlightBorder. It stays null when no border child is declared.
        /// </summary>
        internal TreeMapHighlightBorder Border { get; set; }

        /// <summary>
        /// Gets or sets the internal reference to the parent.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Gets or sets the template for the Highlight Settings.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to highlight the TreeMap item or not. If true,
        /// highlights the TreeMap item.
        /// </summary>
        [Parameter]
        public bool Enable { get; set; }

        /// <summary>
        /// Gets or sets the highlight fill color of the TreeMap leaf item.
        /// </summary>
        /// <remarks>
        /// Default value of the Fill property is "#808080".
        /// </remarks>
        [Parameter]
        public string Fill { get; set; } = "#808080";

        /// <summary>
        /// Gets or sets the opacity of the highlighted TreeMap item.
        /// </summary>
        /// <remarks>
        /// Default value of the Opacity property is 0.5.
        /// </remarks>
        [Parameter]
        public double Opacity { get; set; } = 0.5;

        /// <summary>
        /// Gets or sets the highlight mode of the TreeMap leaf item.
        /// </summary>
        [Parameter]
        public HighLightMode Mode { get; set; }

        /// <summary>
        /// Keeps only the last border registered.
        /// </summary>
        internal void UpdateChildProperties(TreeMapHighlightBorder border)
        {
            this.Border = border;
        }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapHighlightSettings component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registered once. Changes to Enable, Fill, Opacity or Mode after initialization are
            // not reported to the chart.
            this.Parent.UpdateChildProperties("HighlightSettings", this);
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
                // Border is not cleared on disposal, unlike the children stored on the leaf item
                // settings.
                ChildContent = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance so a nested highlight border can register itself.
            builder.OpenComponent<CascadingValue<TreeMapHighlightSettings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, this.ChildContent)));
            builder.CloseComponent();
        }
    }
}
