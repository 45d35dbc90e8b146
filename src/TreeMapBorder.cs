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
    /// Configures the outermost border of the TreeMap
    /// </summary>
    public class TreeMapBorder : OwningComponentBase
    {
        /// <summary>
        /// Shadow copies of the last values sent to the parent. They start at 0 and null, so the
        /// first parameter pass sees Color "#808080" as changed and reports it. A Width of 0
        /// matches the default 0, so Width is not reported on that pass.
        /// </summary>
        private double width;
        private string color;

        /// <summary>
        /// Gets or sets the internal reference to other parent.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Gets or sets the color for the border of TreeMap.
        /// </summary>
        /// <remarks>
        /// Default value of the Color property is "#808080".
        /// </remarks>
        [Parameter]
        public string Color { get; set; } = "#808080";

        /// <summary>
        /// Gets or sets the border width of the treemap, in pixels.
        /// </summary>
        /// <remarks>
        /// Default value of the Width property is 0.
        /// </remarks>
        [Parameter]
        public double Width { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapBorder component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers this instance under the "Border" key before any parameter pass. This lets
            // the parent read Color and Width directly instead of waiting for change reports.
            this.Parent.UpdateChildProperties("Border", this);
        }

        /// <summary>
        /// Updates the treemap properties at run-time changes on treemap Border
        /// </summary>
        /// <returns>A <see cref="Task" /> representing the asynchronous operation.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // Compares against the shadow copies so that a re-render with unchanged values sends
            // nothing to the parent.
            if (this.Color != this.color || this.Width != this.width)
            {
                // Only the names that differ are listed. The parent gets the new values by reading
                // this instance, not from the list.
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

                // Unlike some sibling settings, this call is not gated on a renderer existing, so
                // it also runs on the first pass.
                await this.Parent.PropertyChanged("TreeMapBorder", properties);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // The parent reference is dropped so a disposed child no longer keeps the chart
            // reachable.
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
            }
        }
    }
}
