using System;
using System.Collections.Generic;
using System.Drawing;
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
    /// Configures the width and color of the legend border.
    /// </summary>
    public class TreeMapLegendBorder : TreeMapBorderSettings
    {
        /// <summary>
        /// Last reported legend border values.
        /// </summary>
        private string color;
        private double width;

        /// <summary>
        /// Gets or sets the internal reference to the dynamic parent.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLegendSettings DynamicParent { get; set; }

        /// <summary>
        /// Gets or sets the template to populate the legend border settings.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapLegendBorder component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers under "Border" with the legend settings, which require a cascaded
            // TreeMapLegendSettings.
            DynamicParent.UpdateChildProperties("Border", this);
        }

        /// <summary>
        /// Updates the TreeMap properties at run-time changes on TreeMapLegendBorder Properties.
        /// </summary>
        /// <returns>A <see cref="Task" /> representing the asynchronous operation.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            if (this.Color != this.color || this.Width != this.width)
            {
                List<string> properties = new List<string>();
                if (this.Color != this.color)
                {
                    properties.Add("Color");
                    this.color = this.Color;
                }

                if (this.Width != this.width)
                {
                    properties.Add("Width");
                    this.width = this.Width;
                }

                // Before the chart has a renderer, the update is skipped but the shadow values are
                // still taken. An early change is therefore never replayed.
                if (this.Parent.Renderer != null)
                {
                    // Goes to the legend module instead of the chart's PropertyChanged, so only
                    // the legend is refreshed.
                    await this.Parent.TreeMapLegend.UpdateLegend("TreeMapLegendBorder", properties);
                }
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Parent is also cleared by the base class. Clearing it again here has no further
                // effect.
                Parent = null;
                DynamicParent = null;
            }
        }
    }
}
