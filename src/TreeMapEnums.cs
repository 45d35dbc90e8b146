namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Specifies the alignment of a text or an element.
    /// </summary>
    public enum Alignment
    {
        /// <summary>At the start.</summary>
        Near,

        /// <summary>In the middle.</summary>
        Center,

        /// <summary>At the end.</summary>
        Far,
    }

    /// <summary>
    /// Specifies the position of a label or template within its item.
    /// </summary>
    public enum LabelPosition
    {
        /// <summary>Top left.</summary>
        TopLeft,

        /// <summary>Top centre.</summary>
        TopCenter,

        /// <summary>Top right.</summary>
        TopRight,

        /// <summary>Centre left.</summary>
        CenterLeft,

        /// <summary>Centre.</summary>
        Center,

        /// <summary>Centre right.</summary>
        CenterRight,

        /// <summary>Bottom left.</summary>
        BottomLeft,

        /// <summary>Bottom centre.</summary>
        BottomCenter,

        /// <summary>Bottom right.</summary>
        BottomRight,
    }

    /// <summary>
    /// Specifies the shape of the legend items.
    /// </summary>
    public enum LegendShape
    {
        /// <summary>Circle.</summary>
        Circle,

        /// <summary>Rectangle.</summary>
        Rectangle,

        /// <summary>Triangle.</summary>
        Triangle,

        /// <summary>Diamond.</summary>
        Diamond,

        /// <summary>Cross.</summary>
        Cross,

        /// <summary>Star.</summary>
        Star,

        /// <summary>Horizontal line.</summary>
        HorizontalLine,

        /// <summary>Vertical line.</summary>
        VerticalLine,

        /// <summary>Pentagon.</summary>
        Pentagon,

        /// <summary>Inverted triangle.</summary>
        InvertedTriangle,

        /// <summary>The image of ImageUrl.</summary>
        Image,
    }

    /// <summary>
    /// Specifies the mode of the legend.
    /// </summary>
    public enum LegendMode
    {
        /// <summary>One item for each colour.</summary>
        Default,

        /// <summary>A gradient bar with a pointer following the hovered item.</summary>
        Interactive,
    }

    /// <summary>
    /// Specifies what is done with a leaf label that does not fit its item.
    /// </summary>
    public enum LabelAlignment
    {
        /// <summary>Cut the label to fit.</summary>
        Trim,

        /// <summary>Leave the label as it is.</summary>
        None,

        /// <summary>Hide the label.</summary>
        Hide,

        /// <summary>Wrap the label by character.</summary>
        Wrap,

        /// <summary>Wrap the label by word.</summary>
        WrapByWord,
    }

    /// <summary>
    /// Specifies the theme of the TreeMap.
    /// </summary>
    public enum Theme
    {
        /// <summary>Material, the light default.</summary>
        Material,

        /// <summary>Bootstrap.</summary>
        Bootstrap,

        /// <summary>Bootstrap dark.</summary>
        BootstrapDark,

        /// <summary>Fabric dark.</summary>
        FabricDark,

        /// <summary>Material dark.</summary>
        MaterialDark,

        /// <summary>High contrast.</summary>
        HighContrast,

        /// <summary>Bootstrap 4.</summary>
        Bootstrap4,

        /// <summary>Bootstrap 4 dark.</summary>
        Bootstrap4Dark,

        /// <summary>Bootstrap 5.</summary>
        Bootstrap5,

        /// <summary>Bootstrap 5 dark.</summary>
        Bootstrap5Dark,

        /// <summary>Tailwind.</summary>
        Tailwind,

        /// <summary>Tailwind dark.</summary>
        TailwindDark,

        /// <summary>Tailwind 3.</summary>
        Tailwind3,

        /// <summary>Tailwind 3 dark.</summary>
        Tailwind3Dark,

        /// <summary>Fluent.</summary>
        Fluent,

        /// <summary>Fluent dark.</summary>
        FluentDark,

        /// <summary>Fluent 2.</summary>
        Fluent2,

        /// <summary>Fluent 2 dark.</summary>
        Fluent2Dark,

        /// <summary>Fluent 2 high contrast.</summary>
        Fluent2HighContrast,

        /// <summary>Material 3.</summary>
        Material3,

        /// <summary>Material 3 dark.</summary>
        Material3Dark,
    }

    /// <summary>
    /// Specifies the corner the items are laid out from.
    /// </summary>
    public enum RenderingMode
    {
        /// <summary>From the top left to the bottom right.</summary>
        TopLeftBottomRight,

        /// <summary>From the top right to the bottom left.</summary>
        TopRightBottomLeft,

        /// <summary>From the bottom left to the top right.</summary>
        BottomLeftTopRight,

        /// <summary>From the bottom right to the top left.</summary>
        BottomRightTopLeft,
    }

    /// <summary>
    /// Specifies the position of the legend.
    /// </summary>
    public enum LegendPosition
    {
        /// <summary>Above the items.</summary>
        Top,

        /// <summary>Below the items.</summary>
        Bottom,

        /// <summary>Left of the items.</summary>
        Left,

        /// <summary>Right of the items.</summary>
        Right,

        /// <summary>At the legend's Location.</summary>
        Float,

        /// <summary>By the size of the TreeMap.</summary>
        Auto,
    }

    /// <summary>
    /// Specifies the orientation of the legend items.
    /// </summary>
    public enum LegendOrientation
    {
        /// <summary>By the legend position.</summary>
        Auto,

        /// <summary>In a row.</summary>
        Horizontal,

        /// <summary>In a column.</summary>
        Vertical,
    }

    /// <summary>
    /// Specifies the layout of the items.
    /// </summary>
    public enum LayoutMode
    {
        /// <summary>Rectangles as near square as possible.</summary>
        Squarified,

        /// <summary>Slices along the longer side.</summary>
        SliceAndDiceAuto,

        /// <summary>Horizontal slices.</summary>
        SliceAndDiceHorizontal,

        /// <summary>Vertical slices.</summary>
        SliceAndDiceVertical,
    }

    /// <summary>
    /// Specifies where the legend labels of the interactive legend go.
    /// </summary>
    public enum LabelPlacement
    {
        /// <summary>After the bar: below a horizontal bar, left of a vertical one.</summary>
        Auto,

        /// <summary>The other side: above a horizontal bar, right of a vertical one.</summary>
        Opposite,
    }

    /// <summary>
    /// Specifies what is done with a legend label that does not fit its item.
    /// </summary>
    public enum LabelIntersectAction
    {
        /// <summary>Show the whole label.</summary>
        Auto,

        /// <summary>Cut the label to fit.</summary>
        Trim,

        /// <summary>Hide the label.</summary>
        Hide,
    }

    /// <summary>
    /// Specifies the format of an export.
    /// </summary>
    public enum ExportType
    {
        /// <summary>PNG image.</summary>
        PNG,

        /// <summary>JPEG image.</summary>
        JPEG,

        /// <summary>SVG image.</summary>
        SVG,

        /// <summary>PDF document.</summary>
        PDF,
    }

    /// <summary>
    /// Specifies which items a selection applies to.
    /// </summary>
    public enum SelectionMode
    {
        /// <summary>The item.</summary>
        Default,

        /// <summary>The item and its children.</summary>
        Child,

        /// <summary>The item and its parents.</summary>
        Parent,

        /// <summary>The item, its parents and its children.</summary>
        All,
    }

    /// <summary>
    /// Specifies which items a highlight applies to.
    /// </summary>
    public enum HighLightMode
    {
        /// <summary>The item.</summary>
        Default,

        /// <summary>The item and its children.</summary>
        Child,

        /// <summary>The item and its parents.</summary>
        Parent,

        /// <summary>The item, its parents and its children.</summary>
        All,
    }

    /// <summary>
    /// Holds the names the legend compares its settings with.
    /// </summary>
    public static class Layout
    {
        /// <summary>
        /// The legend label placements.
        /// </summary>
        public static class LegendLabelPosition
        {
            /// <summary>The automatic placement.</summary>
            public const LabelPlacement Auto = LabelPlacement.Auto;
        }
    }
}
