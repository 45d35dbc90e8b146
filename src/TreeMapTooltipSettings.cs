using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using System;
using System.Threading.Tasks;

#nullable disable

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Provides options to customize the TooltipSettings in the TreeMap control.
    /// </summary> 
    public class TreeMapTooltipSettings: OwningComponentBase
    {
        /// <summary>
        /// Content of child element.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Indicates whether to show or hide the tooltip.
        /// The default value is false.
        /// </summary>
        [Parameter]
        public bool Visible { get; set; }

        /// <summary>
        /// Specifies the opacity of tooltip.
        /// The default value is 1.
        /// </summary>
        [Parameter]
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// Enables the color of tooltip.
        /// </summary>
        [Parameter]
        public string Fill { get; set; }

        /// <summary>
        /// A format for the tooltip's text.
        /// </summary>
        [Parameter]
        public string Format { get; set; }

        /// <summary>
        /// Gets or sets the template of the tooltip.
        /// </summary>
        [Parameter]
        public RenderFragment<object> TooltipTemplate { get; set; }

        /// <summary>
        /// Gets the Border property of the TooltipSettings.
        /// </summary>
        internal TreeMapTooltipBorder Border { get; set; }

        /// <summary>
        /// Gets the TextStyle property of the TooltipSettings.
        /// </summary>
        internal TreeMapTooltipTextStyle TextStyle { get; set; }

        /// <summary>
        /// Gets the parent object for ITreeMap.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Stores a child registered by key, compared ordinally and case-sensitively. "Border" and
        /// "TextStyle" are recognised and any other key is ignored. A value of the wrong type makes
        /// the cast throw, and a repeated key replaces the earlier child.
        /// </summary>
        internal void UpdateChildProperties(string key, object keyValue)
        {
            if (key.Equals("Border", StringComparison.Ordinal))
            {
                this.Border = (TreeMapTooltipBorder)keyValue;
                return;
            }

            if (key.Equals("TextStyle", StringComparison.Ordinal))
            {
                this.TextStyle = (TreeMapTooltipTextStyle)keyValue;
            }
        }
        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers with the enclosing TreeMap under "TooltipSettings". Outside a TreeMap,
            // Parent is null and this throws.
            this.Parent.UpdateChildProperties("TooltipSettings",this);
        }
        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Base disposal runs first. Only the managed path clears the references, including the
            // template and both registered children, so they are no longer kept reachable through
            // this component.
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
                ChildContent = null;
                TooltipTemplate = null;
                Border = null;
                TextStyle = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance so the nested border and text style can register with it.
            builder.OpenComponent<CascadingValue<TreeMapTooltipSettings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, ChildContent)));
            builder.CloseComponent();
        }
    }
}
