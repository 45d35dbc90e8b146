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
    ///  Font Configuration of  header
    /// </summary>
    public class TreeMapHeaderStyle : TreeMapFontSettings
    {
        /// <summary>
        /// These private fields hide nothing in the base class. They hold the last values reported
        /// for change detection. The first pass differs from their defaults, so all settings except
        /// those equal to 0 or null are reported.
        /// </summary>
        private string color;
        private string fontFamily;
        private string fontStyle;
        private string fontWeight;
        private double opacity;
        private string size;

        /// <summary>
        /// Gets or sets the template for the header.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets or sets the internal reference to the dynamic parent.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLevel DynamicParent { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapHeaderStyle component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers with the enclosing level, not the chart. A header style outside a
            // TreeMapLevel has no DynamicParent, so this line would throw.
            DynamicParent.UpdateChildProperties("HeaderStyle", this);
        }

        /// <summary>
        /// Updates the TreeMap properties at run-time changes on TreeMapLevel HeaderStyle.
        /// </summary>
        /// <returns>A <see cref="Task" /> representing the asynchronous operation.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            if ((this.Color != this.color) || (this.FontFamily != this.fontFamily)
                || (this.FontStyle != this.fontStyle) || (this.FontWeight != this.fontWeight)
                || (this.Opacity != this.opacity) || (this.Size != this.size))
            {
                List<string> properties = new List<string>();
                if (this.Color != this.color)
                {
                    properties.Add("Color");
                    this.color = this.Color;
                }

                if (this.FontFamily != this.fontFamily)
                {
                    properties.Add("FontFamily");
                    this.fontFamily = this.FontFamily;
                }

                if (this.FontStyle != this.fontStyle)
                {
                    properties.Add("FontStyle");
                    this.fontStyle = this.FontStyle;
                }

                if (this.FontWeight != this.fontWeight)
                {
                    properties.Add("FontWeight");
                    this.fontWeight = this.FontWeight;
                }

                if (this.Opacity != this.opacity)
                {
                    properties.Add("Opacity");
                    this.opacity = this.Opacity;
                }

                if (this.Size != this.size)
                {
                    properties.Add("Size");
                    this.size = this.Size;
                }

                // Reports are sent only once the parent has a renderer. Changes made earlier are
                // still recorded in the shadow copies, so they are not reported later either.
                if (this.Parent.Renderer != null)
                {
                    await this.Parent.PropertyChanged("TreeMapHeaderStyle", properties);
                }
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Parent is cleared by the TreeMapFontSettings base disposal, so only this class's own
            // references are cleared here.
            base.Dispose(disposing);
            if (disposing)
            {
                ChildContent = null;
                DynamicParent = null;
            }
        }
    }
}
