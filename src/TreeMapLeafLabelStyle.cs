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
    /// Font configuration of the leaf item's label
    /// </summary>
    public class TreeMapLeafLabelStyle : TreeMapFontSettings
    {
        /// <summary>
        /// Last reported label font values for change detection. They are separate from the header
        /// style's copies.
        /// </summary>
        private string color;
        private string fontFamily;
        private string fontStyle;
        private string fontWeight;
        private double opacity;
        private string size;

        /// <summary>
        /// Gets or sets the internal reference to the dynamic parent.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLeafItemSettings DynamicParent { get; set; }

        /// <summary>
        /// Gets or sets the template to populate the leaf label style.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapLeafLabelStyle component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Needs a cascaded TreeMapLeafItemSettings, which keeps only the latest label style
            // registered.
            DynamicParent.UpdateChildProperties("LabelStyle", this);
        }

        /// <summary>
        /// Updates the TreeMap properties at run-time changes on TreeMapLeafLabelStyle.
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

                // Unlike the header style, this report is not gated on a renderer, so it also
                // fires on the first pass.
                await this.Parent.PropertyChanged("TreeMapLeafLabelStyle", properties);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                ChildContent = null;
                DynamicParent = null;
            }
        }
    }
}
