using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.PdfExport;

#nullable disable
namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    public class SizeInfo
    {
        /// <summary>
        /// Gets the height of the browser.
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Gets the width of the browser.
        /// </summary>
        public double Width { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    public class BrowserType : SizeInfo
    {
        /// <summary>
        /// Gets the IE of the browser.
        /// </summary>
        public bool IsIE { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    public class TooltipTextStyle
    {
        /// <summary>
        /// Gets the color of Tooltip in TreeMap.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Gets the fontFamily of Tooltip in TreeMap.
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// Gets the fontStyle of Tooltip in TreeMap.
        /// </summary>
        public string FontStyle { get; set; }

        /// <summary>
        /// Gets the fontWeight of Tooltip in TreeMap.
        /// </summary>
        public string FontWeight { get; set; }

        /// <summary>
        /// Gets the Opacity of Tooltip in TreeMap.
        /// </summary>
        public double Opacity { get; set; }
        /// <summary>
        /// Gets the Size of Tooltip in TreeMap.
        /// </summary>
        public string Size { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    public class LegendShapeBorder
    {
        /// <summary>
        /// Gets the color of current TreeMap shape border.
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Gets the width of current TreeMap shape border.
        /// </summary>
        public double Width { get; set; }
    }

    /// <summary>
    /// Adds no markup of its own. Rendering it only triggers the call to the TreeMap below.
    /// </summary>
    public class StaticRenderer<TValue> : OwningComponentBase
    {
        /// <summary>
        /// Cascading values match by type, so this is null unless the component sits inside an
        /// SfTreeMap with the same TValue.
        /// </summary>
        [CascadingParameter]
        internal SfTreeMap<TValue> Parent { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            base.BuildRenderTree(builder);
            // Runs on every render of this component, so StaticComponentRender is called again on
            // each re-render. The null check lets it render outside a TreeMap without throwing.
            if (Parent != null)
            {
                this.Parent.StaticComponentRender();
            }
        }
        /// <summary>
        /// Adds nothing to the base initialisation.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
        }
    }
}
