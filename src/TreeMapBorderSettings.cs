using System.Drawing;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.Internal.Enum;
using Syncfusion.Blazor.TreeMap;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the border color and width of the TreeMap
    /// </summary>
    public class TreeMapBorderSettings : OwningComponentBase
    {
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
        public double Width { get; set; } = 0;

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // Derived border types rely on this to clear the cascaded parent. Parent stays set
            // until disposal.
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
            }
        }
    }
}
