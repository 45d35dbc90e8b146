// Stand-in for the core library's SVG tooltip: draws the content in a rounded box near a location.
using System;
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Syncfusion.Blazor.Internal
{
    /// <summary>
    /// An absolutely placed SVG tooltip kept inside the area X, Y, Width, Height.
    /// </summary>
    public class SvgTooltip : ComponentBase
    {
        private const double Padding = 8;

        private const double Gap = 10;

        private readonly CultureInfo culture = CultureInfo.InvariantCulture;

        /// <summary>Gets or sets the id prefix of the tooltip elements.</summary>
        [Parameter]
        public string ID { get; set; } = string.Empty;

        /// <summary>Gets or sets the text shown.</summary>
        [Parameter]
        public string? Content { get; set; }

        /// <summary>Gets or sets whether the browser is Internet Explorer.</summary>
        [Parameter]
        public bool IsIE { get; set; }

        /// <summary>Gets or sets the text colour.</summary>
        [Parameter]
        public string? FontColor { get; set; }

        /// <summary>Gets or sets the font family.</summary>
        [Parameter]
        public string? FontFamily { get; set; }

        /// <summary>Gets or sets the font style.</summary>
        [Parameter]
        public string? FontStyle { get; set; }

        /// <summary>Gets or sets the font weight.</summary>
        [Parameter]
        public string? FontWeight { get; set; }

        /// <summary>Gets or sets the text opacity.</summary>
        [Parameter]
        public double FontOpacity { get; set; } = 1;

        /// <summary>Gets or sets the border colour.</summary>
        [Parameter]
        public string? BorderColor { get; set; }

        /// <summary>Gets or sets the border width.</summary>
        [Parameter]
        public double BorderWidth { get; set; }

        /// <summary>Gets or sets the x of the pointed location.</summary>
        [Parameter]
        public double LocationX { get; set; }

        /// <summary>Gets or sets the y of the pointed location.</summary>
        [Parameter]
        public double LocationY { get; set; }

        /// <summary>Gets or sets the left of the area the tooltip stays in.</summary>
        [Parameter]
        public double X { get; set; }

        /// <summary>Gets or sets the top of the area the tooltip stays in.</summary>
        [Parameter]
        public double Y { get; set; }

        /// <summary>Gets or sets the height of the area the tooltip stays in.</summary>
        [Parameter]
        public double Height { get; set; }

        /// <summary>Gets or sets the width of the area the tooltip stays in.</summary>
        [Parameter]
        public double Width { get; set; }

        /// <summary>Gets or sets the font size, such as "13px".</summary>
        [Parameter]
        public string? TextSize { get; set; }

        /// <summary>Gets or sets the box fill.</summary>
        [Parameter]
        public string? Fill { get; set; }

        /// <summary>Gets or sets the box opacity.</summary>
        [Parameter]
        public double Opacity { get; set; } = 1;

        /// <summary>Gets or sets the theme of the host component.</summary>
        [Parameter]
        public object? Theme { get; set; }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string text = this.Content ?? string.Empty;
            double fontSize = double.TryParse((this.TextSize ?? string.Empty).Replace("px", string.Empty, StringComparison.Ordinal), NumberStyles.Float, this.culture, out double size) ? size : 13;
            FontInfo font = new FontInfo();
            double textWidth = 0;
            foreach (char character in text)
            {
                textWidth += (font.Chars.TryGetValue(character, out double width) ? width : font.Chars['M']) * fontSize / 16;
            }

            double boxWidth = textWidth + (2 * Padding) + this.BorderWidth;
            double boxHeight = (fontSize * 1.2) + (2 * Padding) + this.BorderWidth;
            // Above the pointer and centred on it; below it when there is no room above; always
            // within the area.
            double left = Math.Max(this.X, Math.Min(this.LocationX - (boxWidth / 2), this.X + this.Width - boxWidth));
            double top = this.LocationY - boxHeight - Gap < this.Y ? this.LocationY + Gap : this.LocationY - boxHeight - Gap;
            top = Math.Max(this.Y, Math.Min(top, this.Y + this.Height - boxHeight));
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "id", this.ID + "tooltip");
            builder.AddAttribute(2, "style", "position:absolute;pointer-events:none;left:" + this.Px(left) + ";top:" + this.Px(top) + ";");
            builder.OpenElement(3, "svg");
            builder.AddAttribute(4, "id", this.ID + "tooltip_svg");
            builder.AddAttribute(5, "width", this.Format(boxWidth));
            builder.AddAttribute(6, "height", this.Format(boxHeight));
            builder.OpenElement(7, "rect");
            builder.AddAttribute(8, "id", this.ID + "tooltip_path");
            builder.AddAttribute(9, "x", this.Format(this.BorderWidth / 2));
            builder.AddAttribute(10, "y", this.Format(this.BorderWidth / 2));
            builder.AddAttribute(11, "rx", "4");
            builder.AddAttribute(12, "width", this.Format(boxWidth - this.BorderWidth));
            builder.AddAttribute(13, "height", this.Format(boxHeight - this.BorderWidth));
            builder.AddAttribute(14, "fill", this.Fill);
            builder.AddAttribute(15, "opacity", this.Format(this.Opacity));
            builder.AddAttribute(16, "stroke", this.BorderColor);
            builder.AddAttribute(17, "stroke-width", this.Format(this.BorderWidth));
            builder.CloseElement();
            builder.OpenElement(18, "text");
            builder.AddAttribute(19, "id", this.ID + "tooltip_text");
            builder.AddAttribute(20, "x", this.Format(boxWidth / 2));
            builder.AddAttribute(21, "y", this.Format(boxHeight / 2));
            builder.AddAttribute(22, "text-anchor", "middle");
            builder.AddAttribute(23, "dominant-baseline", "central");
            builder.AddAttribute(24, "fill", this.FontColor);
            builder.AddAttribute(25, "opacity", this.Format(this.FontOpacity));
            builder.AddAttribute(26, "style", "font-size:" + this.Px(fontSize) + ";font-family:" + this.FontFamily + ";font-style:" + this.FontStyle + ";font-weight:" + this.FontWeight + ";");
            builder.AddContent(27, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private string Format(double value)
        {
            return value.ToString("0.##", this.culture);
        }

        private string Px(double value)
        {
            return this.Format(value) + "px";
        }
    }
}
