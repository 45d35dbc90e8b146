using System.Collections.Generic;
using System.Drawing;
using Syncfusion.Blazor.TreeMap.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Base of the TreeMap's event arguments.
    /// </summary>
    public class BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the Load event, raised before the TreeMap renders.
    /// </summary>
    public class LoadEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the Loaded event, raised after the TreeMap rendered.
    /// </summary>
    public class LoadedEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets whether the render came from a resize.
        /// </summary>
        public bool IsResized { get; set; }
    }

    /// <summary>
    /// Arguments of the Resizing event.
    /// </summary>
    public class ResizeEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets the size before the resize.
        /// </summary>
        public SizeF PreviousSize { get; set; }

        /// <summary>
        /// Gets or sets the size after the resize.
        /// </summary>
        public SizeF CurrentSize { get; set; }
    }

    /// <summary>
    /// Arguments of the OnClick event.
    /// </summary>
    public class ClickEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets whether the right button was pressed.
        /// </summary>
        public bool IsRightClick { get; set; }

        /// <summary>
        /// Gets or sets the x of the pointer in the page.
        /// </summary>
        public double PageX { get; set; }

        /// <summary>
        /// Gets or sets the y of the pointer in the page.
        /// </summary>
        public double PageY { get; set; }
    }

    /// <summary>
    /// Arguments of the OnRightClick event.
    /// </summary>
    public class RightClickEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets the x of the pointer in the page.
        /// </summary>
        public double PageX { get; set; }

        /// <summary>
        /// Gets or sets the y of the pointer in the page.
        /// </summary>
        public double PageY { get; set; }
    }

    /// <summary>
    /// Arguments of the OnDoubleClick event.
    /// </summary>
    public class DoubleClickEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the OnItemClick event.
    /// </summary>
    public class ItemClickEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets the level index of the clicked item.
        /// </summary>
        public int GroupIndex { get; set; }

        /// <summary>
        /// Gets or sets the group name of the clicked item.
        /// </summary>
        public string? GroupName { get; set; }

        /// <summary>
        /// Gets or sets the data of the clicked item.
        /// </summary>
        public IDictionary<string, object>? Item { get; set; }

        /// <summary>
        /// Gets or sets the label text of the clicked item.
        /// </summary>
        public string? Text { get; set; }
    }

    /// <summary>
    /// Arguments of the OnItemMove event.
    /// </summary>
    public class ItemMoveEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the ItemSelected event.
    /// </summary>
    public class ItemSelectedEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets the label text of the selected item.
        /// </summary>
        public string? Text { get; set; }

        /// <summary>
        /// Gets or sets the text content of the selected item's template.
        /// </summary>
        public string? ContentItemTemplate { get; set; }
    }

    /// <summary>
    /// Arguments of the ItemHighlighted event.
    /// </summary>
    public class ItemHighlightEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the OnPrint event.
    /// </summary>
    public class PrintEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the OnDrillStart event.
    /// </summary>
    public class DrillStartEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets whether to stop the drill-down.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets the level index of the drilled item.
        /// </summary>
        public int GroupIndex { get; set; }

        /// <summary>
        /// Gets or sets the group name of the drilled item.
        /// </summary>
        public string? GroupName { get; set; }

        /// <summary>
        /// Gets or sets the data of the drilled item.
        /// </summary>
        public IDictionary<string, object>? Item { get; set; }

        /// <summary>
        /// Gets or sets whether a right-click goes up a level.
        /// </summary>
        public bool RightClick { get; set; }
    }

    /// <summary>
    /// Arguments of the DrillCompleted event.
    /// </summary>
    public class DrillEndEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the ItemRendering event.
    /// </summary>
    public class ItemRenderingEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets whether to leave the item out.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets the data of the item.
        /// </summary>
        public IDictionary<string, object>? CurrentItem { get; set; }

        /// <summary>
        /// Gets or sets the label text of the item.
        /// </summary>
        public string? Text { get; set; }
    }

    /// <summary>
    /// Arguments of the LegendRendering event.
    /// </summary>
    public class LegendRenderingEventArgs : BaseEventArgs
    {
    }

    /// <summary>
    /// Arguments of the LegendItemRendering event.
    /// </summary>
    public class LegendItemRenderingEventArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets the fill of the legend item.
        /// </summary>
        public string? Fill { get; set; }

        /// <summary>
        /// Gets or sets the image of the legend item.
        /// </summary>
        public string? ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the shape of the legend item.
        /// </summary>
        public LegendShape Shape { get; set; }

        /// <summary>
        /// Gets or sets the border of the legend item's shape.
        /// </summary>
        public LegendShapeBorder? ShapeBorder { get; set; }
    }

    /// <summary>
    /// Arguments of the TooltipRendering event.
    /// </summary>
    public class TreeMapTooltipArgs : BaseEventArgs
    {
        /// <summary>
        /// Gets or sets the location of the tooltip.
        /// </summary>
        public PointF Location { get; set; }

        /// <summary>
        /// Gets or sets the text of the tooltip.
        /// </summary>
        public string? Text { get; set; }

        /// <summary>
        /// Gets or sets the data of the hovered item.
        /// </summary>
        public IDictionary<string, object>? Data { get; set; }

        /// <summary>
        /// Gets or sets the text style of the tooltip.
        /// </summary>
        public TooltipTextStyle? TextStyle { get; set; }
    }
}
