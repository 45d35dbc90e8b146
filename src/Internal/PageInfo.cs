namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// The paging arrows and page text of the default legend.
    /// </summary>
    internal class PageInfo
    {
        /// <summary>
        /// Gets or sets the path of the left arrow.
        /// </summary>
        internal string? LeftPagePath { get; set; }

        /// <summary>
        /// Gets or sets the hit area of the left arrow.
        /// </summary>
        internal Rect LeftPage { get; set; } = new Rect();

        /// <summary>
        /// Gets or sets the path of the right arrow.
        /// </summary>
        internal string? RightPagePath { get; set; }

        /// <summary>
        /// Gets or sets the hit area of the right arrow.
        /// </summary>
        internal Rect RightPage { get; set; } = new Rect();

        /// <summary>
        /// Gets or sets the page text.
        /// </summary>
        internal Title PageText { get; set; } = new Title();

        /// <summary>
        /// Gets or sets the tab index of the left arrow.
        /// </summary>
        internal int LeftTabIndex { get; set; }

        /// <summary>
        /// Gets or sets the tab index of the right arrow.
        /// </summary>
        internal int RightTabIndex { get; set; }

        /// <summary>
        /// Gets or sets the opacity of the left arrow.
        /// </summary>
        internal double LeftArrowOpacity { get; set; }

        /// <summary>
        /// Gets or sets the opacity of the right arrow.
        /// </summary>
        internal double RightArrowOpacity { get; set; }

        /// <summary>
        /// Gets the fill of the arrows and the page text.
        /// </summary>
        internal string Fill { get; } = "#545454";

        /// <summary>
        /// Gets the stroke of the arrows.
        /// </summary>
        internal string Color { get; } = "#545454";

        /// <summary>
        /// Gets the fill of the arrows' hit areas.
        /// </summary>
        internal string RectFill { get; } = "transparent";
    }
}
