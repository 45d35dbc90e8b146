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
    /// Font configuration of a TreeMap palette item
    /// </summary>
    public class TreeMapFontSettings : OwningComponentBase
    {
        /// <summary>
        /// Gets or sets the internal reference to other parent.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        ///  Gets or sets the color of the palette item label text
        /// </summary>
        /// <remarks>
        /// Default value of the Color property is "".
        /// </remarks>
        [Parameter]
        public string Color { get; set; } = string.Empty;

        /// <summary>
        ///  Gets or sets the font family of palette item label text.
        /// </summary>
        /// <remarks>
        /// Default value of the FontFamily property is "Roboto, Noto, Sans-serif".
        /// </remarks>
        [Parameter]
        public string FontFamily { get; set; } = "Roboto, Noto, Sans-serif";

        /// <summary>
        ///  Gets or sets the font style of palette item label text.
        /// </summary>
        /// <remarks>
        /// Default value of the FontStyle property is "Normal".
        /// </remarks>
        [Parameter]
        public string FontStyle { get; set; } = "Normal";

        /// <summary>
        ///  Gets or sets the font weight of palette item label text.
        /// </summary>
        /// <remarks>
        /// Default value of the FontWeight property is "Normal".
        /// </remarks>
        [Parameter]
        public string FontWeight { get; set; } = "Normal";

        /// <summary>
        /// Gets or sets the opacity for the color of palette item label text.
        /// </summary>
        /// <remarks>
        /// Default value of the Opacity property is 1.
        /// </remarks>
        [Parameter]
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// Gets or sets the  font size of palette item label text.
        /// </summary>
        /// <remarks>
        /// Default value of the Size property is "13px".
        /// </remarks>
        [Parameter]
        public string Size { get; set; } = "13px";

        /// <summary>
        /// Joins weight, style and family with underscores, so the defaults give
        /// "Normal_Normal_Roboto, Noto, Sans-serif". Color, Size and Opacity are not part of the
        /// key. Styles that differ only in those share a key.
        /// </summary>
        internal string GetFontKey()
        {
            // Null parts become empty text under string concatenation, so a null family still
            // yields a key ending in "_".
            return this.FontWeight + "_" + this.FontStyle + "_" + this.FontFamily;
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            // This base disposal clears Parent for every font style subclass. Subclasses only
            // clear their own references.
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
            }
        }
    }
}
