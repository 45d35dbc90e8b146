#region Namespace
using System;
using System.Collections.Generic;
#endregion
namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    public class Rect
    {
        /// <summary>
        /// Gets the Height of the Rect.
        /// </summary>
        internal double Height { get; set; }

        /// <summary>
        /// Gets the Width of the Rect.
        /// </summary>
        internal double Width { get; set; }

        /// <summary>
        /// Gets the X of the Rect.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Gets the Y of the Rect.
        /// </summary>
        public double Y { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class DataInfo
    {
        /// <summary>
        /// Gets the information for the TreeMap item.
        /// </summary>
        internal BorderSetting Border { get; set; } = new BorderSetting();

        /// <summary>
        /// Gets the children of the TreeMap.
        /// </summary>
        internal List<DataInfo> Children { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets the data source.
        /// </summary>
        internal IDictionary<string,object> Data { get; set; }

        /// <summary>
        /// Gets the fill color of the TreeMap.
        /// </summary>
        internal string Fill { get; set; }

        /// <summary>
        /// Gets the index of group.
        /// </summary>
        internal int GroupIndex { get; set; }

        /// <summary>
        /// Gets the data source property of group.
        /// </summary>
        internal string GroupName { get; set; }

        /// <summary>
        /// Gets the value of leaf items.
        /// </summary>
        internal bool IsLeafItem { get; set; }

        /// <summary>
        /// Gets the value of drilled or not.
        /// </summary>
        internal bool IsDrilled { get; set; }

        /// <summary>
        /// Gets the area of an item.
        /// </summary>
        internal double ItemArea { get; set; }

        /// <summary>
        /// Gets the text of the leaf item.
        /// </summary>
        internal List<Title> ItemText { get; set; } = new List<Title>();

        /// <summary>
        /// Gets the id of the tree map.
        /// </summary>
        internal string ID { get; set; }

        /// <summary>
        /// Gets the level order name.
        /// </summary>
        internal string LevelOrderName { get; set; }

        /// <summary>
        /// Gets the name of the TreeMap.
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// Gets the opacity of TreeMap item.
        /// </summary>
        internal double Opacity { get; set; }

        /// <summary>
        /// Gets the parent TreeMap.
        /// </summary>
        internal List<DataInfo> Parent { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets the path for the TreeMap item.
        /// </summary>
        internal string Path { get; set; }

        /// <summary>
        /// Gets the process data.
        /// </summary>
        internal DataInfo ProcessedData { get; set; }

        /// <summary>
        /// Gets the rect for the TreeMap item.
        /// </summary>
        internal Rect Rect { get; set; }

        /// <summary>
        /// Gets the text inside the TreeMap item.
        /// </summary>
        internal List<Title> TextList { get; set; } = new List<Title>();

        /// <summary>
        /// Gets the visiblity to the text of TreeMap item.
        /// </summary>
        internal bool TextVisible { get; set; }

        /// <summary>
        /// Gets the tabIndex.
        /// </summary>
        internal int TabIndex { get; set; }

        /// <summary>
        /// Gets the visiblity value.
        /// </summary>
        internal bool IsVisible { get; set; }

        /// <summary>
        /// Gets the weight value.
        /// </summary>
        internal double Weight { get; set; }

        /// <summary>
        /// Gets the index value.
        /// </summary>
        internal int Index { get; set; }

    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class ColorInfo
    {
        /// <summary>
        /// Pairs a colour with a numeric range. They stay null and 0 until assigned.
        /// </summary>
        internal string Color { get; set; }

        internal double Range { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class ColorMappingSetting
    {
        /// <summary>
        /// Gets the start range.
        /// </summary>
        internal double? StartRange { get; set; }

        /// <summary>
        /// Gets the color.
        /// </summary>
        internal List<string> Color { get; set; } = new List<string>();

        /// <summary>
        /// Gets the label value.
        /// </summary>
        internal string Label { get; set; }

        /// <summary>
        /// Gets the max opacity value.
        /// </summary>
        internal double MaxOpacity { get; set; }

        /// <summary>
        /// Gets the min opacity value.
        /// </summary>
        internal double MinOpacity { get; set; }

        /// <summary>
        /// Gets the end range.
        /// </summary>
        internal double? EndRange { get; set; }

        /// <summary>
        /// Gets the current legend.
        /// </summary>
        internal bool ShowLegend { get; set; }

        /// <summary>
        /// Gets the map value.
        /// </summary>
        internal string MapValue { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class LegendDataInfo
    {
        /// <summary>
        /// Gets the current legend.
        /// </summary>
        internal int ItemIndex { get; set; }

        /// <summary>
        /// Gets the process data.
        /// </summary>
        internal bool Process { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class LegendItemInfo
    {
        /// <summary>
        /// Gets the actual value of legend.
        /// </summary>
        internal string ActualValue { get; set; }

        /// <summary>
        /// Gets the border color of legend.
        /// </summary>
        internal string BorderColor { get; set; }

        /// <summary>
        /// Gets the border width of legend.
        /// </summary>
        internal double BorderWidth { get; set; }

        /// <summary>
        /// Gets the current legend.
        /// </summary>
        internal string LegendName { get; set; }

        /// <summary>
        /// Gets the fill color of legend.
        /// </summary>
        internal string LegendFill { get; set; }

        /// <summary>
        /// Gets the current legend.
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// Gets the opacity value of legend.
        /// </summary>
        internal double Opacity { get; set; }

        /// <summary>
        /// Gets the level order name.
        /// </summary>
        internal List<string> LevelOrderName { get; set; } = new List<string>();

        /// <summary>
        /// Gets area value of the TreeMap item.
        /// </summary>
        internal double Area { get; set; }

        /// <summary>
        /// Gets gradient element of the TreeMap item.
        /// </summary>
        internal GradientBounds GradientElement { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class GradientBounds
    {
        /// <summary>
        /// Gets the id of the gradient.
        /// </summary>
        internal string ID { get; set; }

        /// <summary>
        /// Gets the x1 of the gradient shape.
        /// </summary>
        internal string X1 { get; set; }

        /// <summary>
        /// Gets the x2 of the gradient shape.
        /// </summary>
        internal string X2 { get; set; }

        /// <summary>
        /// Gets the y1 of the gradient shape.
        /// </summary>
        internal string Y1 { get; set; }

        /// <summary>
        /// Gets the y2 of the gradient shape.
        /// </summary>
        internal string Y2 { get; set; }

        /// <summary>
        /// Gets the gradient info of gradient shape.
        /// </summary>
        internal List<GradientInfo> Panel { get; set; } = new List<GradientInfo>();
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class GradientInfo
    {
        /// <summary>
        /// The offset is kept as a string, so its units are carried as text and not checked here.
        /// </summary>
        internal string Offset { get; set; }

        internal string StopColor { get; set; }

        /// <summary>
        /// Defaults to 1, so a stop is fully opaque unless set lower.
        /// </summary>
        internal double StopOpacity { get; set; } = 1;
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class LegendInfo
    {
        /// <summary>
        /// Gets the id for legend shape element.
        /// </summary>
        internal string ID { get; set; }

        /// <summary>
        /// Gets the fill color of shape element.
        /// </summary>
        internal string Fill { get; set; }

        /// <summary>
        /// Gets the shape id.
        /// </summary>
        internal string ShapeID { get; set; }

        /// <summary>
        /// Gets the actual text.
        /// </summary>
        internal string Text { get; set; }

        /// <summary>
        /// Gets the trimmed text.
        /// </summary>
        internal string TextTrim { get; set; }

        /// <summary>
        /// Gets the text id.
        /// </summary>
        internal string TextID { get; set; }

        /// <summary>
        /// Gets the circle radius x.
        /// </summary>
        internal double RX { get; set; }

        /// <summary>
        /// Gets the circle radius y.
        /// </summary>
        internal double RY { get; set; }

        /// <summary>
        /// Gets the circle center x.
        /// </summary>
        internal double CX { get; set; }

        /// <summary>
        /// Gets the circle center y.
        /// </summary>
        internal double CY { get; set; }

        /// <summary>
        /// Gets the stroke color of the icon.
        /// </summary>
        internal string StrokeColor { get; set; } = string.Empty;

        /// <summary>
        /// Gets the stroke width of the icon.
        /// </summary>
        internal double StrokeWidth { get; set; }

        /// <summary>
        /// Gets the shape location of the legend.
        /// </summary>
        internal Rect ShapeLocation { get; set; } = new Rect();

        /// <summary>
        /// Gets the shape location of the legend.
        /// </summary>
        internal GradientBounds GradientElement { get; set; }

        /// <summary>
        /// Gets the shape location of the legend.
        /// </summary>
        internal BorderSetting ShapeBorder { get; set; } = new BorderSetting();

        /// <summary>
        /// Gets the shape location of the legend.
        /// </summary>
        internal Rect TextLocation { get; set; } = new Rect();

        /// <summary>
        /// Gets the shape width element.
        /// </summary>
        internal double Width { get; set; }

        /// <summary>
        /// Gets the path of the shape.
        /// </summary>
        internal string Path { get; set; } = string.Empty;

        /// <summary>
        /// Gets the image URL for the legend.
        /// </summary>
        internal string ImageUrl { get; set; }

        /// <summary>
        /// Gets the opacity of the legend.
        /// </summary>
        internal double Opacity { get; set; } = 1;

        /// <summary>
        /// Gets the tab index value of the legend.
        /// </summary>
        internal int TabIndex { get; set; }

        /// <summary>
        /// Gets the shape location of the legend.
        /// </summary>
        internal List<string> LevelOrderName { get; set; } = new List<string>();
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class LegendPageInfo
    {
        /// <summary>
        /// Display and actual text are stored separately and may differ.
        /// </summary>
        internal string DisplayText { get; set; }

        internal string ActualText { get; set; }

        internal string Fill { get; set; }

        /// <summary>
        /// All three rectangles are created on construction, so they are never null unless
        /// replaced.
        /// </summary>
        internal Rect Shape { get; set; } = new Rect();

        internal Rect Text { get; set; } = new Rect();

        internal Rect Rect { get; set; } = new Rect();

        /// <summary>
        /// Has no initializer, so this is null unless a gradient is assigned.
        /// </summary>
        internal GradientBounds GradientElement { get; set; }

        internal int TabIndex { get; set; }

        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        internal List<string> LevelOrderName { get; set; } = new List<string>();
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class BorderSetting
    {
        /// <summary>
        /// Gets the border color of the shape.
        /// </summary>
        internal string Color { get; set; } = "#808080";

        /// <summary>
        /// Gets the border width of the shape.
        /// </summary>
        internal double Width { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class DrilledItem
    {
        /// <summary>
        /// Gets the selected item.
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// Gets the drilled item.
        /// </summary>
        internal DataInfo Item { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class ItemColor
    {
        /// <summary>
        /// The fill stays null and the opacity 0 unless assigned.
        /// </summary>
        internal string Fill { get; set; }

        internal double Opacity { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class LevelValue
    {
        /// <summary>
        /// The level starts at 0.
        /// </summary>
        internal int Level { get; set; }

        /// <summary>
        /// The array has no initializer and stays null until assigned, so check it before indexing.
        /// </summary>
        internal string[] LevelText { get; set; }

        internal string Text { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class SelectionHighlightDetails
    {
        /// <summary>
        /// These are four separate lists, each starting empty. Nothing in this class keeps their
        /// lengths equal.
        /// </summary>
        internal List<string> ItemFillColor { get; set; } = new List<string>();

        internal List<double> ItemOpacity { get; set; } = new List<double>();

        internal List<string> ItemBorderColor { get; set; } = new List<string>();

        internal List<double> ItemBorderWidth { get; set; } = new List<double>();
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class ThemeStyle
    {
        /// <summary>
        /// Values not assigned by a theme stay null, or 0 for numbers without an initializer.
        /// </summary>
        internal string BackgroundColor { get; set; }

        internal string FontFamily { get; set; }

        internal string FontSize { get; set; }

        internal string SubTitleFontSize { get; set; }

        internal string FontWeight { get; set; }

        internal string TitleFontWeight { get; set; }

        internal string LabelFontFamily { get; set; }

        internal string LegendFontSize { get; set; }

        internal string LegendTextColor { get; set; }

        internal string LegendTitleColor { get; set; }

        internal string SubTitleFontColor { get; set; }

        internal string TitleFontColor { get; set; }

        internal string TooltipFillColor { get; set; }

        internal string TooltipFontColor { get; set; }

        internal string TooltipFontSize { get; set; }

        /// <summary>
        /// Text opacity defaults to 1, fully opaque.
        /// </summary>
        internal double TooltipTextOpacity { get; set; } = 1;

        /// <summary>
        /// Fill opacity has no initializer, so it is 0 unless a theme sets it.
        /// </summary>
        internal double TooltipFillOpacity { get; set; }

        /// <summary>
        /// The tooltip border width defaults to 0.5.
        /// </summary>
        internal double TooltipBorderWidth { get; set; } = 0.5;

        internal string TooltipBorderColor { get; set; }

        internal string LegendBorderColor { get; set; }

        /// <summary>
        /// Held as an int, unlike the other widths, so a fractional border width cannot be stored
        /// here.
        /// </summary>
        internal int LegendBorderWidth { get; set; }

        internal string LabelFontSize { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class SvgProperties
    {
        /// <summary>
        /// Both dimensions default to 0 until assigned.
        /// </summary>
        internal double Height { get; set; }

        internal double Width { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class TooltipPath
    {
        /// <summary>
        /// Stroke width and opacity default to 0, and the strings default to null.
        /// </summary>
        internal double StrokeWidth { get; set; }

        internal string Fill { get; set; }

        internal double Opacity { get; set; }

        internal string Stroke { get; set; }

        internal string Direction { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class TooltipTextSetting
    {
        /// <summary>
        /// Coordinates default to 0. The anchor and transform are held as plain strings.
        /// </summary>
        internal double X { get; set; }

        internal double Y { get; set; }

        internal string Anchor { get; set; }

        internal string Transform { get; set; }
    }

    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class TextSpan
    {
        /// <summary>
        /// Has no initializer, so it is null until set.
        /// </summary>
        internal string Text { get; set; }

        /// <summary>
        /// NaN marks an unset coordinate. NaN never compares equal, not even to itself, so test it
        /// with double.IsNaN rather than ==.
        /// </summary>
        internal double X { get; set; } = double.NaN;

        /// <summary>
        /// Uses the same NaN default as X.
        /// </summary>
        internal double DY { get; set; } = double.NaN;

        /// <summary>
        /// Defaults to an empty string, not null.
        /// </summary>
        internal string FontWeight { get; set; } = string.Empty;
    }
}
