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
    /// Assigns the color for the leaf items based on different parameter of a TreeMap.
    /// </summary>
    public class TreeMapLeafColorMapping : ColorMapping
    {
        /// <summary>
        /// Color is an array, so it is compared through SfBaseUtils.Equals rather than by reference
        /// with !=.
        /// </summary>
        private string[] color;
        private double? startRange;
        private string label;
        private double maxOpacity;
        private double minOpacity;
        private bool showLegend;
        private double? endRange;
        private string leafValue;

        /// <summary>
        /// Gets or sets the internal reference to the parent container.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLeafColorMappings Parent { get; set; }

        /// <summary>
        /// Gets or sets the template for the leaf color mapping.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets or sets the leaf value for color mapping.
        /// </summary>
        [Parameter]
        public string LeafValue { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapLeafColorMapping component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Appends to the container's list, so the list order follows the order in which
            // mappings are initialized; disposal takes the mapping out again.
            Parent.UpdateChildProperty(this);
        }

        /// <summary>
        /// Updates the TreeMap properties at run-time changes on TreeMapLeafColorMapping.
        /// </summary>
        /// <returns>A <see cref="Task" /> representing the asynchronous operation.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // The nullable ranges are compared with Equals, so null against null counts as
            // unchanged, while null against a number counts as changed.
            if (!this.EndRange.Equals(this.endRange) || this.LeafValue != this.leafValue
                || !SfBaseUtils.Equals(this.Color, this.color) || !this.StartRange.Equals(this.startRange)
                || this.Label != this.label || this.MaxOpacity != this.maxOpacity
                || this.MinOpacity != this.minOpacity || this.ShowLegend != this.showLegend)
            {
                List<string> properties = new List<string>();
                if (!SfBaseUtils.Equals(this.Color, this.color))
                {
                    properties.Add("Color");
                    this.color = this.Color;
                }

                if (!this.StartRange.Equals(this.startRange))
                {
                    properties.Add("StartRange");
                    this.startRange = this.StartRange;
                }

                if (this.Label != this.label)
                {
                    properties.Add("Label");
                    this.label = this.Label;
                }

                if (this.MaxOpacity != this.maxOpacity)
                {
                    properties.Add("MaxOpacity");
                    this.maxOpacity = this.MaxOpacity;
                }

                if (this.MinOpacity != this.minOpacity)
                {
                    properties.Add("MinOpacity");
                    this.minOpacity = this.MinOpacity;
                }

                if (this.ShowLegend != this.showLegend)
                {
                    properties.Add("ShowLegend");
                    this.showLegend = this.ShowLegend;
                }

                if (!this.EndRange.Equals(this.endRange))
                {
                    properties.Add("EndRange");
                    this.endRange = this.EndRange;
                }

                if (this.LeafValue != this.leafValue)
                {
                    properties.Add("LeafValue");
                    this.leafValue = this.LeafValue;
                }

                // BaseParent comes from ColorMapping. Reporting uses it, while registration used
                // the container Parent.
                await BaseParent.PropertyChanged("TreeMapLeafColorMapping", properties);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // A mapping taken out of the markup leaves the list the TreeMap colours by.
                Parent?.Parent?.ColorMapping?.Remove(this);
                Parent = null;
                BaseParent = null;
                ChildContent = null;
                // Clears both the parameter and the shadow array so the color array is no longer
                // referenced after disposal.
                Color = color = null;
            }
        }
    }
}
