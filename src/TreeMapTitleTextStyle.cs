/*
 * Lets the title font be declared inside TreeMapTitleSettings and reports edits to its font
 * values. Initialization registers the component with the cascaded title settings. Each later
 * parameter set is diffed against private copies of the values last reported. Only the names that
 * differ are sent through the inherited Parent under the TreeMapTitleTextStyle key.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#nullable disable

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    ///Provides options to customize the TreeMapTitleTextStyle in the TreeMap control.
    /// </summary> 
    public class TreeMapTitleTextStyle: TreeMapFontSettings
    {
        /// <summary>
        /// Gets the parent object from TreeMapTitleSettings.
        /// </summary>
        [CascadingParameter]
        internal TreeMapTitleSettings DynamicParent { get; set; }

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // The key must be exactly "TextStyle", because TreeMapTitleSettings compares it
            // ordinally; any other string is ignored and the title keeps no text style.
            this.DynamicParent.UpdateChildProperties("TextStyle", this);
        }

        /// <summary>
        /// Copies begin as null and 0, so on the first pass, Opacity 1 and Color "red" report
        /// ["Color", "Opacity"] plus any other non-null members.
        /// </summary>
        string color;
        string fontFamily;
        string fontStyle;
        string fontWeight;
        double opacity;
        string size;

        /// <inheritdoc/>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            if (this.Color != color || this.FontFamily != fontFamily || this.FontStyle != fontStyle || this.FontWeight != fontWeight || this.Opacity != opacity || this.Size != size)
            {
                // Names are collected in a fixed order (Color, FontFamily, FontStyle, FontWeight,
                // Opacity, Size), and each copy is updated as it is found.
                List<string> value = new List<string>();
                if (this.Color != color)
                {
                    value.Add("Color");
                    color = this.Color;
                }

                if (this.FontFamily != fontFamily)
                {
                    value.Add("FontFamily");
                    fontFamily = this.FontFamily;
                }

                if (this.FontStyle != fontStyle)
                {
                    value.Add("FontStyle");
                    fontStyle = this.FontStyle;
                }

                if (this.FontWeight != fontWeight)
                {
                    value.Add("FontWeight");
                    fontWeight = this.FontWeight;
                }

                if (this.Opacity != opacity)
                {
                    value.Add("Opacity");
                    opacity = this.Opacity;
                }

                if (this.Size != size)
                {
                    value.Add("Size");
                    size = this.Size;
                }
                await this.Parent.PropertyChanged("TreeMapTitleTextStyle", value);
            }
        }
        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Clears the cascaded title settings reference after disposal.
                DynamicParent = null;
            }
        }
    }
}
