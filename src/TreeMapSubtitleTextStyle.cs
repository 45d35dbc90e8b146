/*
 * Lets the subtitle font be declared inside TreeMapSubtitleSettings and reports which font values
 * changed. On initialization it hands itself to the cascaded subtitle settings, which keep it as
 * their TextStyle. On each parameter set it compares every font value with a private copy of the
 * last one seen. When any differ, it sends the changed names through the inherited Parent.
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
    /// Provides options to customize the text style of the subtitle of the TreeMap control.
    /// </summary>
    public class TreeMapSubtitleTextStyle: TreeMapFontSettings
    {
        /// <summary>
        /// Gets the parent object from TreeMapSubtitleSettings.
        /// </summary>
        [CascadingParameter]
        internal TreeMapSubtitleSettings DynamicParent { get; set; }

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Requires an enclosing TreeMapSubtitleSettings; outside one, DynamicParent is null
            // and this call throws.
            this.DynamicParent.UpdateChildProperties(this);
        }
        /// <summary>
        /// Last reported values start at null and 0, so the first parameter set reports every
        /// member given a non-null, non-zero value.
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
                // Each differing member's name is added and its copy refreshed, so later calls
                // report only later edits; changing only Size from 13px to 15px yields ["Size"].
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
                await this.Parent.PropertyChanged("TreeMapSubtitleSettings", value);
            }
        }

         /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Releases the reference to the subtitle settings once disposed.
                DynamicParent = null;
            }
        }
    }
}
