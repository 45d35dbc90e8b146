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
    ///  Configures the leaf border color and width of the TreeMap
    /// </summary>
    public class TreeMapLeafBorder : TreeMapBorderSettings
    {
        /// <summary>
        /// Last reported values, used to send the parent only the names that changed.
        /// </summary>
        private string color;
        private double width;

        /// <summary>
        /// Gets or sets the internal reference to the dynamic parent.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLeafItemSettings DynamicParent { get; set; }

        /// <summary>
        /// Gets or sets the template to populate the leaf border settings.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapLeafBorder component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers with the leaf item settings under "Border". This requires a cascaded
            // TreeMapLeafItemSettings.
            DynamicParent.UpdateChildProperties("Border", this);
        }

        /// <summary>
        /// Updates the TreeMap properties at run-time changes on TreeMapLeafBorder properties.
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

                // Reports through the chart parent cascaded to the base class, even though
                // registration went to DynamicParent.
                await this.Parent.PropertyChanged("TreeMapLeafBorder", properties);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                DynamicParent = null;
                ChildContent = null;
            }
        }
    }
}
