#region Namespace
#endregion
namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class Title
    {
        /// <summary>
        /// Gets the ID of the element.
        /// </summary>
        internal string ID { get; set; }

        /// <summary>
        /// Gets the Text of the title.
        /// </summary>
        internal string Text { get; set; }

        /// <summary>
        /// Gets the TextX of the title.
        /// </summary>
        internal double X { get; set; }

        /// <summary>
        /// Gets the TextY of the title.
        /// </summary>
        internal double Y { get; set; }

        /// <summary>
        /// Gets the Description of the title.
        /// </summary>
        internal string Description { get; set; }

        /// <summary>
        /// Gets the fonts of the title.
        /// </summary>
        internal FontSetting Font { get; set; } = new FontSetting();
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class FontSetting
    {
        /// <summary>
        /// Gets the Alignment of the title.
        /// </summary>
        internal Alignment Alignment { get; set; }

        /// <summary>
        /// Gets the Color of the title.
        /// </summary>
        internal string Color { get; set; } = string.Empty;

        /// <summary>
        /// Gets the FontFamily of the title.
        /// </summary>
        internal string FontFamily { get; set; } = "Roboto, Noto, Sans-serif";

        /// <summary>
        /// Gets the FontStyle of the title.
        /// </summary>
        internal string FontStyle { get; set; } = "Normal";

        /// <summary>
        /// Gets the FontWeight of the title.
        /// </summary>
        internal string FontWeight { get; set; } = "Normal";

        /// <summary>
        /// Gets the Opacity of the title.
        /// </summary>
        internal double Opacity { get; set; } = 1;

        /// <summary>
        /// Gets the Size of the title.
        /// </summary>
        internal string Size { get; set; } = "13px";

        /// <summary>
        /// Gets the Rect of the title.
        /// </summary>
        internal Rect Rect { get; set; } = new Rect();
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class MarginSetting
    {
        /// <summary>
        /// Gets the Bottom of the title.
        /// </summary>
        internal double Bottom { get; set; } = 10;

        /// <summary>
        /// Gets the Left of the title.
        /// </summary>
        internal double Left { get; set; } = 10;

        /// <summary>
        /// Gets the Right of the title.
        /// </summary>
        internal double Right { get; set; } = 10;

        /// <summary>
        /// Gets the Top of the title.
        /// </summary>
        internal double Top { get; set; } = 10;
    }
}
