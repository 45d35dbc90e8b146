/*
 * Lets the tooltip border be declared inside TreeMapTooltipSettings and reports changes to its
 * Color and Width. Initialization registers it with the cascaded tooltip settings as their Border.
 * Each parameter set is compared with the last reported values.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#nullable disable

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Provides options to customize the TreeMap Tooltip Border in the TreeMap control.
    /// </summary> 
    public class TreeMapTooltipBorder : TreeMapBorderSettings
    {
        /// <summary>
        /// Gets the parent object from TreeMapTooltipSettings.
        /// </summary>
        [CascadingParameter]
        internal TreeMapTooltipSettings DynamicParent { get; set; }

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // TreeMapTooltipSettings matches this key ordinally against "Border", so the string
            // must stay exactly as written.
            this.DynamicParent.UpdateChildProperties("Border", this);
        }
        /// <summary>
        /// Starting at null and 0, a first pass with Color "#000" and Width 1 reports ["Color",
        /// "Width"].
        /// </summary>
        string color;
        double width;

        /// <inheritdoc/>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            if (Color != color || Width != width)
            {
                List<string> value = new List<string>();
                if (Color != color)
                {
                    value.Add("Color");
                    color = Color;
                }

                if (Width != width)
                {
                    value.Add("Width");
                    width = Width;
                }
                // A call with no differences skips this notification entirely.
                await this.Parent.PropertyChanged("TreeMapTooltipBorder", value);
            }
        }
        /// <inheritdoc/>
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
