/*
 * Lays out and draws a treemap's SVG legend as a Blazor component. RenderLegend raises
 * LegendRendering and clears all layout state. It then gathers entries from the color mappings, or
 * from palette or color-value data when none match, and places them into pages. DrawLegend then
 * builds the border, the title and the LegendItems for the current page. Default mode flows
 * symbols and labels into rows or columns, split across pages with arrows; Interactive mode builds
 * one bar segment per entry. ChangeNextPage, UpdateLegend and RenderInteractivePointer later
 * rebuild parts of this shared state, and BuildRenderTree emits the SVG group from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.Blazor.Internal;
using static Syncfusion.Blazor.TreeMap.Layout;

namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Represents treemap legend.
    /// </summary>
    public class TreeMapLegend : OwningComponentBase
    {
        /// <summary>
        /// Gets or sets the value of the TreeMap.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap TreeMap { get; set; }

        /// <summary>
        /// Separator used both to split and to rejoin label tokens in ProcessLegendText.
        /// </summary>
        private const string SPACE = " ";

        /// <summary>
        /// Legend entries gathered for one layout pass, in the order they are laid out.
        /// RenderLegend replaces the list, CalculateLegendItems appends to it, and
        /// FindPaletteLegendItems replaces it with a new list.
        /// </summary>
        private List<LegendItemInfo> legendCollection = new List<LegendItemInfo>();

        /// <summary>
        /// Pages of laid-out items, indexed by page number. In Default mode a page holds every item
        /// that fits the legend area; in Interactive mode each inner list holds exactly one
        /// segment.
        /// </summary>
        private List<List<LegendPageInfo>> pageCollection = new List<List<LegendPageInfo>>();

        /// <summary>
        /// Area covered by the items, relative to the legend group; the border, the title position
        /// and the paging positions are all derived from it.
        /// </summary>
        private Rect legendItemRect = new Rect();

        /// <summary>
        /// Label font, resolved in CalculateLegendBounds; used to measure and draw the item labels
        /// and the paging text.
        /// </summary>
        private FontSetting legendFont = new FontSetting();

        /// <summary>
        /// Outer legend rectangle built by RenderLegendBorder; null until the first DrawLegend, and
        /// BuildRenderTree omits it while null.
        /// </summary>
        private Border legendBorder;

        /// <summary>
        /// SVG transform applied to the whole legend group, built in RenderLegendBorder.
        /// </summary>
        private string translate = string.Empty;

        /// <summary>
        /// Title to draw, or null when there is no title text.
        /// </summary>
        private Title legendTitle;

        /// <summary>
        /// Interactive pointer to draw; null hides it.
        /// </summary>
        private LegendInfo pointerInfo = new LegendInfo();

        /// <summary>
        /// Page shown by a Default legend; ChangeNextPage keeps it between 0 and the last page
        /// index.
        /// </summary>
        private int currentPage = 0;

        /// <summary>
        /// Paging arrows and text; null unless a Default legend has more than one page.
        /// </summary>
        private PageInfo pagingInfo = null;

        /// <summary>
        /// Index of the newest page created by PageChanged; -1 before the first item is laid out,
        /// so after layout it is the last page index.
        /// </summary>
        private int page = -1;

        /// <summary>
        /// Gradient definitions emitted inside defs; legend fills refer to them by ID.
        /// </summary>
        private List<GradientBounds> gradientElement = new List<GradientBounds>();

        /// <summary>
        /// Counter that makes Interactive gradient IDs unique within one layout pass.
        /// </summary>
        private int gradientCount = 0;

        /// <summary>
        /// Aligned position of the border returned by GetLegendAlignment; used for the translate
        /// string and for RTL mirroring.
        /// </summary>
        private Rect legendTranslate = new Rect();

        /// <summary>
        /// Position plus one of the current "Others" entry in legendCollection, or 0 when none
        /// exists yet.
        /// </summary>
        private int otherIndex = 0;

        /// <summary>
        /// True for a horizontal Interactive legend whose position is Auto.
        /// </summary>
        internal bool IsPositionAutoChanged { get; set; } = false;

        /// <summary>
        /// Whether the last render showed the pointer, so hiding it triggers only one re-render.
        /// </summary>
        private bool pointerVisible = false;

        /// <summary>
        /// Items drawn by BuildRenderTree: the current page in Default mode, every segment in
        /// Interactive mode.
        /// </summary>
        internal List<LegendInfo> LegendItems { get; set; } = new List<LegendInfo>();

        /// <summary>
        /// Size of the full, untrimmed title text measured in the title font.
        /// </summary>
        internal SizeInfo LegendTitleSize = new SizeInfo();

        /// <summary>
        /// Element that last placed the pointer; hovering it again does no work.
        /// </summary>
        internal string PrevElementId { get; set; } = string.Empty;

        /// <summary>
        /// Culture-invariant comparisons for IDs, labels and keys.
        /// </summary>
        StringComparison comparison = StringComparison.InvariantCulture;

        /// <summary>
        /// Invariant culture for number-to-string conversions, so SVG coordinates use a dot as the
        /// decimal separator whatever the user's locale.
        /// </summary>
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Re-applies a selection to a legend item whose appearance was just recomputed. For each
        /// stored selection detail whose ID equals the item's ShapeID and whose Fill still equals
        /// the selection fill, the item's new border, fill and opacity are saved into the detail.
        /// The selection look is then put on the item, so SetLegendItemSetting can later restore
        /// the saved values. Mode chooses which border pair is swapped: StrokeColor/StrokeWidth for
        /// Default, ShapeBorder for Interactive. Nothing happens when SelectionSettings is null or
        /// no details are stored.
        /// </summary>
        private void MaintainLegendSelection(LegendInfo legendItem, LegendMode mode)
        {
            if (this.TreeMap.SelectionSettings != null && this.TreeMap.Renderer.HighlightSelection.LegendSelectionItemDetails.Count > 0)
            {
                for (var j = 0; j < this.TreeMap.Renderer.HighlightSelection.LegendSelectionItemDetails.Count; j++)
                {
                    var selectedItem = this.TreeMap.Renderer.HighlightSelection.LegendSelectionItemDetails[j];
                    // The Fill test picks details still showing the selection fill; after the swap
                    // below, the detail holds the item's own fill instead.
                    if (selectedItem.ID.Equals(legendItem.ShapeID, comparison) && selectedItem.Fill == this.TreeMap.SelectionSettings.Fill)
                    {
                        if (mode == LegendMode.Default)
                        {
                            // The item's border is saved into the detail before it is overwritten;
                            // a missing selection border gives an empty color and a width of 0.
                            selectedItem.BorderColor = legendItem.StrokeColor != null ? legendItem.StrokeColor : string.Empty;
                            selectedItem.BorderWidth = legendItem.StrokeWidth;
                            legendItem.StrokeColor = this.TreeMap.SelectionSettings.Border != null && !string.IsNullOrEmpty(this.TreeMap.SelectionSettings.Border.Color) ? this.TreeMap.SelectionSettings.Border.Color : string.Empty;
                            legendItem.StrokeWidth = this.TreeMap.SelectionSettings.Border != null ? this.TreeMap.SelectionSettings.Border.Width : 0;
                        }
                        else
                        {
                            selectedItem.BorderColor = legendItem.ShapeBorder.Color != null ? legendItem.ShapeBorder.Color : string.Empty;
                            selectedItem.BorderWidth = legendItem.ShapeBorder.Width;
                            legendItem.ShapeBorder.Color = this.TreeMap.SelectionSettings.Border != null && this.TreeMap.SelectionSettings.Border.Color != null ? this.TreeMap.SelectionSettings.Border.Color : string.Empty;
                            legendItem.ShapeBorder.Width = this.TreeMap.SelectionSettings.Border != null ? this.TreeMap.SelectionSettings.Border.Width : 0;
                        }
                        // Fill and opacity are swapped the same way in both modes; a null fill on
                        // either side becomes an empty string.
                        selectedItem.Fill = legendItem.Fill != null ? legendItem.Fill : string.Empty;
                        selectedItem.Opacity = legendItem.Opacity;
                        legendItem.Fill = this.TreeMap.SelectionSettings.Fill != null ? this.TreeMap.SelectionSettings.Fill : string.Empty;
                        legendItem.Opacity = this.TreeMap.SelectionSettings.Opacity;
                    }
                }
            }
        }

        /// <summary>
        /// To process level label values.
        /// </summary>
        /// <param name="text">Please pass the text values of a label.</param>
        private string ProcessLegendText(string text)
        {
            // Each space-separated token goes through FormatValue on its own and the results are
            // rejoined with single spaces. Both numbers of a range label such as "1000 - 2000"
            // therefore reach the formatter separately, as does the dash. Split keeps empty
            // tokens, so runs of spaces survive as empty formatted pieces between separators.
            var label = string.Empty;
            string[] labelList = text.Split(SPACE);
            for (int i = 0; i < labelList.Length; i++)
            {
                label += this.TreeMap.Renderer.Helper.FormatValue(labelList[i]);
                if (i != labelList.Length - 1)
                {
                    label += SPACE;
                }
            }

            return label;
        }

        /// <summary>
        /// Sets the border a legend item is drawn with from LegendSettings, then lets
        /// MaintainLegendSelection overlay any active selection. Default mode writes
        /// StrokeColor/StrokeWidth; Interactive mode writes ShapeBorder. The Interactive branch
        /// reads LegendSettings.ShapeBorder without a null check, so DrawLegend only calls this
        /// method when that setting exists.
        /// </summary>
        private void SetShapeBorderSetting(LegendInfo legendItem)
        {
            if (this.TreeMap.LegendSettings.Mode == LegendMode.Default)
            {
                // Width defaults to 1 and is replaced only by a non-zero ShapeBorder width, so a
                // configured width of 0 still draws a stroke of width 1.
                double borderWidth = 1;

                // For line and cross shapes the stroke color ends up as the item's own fill. For
                // every other shape it is the ShapeBorder color, or an empty string when there is
                // no ShapeBorder.
                var isShape = this.TreeMap.LegendSettings.Shape == LegendShape.HorizontalLine || this.TreeMap.LegendSettings.Shape == LegendShape.VerticalLine || this.TreeMap.LegendSettings.Shape == LegendShape.Cross;

                var borderColor = isShape ? string.IsNullOrEmpty(this.TreeMap.LegendSettings.Fill) ? "#000000" : this.TreeMap.LegendSettings.Fill : this.TreeMap.LegendSettings.ShapeBorder != null ? this.TreeMap.LegendSettings.ShapeBorder.Color : string.Empty;

                if (this.TreeMap.LegendSettings.ShapeBorder != null && this.TreeMap.LegendSettings.ShapeBorder.Width != 0)
                {
                    borderWidth = this.TreeMap.LegendSettings.ShapeBorder.Width;
                }
                legendItem.StrokeColor = isShape ? legendItem.Fill : borderColor != null ? borderColor : string.Empty;

                legendItem.StrokeWidth = borderWidth;

                // Runs after the base border is set, so the look saved for a selected item is this
                // newly computed border rather than an older one.
                MaintainLegendSelection(legendItem, LegendMode.Default);
            }
            else
            {
                legendItem.ShapeBorder.Color = this.TreeMap.LegendSettings.ShapeBorder.Color != null ? this.TreeMap.LegendSettings.ShapeBorder.Color : string.Empty;
                legendItem.ShapeBorder.Width = this.TreeMap.LegendSettings.ShapeBorder.Width;
                MaintainLegendSelection(legendItem, LegendMode.Interactive);
            }
        }

        /// <summary>
        /// Undoes the selection look on legend items. Each item whose ShapeID appears in the given
        /// details gets back the border, fill and opacity that MaintainLegendSelection stored
        /// there. Items without a matching ID keep their current look. As in
        /// MaintainLegendSelection, the mode decides which border pair is written.
        /// </summary>
        internal void SetLegendItemSetting(List<ItemInfo> legendSelectionItemDetails)
        {
            for (int i = 0; i < LegendItems.Count; i++)
            {
                int legendIndex = legendSelectionItemDetails.FindIndex(x => x.ID.Equals(LegendItems[i].ShapeID, comparison));
                if (legendIndex != -1)
                {
                    if (this.TreeMap.LegendSettings.Mode == LegendMode.Default)
                    {
                        LegendItems[i].StrokeColor = legendSelectionItemDetails[legendIndex].BorderColor != null ? legendSelectionItemDetails[legendIndex].BorderColor : string.Empty;
                        LegendItems[i].StrokeWidth = legendSelectionItemDetails[legendIndex].BorderWidth;
                    }
                    else
                    {
                        LegendItems[i].ShapeBorder.Color = legendSelectionItemDetails[legendIndex].BorderColor != null ? legendSelectionItemDetails[legendIndex].BorderColor : string.Empty;
                        LegendItems[i].ShapeBorder.Width = legendSelectionItemDetails[legendIndex].BorderWidth;
                    }
                    LegendItems[i].Fill = legendSelectionItemDetails[legendIndex].Fill != null ? legendSelectionItemDetails[legendIndex].Fill : string.Empty;
                    LegendItems[i].Opacity = legendSelectionItemDetails[legendIndex].Opacity;
                }
            }
        }

        /// <summary>
        /// Builds the title from LegendSettings.Title, or sets legendTitle to null so
        /// BuildRenderTree leaves it out. Each font property comes from TitleStyle when it exists
        /// and otherwise from the theme; the size falls back to the theme's subtitle size and then
        /// to 14px. This must run after legendItemRect is final. Its width plus 20, which matches
        /// the border width, limits the trimmed text, and the title is centered over the items 12
        /// above their top edge.
        /// </summary>
        private void RenderLegendTitle()
        {
            if (this.TreeMap.LegendSettings.Title != null && !string.IsNullOrEmpty(this.TreeMap.LegendSettings.Title.Text))
            {
                var titleFont = new FontSetting();
                var titlefontStyle = this.TreeMap.LegendSettings.TitleStyle;
                titleFont.FontStyle = titlefontStyle != null ? titlefontStyle.FontStyle : titleFont.FontStyle;
                titleFont.FontFamily = titlefontStyle != null ? titlefontStyle.FontFamily : this.TreeMap.Renderer.ThemeStyle.FontFamily;
                titleFont.FontWeight = titlefontStyle != null ? titlefontStyle.FontWeight : (!string.IsNullOrEmpty(this.TreeMap.Renderer.ThemeStyle.TitleFontWeight)) ? this.TreeMap.Renderer.ThemeStyle.TitleFontWeight : titleFont.FontWeight;
                titleFont.Opacity = titlefontStyle != null ? titlefontStyle.Opacity : titleFont.Opacity;
                titleFont.Color = titlefontStyle != null ? titlefontStyle.Color : this.TreeMap.Renderer.ThemeStyle.LegendTitleColor;
                titleFont.Size = titlefontStyle != null && !string.IsNullOrEmpty(titlefontStyle.Size) ? this.TreeMap.Renderer.Helper.SizeConverter(titlefontStyle.Size) : (!string.IsNullOrEmpty(this.TreeMap.Renderer.ThemeStyle.SubTitleFontSize) ? this.TreeMap.Renderer.ThemeStyle.SubTitleFontSize : "14px");
                // Handles a TitleStyle that exists but has an empty color, which the assignments
                // above would otherwise leave empty.
                titleFont.Color = string.IsNullOrEmpty(titleFont.Color) ? this.TreeMap.Renderer.ThemeStyle.LegendTitleColor : titleFont.Color;
                // LegendTitleSize keeps the size of the untrimmed text in the title font, while
                // the drawn text is trimmed to the border width.
                this.LegendTitleSize = this.TreeMap.Renderer.Helper.MeasureTextSize(this.TreeMap.LegendSettings.Title.Text, titleFont);
                var titleText = this.TreeMap.Renderer.Helper.TrimText(legendItemRect.Width + 20, this.TreeMap.LegendSettings.Title.Text, titleFont);
                legendTitle = new Title()
                {
                    Text = titleText,
                    Font = titleFont,
                    ID = this.TreeMap.Renderer.RenderID + "_LegendTitle",
                    X = legendItemRect.X + (legendItemRect.Width / 2),
                    Y = legendItemRect.Y - 12,
                };
            }
            else
            {
                legendTitle = null;
            }
        }

        /// <summary>
        /// Shows or hides the pointer that marks the legend entry matching the hovered treemap
        /// item. Hovering the same element again does nothing. A new item element with a matching
        /// entry places the pointer and re-renders. A non-item element, or an item without a
        /// matching entry, clears the pointer. The final check then re-renders once, and
        /// pointerVisible prevents further redundant renders.
        /// </summary>
        internal void RenderInteractivePointer(string elementId)
        {
            if (elementId.Contains("_Item_Index", comparison) && !this.PrevElementId.Equals(elementId, comparison))
            {
                if (LegendItems.Count > 0)
                {
                    // The render item index is read from the seventh underscore-separated part of
                    // the element ID and looked up in PanelRender.RenderItems.
                    DataInfo renderItem = this.TreeMap.Renderer.PanelRender.RenderItems.ElementAt(int.Parse(elementId.Split("_")[6]));

                    // When HighlightSelection exists it picks the matching entry. Otherwise the
                    // first entry whose LevelOrderName list holds the item's level order name is
                    // used. Either way, the entry must contain that name before the pointer is
                    // drawn.
                    var legendIndex = this.TreeMap.Renderer.HighlightSelection != null ? this.TreeMap.Renderer.HighlightSelection.GetLegendIndex(renderItem) : LegendItems.FindIndex(o => o.LevelOrderName.Contains(renderItem.LevelOrderName));

                    if (legendIndex != -1 && LegendItems[legendIndex].LevelOrderName.Contains(renderItem.LevelOrderName))
                    {
                        this.PrevElementId = elementId;
                        var location = new Rect();

                        // Uses the same orientation rule as CalculateLegendBounds. An explicit
                        // Orientation wins; otherwise Top or Bottom, or Auto in an area no wider
                        // than it is tall, gives Horizontal.
                        var orientation = this.TreeMap.LegendSettings.Orientation != LegendOrientation.Auto ? this.TreeMap.LegendSettings.Orientation : ((this.TreeMap.LegendSettings.Position == LegendPosition.Top || this.TreeMap.LegendSettings.Position == LegendPosition.Bottom) || (this.TreeMap.LegendSettings.Position == LegendPosition.Auto && this.TreeMap.Renderer.AvailableSize.Width <= this.TreeMap.Renderer.AvailableSize.Height) ? LegendOrientation.Horizontal : LegendOrientation.Vertical);

                        // The pointer tip sits on an edge of the entry's segment. Horizontally it
                        // is centered on the top edge, or the bottom edge with InvertedPointer;
                        // vertically it is centered on the right edge, or the left edge with
                        // InvertedPointer. A horizontal segment at (100, 20) sized 40x25 puts the
                        // tip at (120, 20), or at (120, 45) when inverted.
                        if (orientation == LegendOrientation.Horizontal)
                        {
                            location.X = LegendItems[legendIndex].ShapeLocation.X + (LegendItems[legendIndex].ShapeLocation.Width / 2);
                            location.Y = this.TreeMap.LegendSettings.InvertedPointer ? LegendItems[legendIndex].ShapeLocation.Y + LegendItems[legendIndex].ShapeLocation.Height : LegendItems[legendIndex].ShapeLocation.Y;
                        }
                        else if (orientation == LegendOrientation.Vertical)
                        {
                            location.X = this.TreeMap.LegendSettings.InvertedPointer ? LegendItems[legendIndex].ShapeLocation.X : LegendItems[legendIndex].ShapeLocation.X + LegendItems[legendIndex].ShapeLocation.Width;
                            location.Y = LegendItems[legendIndex].ShapeLocation.Y + (LegendItems[legendIndex].ShapeLocation.Height / 2);
                        }
                        BorderSetting shapeBorder = new BorderSetting();
                        if (this.TreeMap.LegendSettings.ShapeBorder != null)
                        {
                            shapeBorder.Color = this.TreeMap.LegendSettings.ShapeBorder.Color != null ? this.TreeMap.LegendSettings.ShapeBorder.Color : string.Empty;
                            shapeBorder.Width = this.TreeMap.LegendSettings.ShapeBorder.Width;
                        }

                        var pointerElement = this.TreeMap.Renderer.Helper.DrawInteractivePointer(location);

                        this.pointerInfo = new LegendInfo()
                        {
                            Fill = LegendItems[legendIndex].Fill,
                            ShapeBorder = shapeBorder,
                            Path = pointerElement
                        };
                        // The pointer uses the entry's fill unless HighlightSettings exist; in
                        // that case it uses their fill, or an empty string.
                        if (this.TreeMap.HighlightSettings != null)
                        {
                            this.pointerInfo.Fill = this.TreeMap.HighlightSettings.Fill != null ? this.TreeMap.HighlightSettings.Fill : string.Empty;
                        }

                        pointerVisible = true;
                        this.StateHasChanged();
                    }
                    else if (!this.PrevElementId.Equals(elementId, comparison))
                    {
                        // The hovered item has no legend entry, so the previous element is
                        // forgotten and the pointer dropped; the check at the end re-renders once.
                        this.PrevElementId = string.Empty;
                        pointerInfo = null;
                    }
                }
            }
            else if (!elementId.Contains("_Item_Index", comparison) && !string.IsNullOrEmpty(this.PrevElementId))
            {
                // Moving off item elements after a pointer was shown resets the state the same
                // way.
                this.PrevElementId = string.Empty;
                pointerInfo = null;
            }
            // Re-renders only on the transition from visible to hidden, so repeated clears cost
            // nothing.
            if (pointerInfo == null && pointerVisible)
            {
                pointerVisible = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Builds LegendItems for one page of a Default-mode legend; an out-of-range page or
        /// Interactive mode leaves everything unchanged. Each item takes its text and positions
        /// from pageCollection and its border from SetShapeBorderSetting. DrawSymbol supplies its
        /// symbol, and the LegendItemRendering event may change it. When the legend has more than
        /// one page, the paging arrows and the "current/total" text are built too. The method reads
        /// legendBorder and legendTranslate, so RenderLegendBorder must run first.
        /// </summary>
        private async System.Threading.Tasks.Task DrawLegendItem(int currentpage)
        {
            if (currentpage >= 0 && currentpage < pageCollection.Count && this.TreeMap.LegendSettings.Mode != LegendMode.Interactive)
            {
                LegendItems = new List<LegendInfo>();
                for (int j = 0; j < pageCollection[currentpage].Count; j++)
                {
                    var item = pageCollection[currentpage][j];

                    // ProcessLegendText formats the label only when the treemap has a Format. With
                    // grouping separators disabled, every comma is then stripped, so "1,000 -
                    // 2,000" becomes "1000 - 2000".
                    var legendText = string.IsNullOrEmpty(this.TreeMap.Format) ? item.DisplayText : ProcessLegendText(item.DisplayText);
                    if (!this.TreeMap.EnableGroupingSeparator)
                    {
                        legendText = legendText.Replace(",", string.Empty, comparison);
                    }

                    // Text that would run past the border's right side is limited to the border
                    // width minus its start X minus 5; other text keeps its measured width. With a
                    // border width of 200, text at X=150 that is 80 wide would end at 230, so it
                    // is trimmed to 45.
                    double width = legendBorder.Width < item.Text.X + item.Text.Width ? legendBorder.Width - item.Text.X - 5 : item.Text.Width;

                    var trimLegendText = this.TreeMap.Renderer.Helper.TrimText(width, legendText, legendFont);

                    // IDs use the index within the page, so they restart at 0 on every page. Width
                    // holds the full label's measured width, while TextTrim is what
                    // BuildRenderTree draws.
                    LegendInfo legendItem = new LegendInfo()
                    {
                        ID = this.TreeMap.Renderer.RenderID + "_Legend_Index_" + j.ToString(),
                        ShapeID = this.TreeMap.Renderer.RenderID + "_Legend_Shape_Index_" + j.ToString(),
                        Text = legendText,
                        TextTrim = trimLegendText,
                        Width = this.TreeMap.Renderer.Helper.MeasureTextSize(legendText, legendFont).Width,
                        TextID = this.TreeMap.Renderer.RenderID + "_Legend_Text_Index_" + j.ToString(),
                        TextLocation = new Rect { X = item.Text.X, Y = item.Text.Y, Height = item.Text.Height, Width = item.Text.Width },
                        Fill = item.Fill,
                        Opacity = this.TreeMap.LegendSettings.Opacity,
                        LevelOrderName = item.LevelOrderName,
                    };
                    // The border must be set before DrawSymbol and the rendering event. The event
                    // is given the border the item is drawn with (StrokeColor and StrokeWidth).
                    SetShapeBorderSetting(legendItem);

                    // A fresh rectangle is used so that RTL mirroring does not change the Shape
                    // rectangle stored in pageCollection.
                    var shapeRect = new Rect { X = item.Shape.X, Y = item.Shape.Y, Height = item.Shape.Height, Width = item.Shape.Width };

                    if (this.TreeMap.IsRtlEnabled())
                    {
                        this.DefaultLegendRtlLocation(item, legendItem, shapeRect);
                    }
                    // BuildRenderTree draws circles from RX, RY, CX and CY, images from
                    // ShapeLocation and other shapes from Path. Nothing else in this method sets
                    // those fields, so the symbol's geometry is left to this helper. It receives
                    // the page rectangle, the configured shape size and the shape kind.
                    this.TreeMap.Renderer.Helper.DrawSymbol(legendItem, shapeRect, this.TreeMap.LegendSettings.ShapeWidth, this.TreeMap.LegendSettings.ShapeHeight, this.TreeMap.LegendSettings.Shape);

                    // The event receives the appearance already decided, including any selection
                    // overlay. Whatever the handler leaves in Fill, ImageUrl and ShapeBorder
                    // replaces the item's values; opacity is not exposed to the handler.
                    var legendEvents = new LegendItemRenderingEventArgs()
                    {
                        Fill = legendItem.Fill,
                        ImageUrl = legendItem.ImageUrl,
                        Shape = this.TreeMap.LegendSettings.Shape,
                        ShapeBorder = new LegendShapeBorder()
                        {
                            Color = legendItem.StrokeColor,
                            Width = legendItem.StrokeWidth,
                        }
                    };

                    await SfBaseUtils.InvokeEvent<LegendItemRenderingEventArgs>(this.TreeMap.Events?.LegendItemRendering, legendEvents);

                    legendItem.Fill = legendEvents.Fill;
                    legendItem.ImageUrl = legendEvents.ImageUrl;
                    legendItem.StrokeColor = legendEvents.ShapeBorder.Color;
                    legendItem.StrokeWidth = legendEvents.ShapeBorder.Width;
                    LegendItems.Add(legendItem);
                }

                // page holds the index of the last page built by CalculateLegendBounds, so a
                // non-zero value here means at least two pages and calls for paging controls.
                if (page != 0)
                {
                    // Example with a border width of 200, three pages and current page 0: the text
                    // is "1/3". If it measures 20 wide, the left arrow's center is at 200/2 - 10 -
                    // 15 = 75 and the right one's at 125, both 12.5 below the item area. Each
                    // arrow is an outward-pointing triangle 10 wide and 10 tall with a 20x20 hit
                    // rectangle centered on it. The text is centered at 125 - 10 - 15 = 100, the
                    // middle of the border.
                    var message = (currentpage + 1).ToString(culture) + "/" + pageCollection.Count.ToString(culture);
                    var textSize = this.TreeMap.Renderer.Helper.MeasureTextSize(message, legendFont);
                    var leftPageX = legendBorder.Width / 2 - (textSize.Width / 2) - 15;
                    var rightPageX = legendBorder.Width / 2 + (textSize.Width / 2) + 15;
                    var pY = legendItemRect.Y + legendItemRect.Height + 12.5;
                    var rightPagePath = " M " + (rightPageX + 5).ToString(culture) + " " + pY.ToString(culture) + " L " + (rightPageX - 5).ToString(culture) + " " + (pY - 5).ToString(culture) + " L " + (rightPageX - 5).ToString(culture) + " " + (pY + 5).ToString(culture) + " z ";
                    var leftPagePath = " M " + (leftPageX - 5).ToString(culture) + " " + pY.ToString(culture) + " L " + (leftPageX + 5).ToString(culture) + " " + (pY - 5).ToString(culture) + " L " + (leftPageX + 5).ToString(culture) + " " + (pY + 5).ToString(culture) + " z ";
                    var index = pageCollection.Last().Last().TabIndex;
                    // Arrows at either end of the range get tab index -1 and opacity 0.3. On the
                    // first page the left arrow is dimmed and cannot take focus, and on the last
                    // page the right one.
                    pagingInfo = new PageInfo()
                    {
                        LeftPagePath = leftPagePath,
                        LeftPage = new Rect() { X = leftPageX - 10, Y = pY - 10, Width = 20, Height = 20 },
                        RightPagePath = rightPagePath,
                        RightPage = new Rect() { X = rightPageX - 10, Y = pY - 10, Width = 20, Height = 20 },
                        PageText = new Title()
                        {
                            Text = message,
                            ID = this.TreeMap.Renderer.RenderID + "_Paging_Text",
                            X = rightPageX - (textSize.Width / 2) - 15,
                            Y = pY + (textSize.Height / 4),
                            Font = legendFont
                        },
                        LeftTabIndex = (currentpage + 1) == 1 ? -1 : 0,
                        RightTabIndex = (currentpage + 1) == pageCollection.Count ? -1 : 0,
                        RightArrowOpacity = (currentpage + 1) == pageCollection.Count ? 0.3 : 1,
                        LeftArrowOpacity = (currentpage + 1) == 1 ? 0.3 : 1
                    };
                    this.TreeMap.Renderer.ElementIndex = pagingInfo.RightTabIndex;
                }
            }
        }

        /// <summary>
        /// Mirrors a Default-mode item horizontally inside the legend border for right-to-left
        /// layouts. The legendTranslate.X terms cancel out. The shape center becomes border.X +
        /// border.Width - 5 minus the shape's distance from the border's left edge. The text start
        /// also subtracts the text width, so the text ends where it would otherwise have started.
        /// With border X=0 and width 200, shape X=20, text X=35 and text width 50, the shape moves
        /// to 175 and the text to 110.
        /// </summary>
        private void DefaultLegendRtlLocation(LegendPageInfo item, LegendInfo legendItem, Rect shapeRect)
        {
            var size = this.TreeMap.Renderer.Helper.MeasureTextSize(legendItem.Text, legendFont);
            shapeRect.X = legendTranslate.X + legendBorder.X + legendBorder.Width - (legendTranslate.X + 5) - Math.Abs(legendBorder.X - item.Shape.X);
            legendItem.TextLocation.X = legendTranslate.X + legendBorder.X + legendBorder.Width - (legendTranslate.X + size.Width + 5) - Math.Abs(legendBorder.X - item.Text.X);
        }

        /// <summary>
        /// Computes the legend's outer rectangle around legendItemRect and the transform that moves
        /// it into place. The border pads the item area by 10 on each side and adds the height of
        /// the trimmed title, measured in the legend font, on top. Height gets 20 plus the title
        /// height, except for a vertical Interactive legend at Left or Right with no border width.
        /// A Default legend with several pages gets another 10 for paging. Items at (10, 30) sized
        /// 100x50 with a 16-high title give a 120x86 border at (0, 4), or 120x96 with paging.
        /// </summary>
        private void RenderLegendBorder()
        {
            var helper = this.TreeMap.Renderer.Helper;
            var title = this.TreeMap.Renderer.Helper.TrimText(legendItemRect.Width + 20, this.TreeMap.LegendSettings.Title != null ? this.TreeMap.LegendSettings.Title.Text : string.Empty, legendFont);
            var titleHeight = this.TreeMap.Renderer.Helper.MeasureTextSize(title, legendFont);
            legendBorder = new Border()
            {
                ID = this.TreeMap.Renderer.RenderID + "_Legend_Border",
                X = legendItemRect.X - 10,
                Y = legendItemRect.Y - 10 - titleHeight.Height,
                Width = legendItemRect.Width + 20 + 0,
                Height = legendItemRect.Height + ((this.TreeMap.LegendSettings.Position == LegendPosition.Left || this.TreeMap.LegendSettings.Position == LegendPosition.Right) && (this.TreeMap.LegendSettings.Orientation == LegendOrientation.Vertical && this.TreeMap.LegendSettings.Mode == LegendMode.Interactive && this.TreeMap.LegendSettings.Border.Width <= 0) ? 0 : (20 + titleHeight.Height)) + (this.TreeMap.LegendSettings.Mode == LegendMode.Interactive ? 0 : (page != 0 ? 10 : 0)),
                Fill = this.TreeMap.LegendSettings.Background,
                StrokeWidth = this.TreeMap.LegendSettings.Border != null ? this.TreeMap.LegendSettings.Border.Width : this.TreeMap.Renderer.ThemeStyle.LegendBorderWidth,
                Stroke = this.TreeMap.LegendSettings.Border != null && !string.IsNullOrEmpty(this.TreeMap.LegendSettings.Border.Color) ? this.TreeMap.LegendSettings.Border.Color : (!string.IsNullOrEmpty(this.TreeMap.Renderer.ThemeStyle.LegendBorderColor) ? this.TreeMap.Renderer.ThemeStyle.LegendBorderColor : "#808080")
            };

            // GetLegendAlignment returns where the border should sit. The transform shifts the
            // whole legend group by the difference from the border's own origin, so every child
            // keeps coordinates relative to the item layout. A border at (0, 4) with an aligned
            // spot of (300, 50) gives translate( 300 46 ).
            legendTranslate = this.TreeMap.Renderer.Helper.GetLegendAlignment(legendBorder.Width, legendBorder.Height);
            translate = "translate( " + (legendTranslate.X - legendBorder.X).ToString(culture) + " " + (legendTranslate.Y - legendBorder.Y).ToString(culture) + " )";
        }

        /// <summary>
        /// Collects legend entries and lays them out into pageCollection, also resolving legendFont
        /// and legendItemRect. Entries come from the color mappings first. Palette or color-value
        /// data is used only when that produced none and a palette or ColorValuePath is set. The
        /// method appends to the fields it fills, so RenderLegend clears them beforehand. Nothing
        /// is laid out when there is no Renderer or no entry.
        /// </summary>
        private void CalculateLegendBounds()
        {
            if (this.TreeMap.Renderer != null)
            {
                FindColorMappingLegendItems(this.TreeMap.Renderer.DataCollection);
                if ((this.TreeMap.Palette != null && this.TreeMap.Palette.Length != 0) || !string.IsNullOrEmpty(this.TreeMap.ColorValuePath))
                {
                    if (legendCollection.Count == 0)
                    {
                        FindPaletteLegendItems(this.TreeMap.Renderer.DataCollection);
                    }
                }
                var helper = this.TreeMap.Renderer.Helper;
                var legendStyle = this.TreeMap.LegendSettings.TextStyle;
                // Each font property comes from TextStyle when it is given and non-empty,
                // otherwise from the theme, otherwise from the FontSetting default. Opacity is
                // taken from TextStyle whenever TextStyle exists.
                legendFont.FontStyle = legendStyle != null && !string.IsNullOrEmpty(legendStyle.FontStyle) ? legendStyle.FontStyle : legendFont.FontStyle;
                legendFont.FontFamily = legendStyle != null && !string.IsNullOrEmpty(legendStyle.FontFamily) ? legendStyle.FontFamily : this.TreeMap.Renderer.ThemeStyle.FontFamily;
                legendFont.FontWeight = legendStyle != null && !string.IsNullOrEmpty(legendStyle.FontWeight) ? legendStyle.FontWeight : (!string.IsNullOrEmpty(this.TreeMap.Renderer.ThemeStyle.FontWeight) ? this.TreeMap.Renderer.ThemeStyle.FontWeight : legendFont.FontWeight);
                legendFont.Opacity = legendStyle != null ? legendStyle.Opacity : legendFont.Opacity;
                legendFont.Color = legendStyle != null && !string.IsNullOrEmpty(legendStyle.Color) ? legendStyle.Color : this.TreeMap.Renderer.ThemeStyle.LegendTextColor;
                legendFont.Size = legendStyle != null && !string.IsNullOrEmpty(legendStyle.Size) ? this.TreeMap.Renderer.Helper.SizeConverter(legendStyle.Size) : (!string.IsNullOrEmpty(this.TreeMap.Renderer.ThemeStyle.LegendFontSize) ? this.TreeMap.Renderer.ThemeStyle.LegendFontSize : legendFont.Size);

                if (legendCollection.Count > 0)
                {
                    var orientation = this.TreeMap.LegendSettings.Orientation != LegendOrientation.Auto ? this.TreeMap.LegendSettings.Orientation : ((this.TreeMap.LegendSettings.Position == LegendPosition.Top || this.TreeMap.LegendSettings.Position == LegendPosition.Bottom) || (this.TreeMap.LegendSettings.Position == LegendPosition.Auto && this.TreeMap.Renderer.AvailableSize.Width <= this.TreeMap.Renderer.AvailableSize.Height) ? LegendOrientation.Horizontal : LegendOrientation.Vertical);

                    // Written to the legend registered on the treemap: true only for a horizontal
                    // Interactive legend whose position is Auto.
                    this.TreeMap.TreeMapLegend.IsPositionAutoChanged = orientation == LegendOrientation.Horizontal && this.TreeMap.LegendSettings.Mode == LegendMode.Interactive && this.TreeMap.LegendSettings.Position == LegendPosition.Auto;

                    // A width or height containing "%" is a share of AvailableSize: a converted 50
                    // with an available width of 800 gives 400. Any other non-empty value is an
                    // absolute size after SizeConverter. An empty value yields -1, which each mode
                    // replaces with its own default.
                    double legendWidth = (!string.IsNullOrEmpty(this.TreeMap.LegendSettings.Width) && this.TreeMap.LegendSettings.Width.Contains("%", comparison)) ? ((this.TreeMap.Renderer.AvailableSize.Width / 100) * double.Parse(this.TreeMap.Renderer.Helper.SizeConverter(this.TreeMap.LegendSettings.Width))) : string.IsNullOrEmpty(this.TreeMap.LegendSettings.Width) ? -1 : double.Parse(this.TreeMap.Renderer.Helper.SizeConverter(this.TreeMap.LegendSettings.Width));

                    double legendHeight = (!string.IsNullOrEmpty(this.TreeMap.LegendSettings.Height) && this.TreeMap.LegendSettings.Height.Contains("%", comparison)) ? ((this.TreeMap.Renderer.AvailableSize.Height / 100) * double.Parse(this.TreeMap.Renderer.Helper.SizeConverter(this.TreeMap.LegendSettings.Height))) : string.IsNullOrEmpty(this.TreeMap.LegendSettings.Height) ? -1 : double.Parse(this.TreeMap.Renderer.Helper.SizeConverter(this.TreeMap.LegendSettings.Height));

                    var titleSize = new SizeInfo();
                    if (this.TreeMap.LegendSettings.Title != null && !string.IsNullOrEmpty(this.TreeMap.LegendSettings.Title.Text))
                    {
                        titleSize = this.TreeMap.Renderer.Helper.MeasureTextSize(this.TreeMap.LegendSettings.Title.Text, legendFont);
                    }
                    double maxTextWidth = 0;
                    double maxTextHeight = 0;
                    double startX = 0;
                    double textStartX = 0;
                    double startY = 0;
                    double textStartY = 0;
                    double columnLocationX = 0;
                    double columnLocationY = 0;
                    // The shape size is fixed for the whole layout. startX/startY hold the current
                    // shape center and textStartX/textStartY the current text origin.
                    // columnLocationX/Y remember the first item's position so that each new page
                    // starts there.
                    double shapeNewWidth = this.TreeMap.LegendSettings.ShapeWidth;
                    double shapeNewHeight = this.TreeMap.LegendSettings.ShapeHeight;
                    List<Rect> shapeLocation = new List<Rect>();
                    List<Rect> textLocation = new List<Rect>();

                    double maxLocationX = 0;
                    double maxLocationY = 0;

                    if (this.TreeMap.LegendSettings.Mode == LegendMode.Default)
                    {
                        // In Default mode an unset size lets the legend use the whole treemap area
                        // before it wraps or pages.
                        legendWidth = legendWidth < 0 ? this.TreeMap.Renderer.AreaRect.Width : legendWidth;

                        legendHeight = legendHeight < 0 ? this.TreeMap.Renderer.AreaRect.Height : legendHeight;

                        // index counts the items on the current page and indexes
                        // shapeLocation/textLocation, which hold only that page's positions; all
                        // three reset when a new page starts.
                        var index = 0;
                        for (int i = 0; i < legendCollection.Count; i++)
                        {
                            // The first item creates page 0, moving page from -1 to 0.
                            if (pageCollection.Count == 0)
                            {
                                this.PageChanged();
                            }
                            var textSize = this.TreeMap.Renderer.Helper.MeasureTextSize(legendCollection[i].LegendName, legendFont);
                            maxTextWidth = Math.Max(maxTextWidth, textSize.Width);
                            // The first shape center is 10 plus half the shape width from the
                            // left. From the top it is 10 plus the title height plus half the
                            // shape height, or a quarter of the text height when the text is
                            // taller.
                            if (i == 0)
                            {
                                columnLocationX = startX = textStartX = 10 + (shapeNewWidth / 2);
                                columnLocationY = startY = textStartY = 10 + (titleSize.Height) + (shapeNewHeight > textSize.Height ? shapeNewHeight / 2 : textSize.Height / 4);
                            }
                            else
                            {
                                var columnShapeSize = textSize.Height > shapeNewHeight ? textSize.Height : shapeNewHeight;

                                // In horizontal flow the next shape follows the previous text
                                // after a gap of 10 plus one shape width. If padding plus text
                                // would pass legendWidth, a new row starts 10 below the lower of
                                // the previous text and shape bottom, at the page's first shape X.
                                // If that row would pass legendHeight, a new page starts at the
                                // first item's position. With shape width 10, padding 8 and
                                // 40-wide texts, item 0's text spans 28 to 68, so item 1's shape
                                // center is 83 and its text starts at 96.
                                if (orientation == LegendOrientation.Horizontal)
                                {
                                    var newLocationX = (textLocation[index - 1].X + textLocation[index - 1].Width + 10 + shapeNewWidth);
                                    if ((newLocationX + this.TreeMap.LegendSettings.ShapePadding + textSize.Width) > legendWidth)
                                    {
                                        var location = (textLocation[index - 1].Y > (shapeLocation[index - 1].Y + (shapeNewHeight / 2)) ? textLocation[index - 1].Y : (shapeLocation[index - 1].Y + (shapeNewHeight / 2))) + 10;
                                        if (location + columnShapeSize > legendHeight)
                                        {
                                            startX = columnLocationX;
                                            startY = columnLocationY;
                                            shapeLocation = new List<Rect>();
                                            textLocation = new List<Rect>();
                                            this.PageChanged();
                                            index = 0;
                                        }
                                        else
                                        {
                                            startX = shapeLocation[0].X;
                                            startY = location + (columnShapeSize / 2);
                                        }
                                    }
                                    else
                                    {
                                        startX = newLocationX - (shapeNewWidth / 2);
                                        startY = shapeLocation[index - 1].Y;
                                    }
                                }
                                else
                                {
                                    // In vertical flow the next shape goes 10 below the lower of
                                    // the previous text Y and shape bottom. If that passes
                                    // legendHeight, a new column starts right of the previous text
                                    // by the widest text so far plus 10, at the Y of the page's
                                    // first shape. If that column would pass legendWidth, a new
                                    // page starts at the first item's position.
                                    var location = ((textLocation[index - 1].Y > (shapeLocation[index - 1].Y + (this.TreeMap.LegendSettings.ShapeHeight / 2))) ? textLocation[index - 1].Y : (shapeLocation[index - 1].Y + (this.TreeMap.LegendSettings.ShapeHeight / 2)));
                                    if (location + 10 + columnShapeSize > legendHeight)
                                    {
                                        var newLocationX = textLocation[index - 1].X + maxTextWidth + 10;
                                        if ((newLocationX + this.TreeMap.LegendSettings.ShapePadding + textSize.Width) > legendWidth)
                                        {
                                            startX = columnLocationX;
                                            startY = columnLocationY;
                                            shapeLocation = new List<Rect>();
                                            textLocation = new List<Rect>();
                                            this.PageChanged();
                                            index = 0;
                                        }
                                        else
                                        {
                                            startX = newLocationX + (this.TreeMap.LegendSettings.ShapeWidth / 2);
                                            startY = shapeLocation[0].Y;
                                        }
                                    }
                                    else
                                    {
                                        startX = shapeLocation[index - 1].X;
                                        startY = location + 10 + (this.TreeMap.LegendSettings.ShapeHeight / 2);
                                    }
                                }
                            }
                            // The text starts half a shape width right of the shape center plus
                            // ShapePadding. Its Y is a quarter of the text height below the shape
                            // center.
                            textStartX = startX + (shapeNewWidth / 2) + this.TreeMap.LegendSettings.ShapePadding;
                            textStartY = startY + (textSize.Height / 4);

                            shapeLocation.Add(new Rect() { X = startX, Y = startY });
                            textLocation.Add(new Rect() { X = textStartX, Y = textStartY, Height = textSize.Height / 2, Width = textSize.Width });

                            // Shape and Text are stored 5 higher than the computed positions. Rect
                            // is the item's bounding box, from the shape's left edge to the end of
                            // the text. Its top is the higher of the shape top and textStartY
                            // minus the text height, and its height is the larger of the shape and
                            // text heights. Only the first page's boxes size the legend.
                            var item = new LegendPageInfo()
                            {
                                DisplayText = legendCollection[i].LegendName,
                                Shape = new Rect { X = startX, Y = startY - 5 },
                                Text = new Rect() { X = textStartX, Y = textStartY - 5, Height = textSize.Height / 2, Width = textSize.Width },
                                Fill = legendCollection[i].LegendFill,
                                LevelOrderName = legendCollection[i].LevelOrderName,
                                Rect = new Rect()
                                {
                                    X = (shapeLocation[index].X - (shapeNewWidth / 2)),
                                    Y = shapeLocation[index].Y - (shapeNewHeight / 2) < textStartY - textSize.Height ? shapeLocation[index].Y - (shapeNewHeight / 2) : textStartY - textSize.Height,
                                    Width = Math.Abs((shapeLocation[index].X - (shapeNewWidth / 2)) - (textStartX + textSize.Width)),
                                    Height = shapeNewHeight > textSize.Height ? shapeNewHeight : textSize.Height,
                                },
                            };
                            this.TreeMap.Renderer.ElementIndex = item.TabIndex;

                            // page is always the newest page, so each item goes onto the page
                            // currently being filled.
                            pageCollection[page].Add(item);

                            index++;
                        }

                        // The legend is sized from the first page only. It uses the farthest right
                        // and bottom edges of that page's boxes, measured from the first box's
                        // corner and capped by legendWidth/legendHeight. Later pages are drawn in
                        // the same area.
                        var firstPage = pageCollection.FirstOrDefault();

                        for (int i = 0; i < firstPage.Count; i++)
                        {
                            if (i == 0)
                            {
                                columnLocationX = firstPage[i].Rect.X;
                                columnLocationY = firstPage[i].Rect.Y;
                            }
                            maxLocationX = Math.Max(maxLocationX, Math.Abs(columnLocationX - (firstPage[i].Rect.X + firstPage[i].Rect.Width)));
                            maxLocationY = Math.Max(maxLocationY, Math.Abs(columnLocationY - (firstPage[i].Rect.Y + firstPage[i].Rect.Height)));
                        }
                        legendWidth = maxLocationX < legendWidth ? maxLocationX : legendWidth;
                        legendHeight = maxLocationY < legendHeight ? maxLocationY : legendHeight;

                        legendItemRect = new Rect
                        {
                            X = firstPage[0].Rect.X,
                            Y = firstPage[0].Rect.Y,
                            Width = legendWidth,
                            Height = legendHeight,
                        };
                    }
                    else
                    {
                        // Interactive mode draws entries as adjacent bar segments. Horizontal:
                        // each segment gets an equal share of the width (the area width when
                        // unset), with a height of 25 when unset. Vertical: the width is 25 when
                        // unset, and each segment gets an equal share of the height. When that
                        // height is unset and the legend sits Left or Right, 10 is taken off each
                        // share. Four entries across a 400-wide area give 100x25 segments.
                        var legendItemWidth = orientation == LegendOrientation.Horizontal ? (legendWidth < 0 ? this.TreeMap.Renderer.AreaRect.Width / legendCollection.Count : legendWidth / legendCollection.Count) : (legendWidth < 0 ? 25 : legendWidth);
                        var legendItemHeight = orientation == LegendOrientation.Horizontal ? (legendHeight < 0 ? 25 : legendHeight) : (legendHeight < 0 ? this.TreeMap.Renderer.AreaRect.Height / legendCollection.Count - (this.TreeMap.LegendSettings.Position == LegendPosition.Left || this.TreeMap.LegendSettings.Position == LegendPosition.Right ? 10 : 0) : legendHeight / legendCollection.Count);
                        // startX/startY are advanced before each segment is placed, so the first
                        // segment starts one segment size from the origin rather than at it.
                        startY = titleSize.Height + 10;
                        double startLocationX = 0;
                        double startLocationY = 0;
                        var textSize = titleSize;

                        for (int i = 0; i < legendCollection.Count; i++)
                        {
                            startX = orientation == LegendOrientation.Horizontal ? startX + legendItemWidth : startX;
                            startY = orientation == LegendOrientation.Horizontal ? startY : startY + legendItemHeight;
                            string legendText = legendCollection[i].LegendName;
                            // Auto measures the full label, Trim shortens it to the segment width
                            // (40 for vertical legends) before measuring, and any other display
                            // mode leaves the label empty.
                            if (this.TreeMap.LegendSettings.LabelDisplayMode == LabelIntersectAction.Auto)
                            {
                                textSize = this.TreeMap.Renderer.Helper.MeasureTextSize(legendText, legendFont);
                            }
                            else if (this.TreeMap.LegendSettings.LabelDisplayMode == LabelIntersectAction.Trim)
                            {
                                legendText = this.TreeMap.Renderer.Helper.TrimText(orientation == LegendOrientation.Horizontal ? legendItemWidth : 40, legendText, legendFont);

                                textSize = this.TreeMap.Renderer.Helper.MeasureTextSize(legendText, legendFont);
                            }
                            else
                            {
                                legendText = string.Empty;
                            }

                            maxTextHeight = Math.Max(maxTextHeight, textSize.Height);
                            maxTextWidth = Math.Max(maxTextWidth, textSize.Width);

                            // With Auto label position, labels sit centered under a horizontal
                            // bar, 12 plus half the text height below it; otherwise they sit 12
                            // above. For a vertical bar, Auto labels sit to the left, centered 12
                            // plus half their width away; otherwise they sit to the right. A label
                            // with no size keeps the previous text position.
                            if (textSize.Width > 0 && textSize.Height > 0)
                            {
                                if (orientation == LegendOrientation.Horizontal)
                                {
                                    textStartX = startX + (legendItemWidth / 2);
                                    textStartY = ((this.TreeMap.LegendSettings.LabelPosition == LegendLabelPosition.Auto) ? (startY + legendItemHeight + (textSize.Height / 2) + 12) : startY - 12);
                                }
                                else
                                {
                                    textStartX = (this.TreeMap.LegendSettings.LabelPosition == LegendLabelPosition.Auto) ? startX - (textSize.Width / 2) - 12 : startX + legendItemWidth + (textSize.Width / 2) + 12;
                                    textStartY = startY + (legendItemHeight / 2) + (textSize.Height / 4);
                                }
                            }
                            // The first segment fixes the legend's top-left corner, moved outward
                            // to include labels placed left of or above the bars.
                            if (i == 0)
                            {
                                startLocationX = orientation == LegendOrientation.Horizontal ? startX : (this.TreeMap.LegendSettings.LabelPosition == LegendLabelPosition.Auto ? textStartX - (textSize.Width / 2) : startX);
                                startLocationY = orientation == LegendOrientation.Horizontal ? (this.TreeMap.LegendSettings.LabelPosition == LegendLabelPosition.Auto ? startY : textStartY - (textSize.Height / 2)) : startY;
                            }
                            // After the last segment the full extent is known. Horizontal width
                            // runs from the corner to the end of the last segment; height is the
                            // bar height plus half the tallest label plus 10. Vertical width is
                            // the bar width plus the widest label plus 10; height runs from the
                            // corner to the last segment's bottom.
                            if (i == legendCollection.Count - 1)
                            {
                                legendWidth = orientation == LegendOrientation.Horizontal ? Math.Abs((startX + legendItemWidth) - startLocationX) : legendItemWidth + maxTextWidth + 10;

                                legendHeight = orientation == LegendOrientation.Horizontal ? legendItemHeight + (maxTextHeight / 2) + 10 : Math.Abs((startY + legendItemHeight) - startLocationY);
                            }
                            var pageInfo = new LegendPageInfo()
                            {
                                DisplayText = legendText,
                                ActualText = legendCollection[i].LegendName,
                                Fill = legendCollection[i].LegendFill,
                                LevelOrderName = legendCollection[i].LevelOrderName,
                                GradientElement = legendCollection[i].GradientElement,
                                Shape = new Rect { X = startX, Y = startY, Height = legendItemHeight, Width = legendItemWidth },
                                Text = new Rect { X = textStartX, Y = textStartY, Height = textSize.Height, Width = textSize.Width }
                            };

                            this.TreeMap.Renderer.ElementIndex = pageInfo.TabIndex;

                            // Each segment gets its own page list, so pageCollection has one list
                            // per entry and DrawLegend builds all of them at once.
                            pageCollection.Add(new List<LegendPageInfo>() { pageInfo });
                        }
                        this.legendItemRect = new Rect
                        {
                            X = startLocationX,
                            Y = startLocationY,
                            Width = legendWidth,
                            Height = legendHeight
                        };
                    }
                }
            }
        }

        private string LegendGradientColor(ColorMappingSetting colorMap, int legendIndex)
        {
            // A gradient definition is added only when there are at least two colors. The returned
            // url always uses the map's ID + "_linear_" + index ID.
            if (colorMap.Color.Count > 1)
            {
                // Stops are spread evenly using integer division: three colors give 0%, 50% and
                // 100%, and four give 0%, 33%, 66% and 99%. Top and bottom legends get a gradient
                // running along x, other positions one running along y.
                var gradientPanel = new List<GradientInfo>();
                var x2 = this.TreeMap.LegendSettings.Position == LegendPosition.Top || this.TreeMap.LegendSettings.Position == LegendPosition.Bottom ? "100%" : "0";
                var y2 = this.TreeMap.LegendSettings.Position == LegendPosition.Top || this.TreeMap.LegendSettings.Position == LegendPosition.Bottom ? "0" : "100%";
                for (int i = 0; i < colorMap.Color.Count; i++)
                {
                    var offset = 100 / (colorMap.Color.Count - 1);
                    gradientPanel.Add(new GradientInfo()
                    {
                        Offset = (i * offset).ToString(culture) + "%",
                        StopColor = colorMap.Color[i],
                        StopOpacity = 1
                    });
                }

                gradientElement.Add(new GradientBounds()
                {
                    ID = this.TreeMap.Renderer.RenderID + "_linear_" + legendIndex.ToString() + string.Empty,
                    X1 = "0",
                    Y1 = "0",
                    X2 = x2,
                    Y2 = y2,
                    Panel = gradientPanel
                });
            }
            return "url(#" + this.TreeMap.Renderer.RenderID + "_linear_" + legendIndex.ToString() + ")";
        }

        /// <summary>
        /// Moves to the next page index and appends an empty page list when none exists at that
        /// index yet; starting from -1, the first call creates page 0.
        /// </summary>
        private void PageChanged()
        {
            page++;
            if (pageCollection.Count - 1 < page)
            {
                pageCollection.Add(new List<LegendPageInfo>());
            }
        }

        /// <summary>
        /// Builds legend entries from the data of the level being shown, used when no color mapping
        /// produced any. The data comes from the initial drill-down group, from the drilled items
        /// when drill-down is active, or from the top-level data. Each entry's color comes either
        /// from the palette or from the item's ColorValuePath value. The field legendCollection is
        /// replaced only when that data is non-empty, sorted by weight with the largest first.
        /// </summary>
        private void FindPaletteLegendItems(List<DataInfo> dataCollection)
        {
            var localData = new List<DataInfo>();
            // A local list that shadows the field; the field is assigned only at the end.
            List<LegendItemInfo> legendCollection = new List<LegendItemInfo>();
            var legendName = string.Empty;
            var parentColor = string.Empty;

            // The initial drill-down applies only before anything has been drilled and when an
            // InitialDrillDown group name is set. Each pass of the loop overwrites parentColor, so
            // the value kept belongs to the last drill-down item. The legend then lists the
            // children of the first drill-down item, and CurrentLevel becomes the group index.
            if (this.TreeMap.Renderer.DrilledLevelItems.Count == 0 && this.TreeMap.Renderer.DrilledItem.Count < 1 && this.TreeMap.InitialDrillDown != null && !string.IsNullOrEmpty(this.TreeMap.InitialDrillDown.GroupName))
            {
                localData = this.TreeMap.Renderer.Helper.GetDrillDownData(this.TreeMap.Renderer.DataCollection, new List<DataInfo>(), this.TreeMap.Renderer.InitialDrill);
                for (int i = 0; i < localData.Count; i++)
                {
                    var customData = localData[i].Data;

                    customData.TryGetValue(this.TreeMap.ColorValuePath, out var initialColorValue);

                    parentColor = this.TreeMap.Palette != null && this.TreeMap.Palette.Length != 0 ? this.TreeMap.Palette[i % this.TreeMap.Palette.Length] : (initialColorValue ?? string.Empty).ToString();
                }
                this.TreeMap.Renderer.PanelRender.CurrentLevel = this.TreeMap.InitialDrillDown.GroupIndex;
                localData = localData.FirstOrDefault().Children;
            }

            // With drill-down active, the first drilled legend item supplies the parent color. The
            // legend shows that item's children when it is drilled, and the drilled items
            // themselves otherwise.
            if (this.TreeMap.EnableDrillDown && this.TreeMap.Renderer.DrilledLegendItems.Count > 0)
            {
                parentColor = this.TreeMap.Renderer.DrilledLegendItems.FirstOrDefault().Fill;
                if (this.TreeMap.Renderer.DrilledLegendItems.FirstOrDefault().IsDrilled)
                {
                    localData = this.TreeMap.Renderer.DrilledLegendItems.FirstOrDefault().Children;
                }
                else
                {
                    localData = this.TreeMap.Renderer.DrilledLegendItems;
                }
            }
            else if (localData.Count == 0)
            {
                localData = dataCollection;
            }

            if (localData.Count > 0)
            {
                for (int i = 0; i < localData.Count; i++)
                {
                    var customData = localData[i].Data;
                    customData.TryGetValue(this.TreeMap.LegendSettings.ShowLegendPath, out var showLegendValue);
                    // An item is listed when ShowLegendPath has no value for it, or its value
                    // reads "true" in any letter case.
                    if (showLegendValue == null || showLegendValue.ToString().ToLower(culture).Equals("true", comparison))
                    {
                        customData.TryGetValue(this.TreeMap.LegendSettings.ValuePath, out var legendValue);
                        // The name is the ValuePath value when present, otherwise the item's Name.
                        // With RemoveDuplicateLegend a name already listed is skipped, so the
                        // first item with that name wins.
                        legendName = (legendValue == null ? localData[i].Name : string.Format(culture, "{0}", legendValue));
                        if (!(this.TreeMap.LegendSettings.RemoveDuplicateLegend ? RemoveDuplicates(legendCollection, legendName) : false))
                        {
                            customData.TryGetValue(this.TreeMap.ColorValuePath, out var colorValue);
                            var singlelegend = new LegendItemInfo();
                            singlelegend.LegendName = legendName;
                            singlelegend.LegendFill = (this.TreeMap.Palette != null && this.TreeMap.Palette.Length != 0 ? (this.TreeMap.Renderer.PanelRender.CurrentLevel > -1 ? parentColor : this.TreeMap.Palette[i % this.TreeMap.Palette.Length]) : (colorValue ?? string.Empty).ToString());
                            singlelegend.Area = localData[i].Weight;
                            singlelegend.LevelOrderName.Add(localData[i].LevelOrderName);
                            legendCollection.Add(singlelegend);
                        }
                    }
                }

                // OrderByDescending is stable, so items of equal weight keep their data order.
                // Palette colors are then reassigned in the sorted order, so the largest entry
                // gets the first palette color. When CurrentLevel is above -1, every entry gets
                // the parent color instead.
                this.legendCollection = legendCollection.OrderByDescending(o => o.Area).ToList();

                if (this.TreeMap.Palette != null && this.TreeMap.Palette.Length != 0)
                {
                    for (int i = 0; i < this.legendCollection.Count; i++)
                    {
                        this.legendCollection[i].LegendFill = this.TreeMap.Renderer.PanelRender.CurrentLevel > -1 ? parentColor : this.TreeMap.Palette[i % this.TreeMap.Palette.Length];
                    }
                }
            }
        }

        /// <summary>
        /// True when an entry with exactly this name, compared in the invariant culture, already
        /// exists.
        /// </summary>
        private bool RemoveDuplicates(List<LegendItemInfo> legendCollection, string legendName)
        {
            return legendCollection.Any(m => legendName.Equals(m.LegendName, comparison));
        }

        /// <summary>
        /// Walks the data tree depth-first. Each list is handled as a whole by CalculateLegendItems
        /// before the children of its items are visited in turn, and children are visited only when
        /// levels are configured. A null or empty list ends that branch. Entries therefore appear
        /// in the order their matches are first met during the walk.
        /// </summary>
        private void FindColorMappingLegendItems(List<DataInfo> data)
        {
            if (data != null && data.Count > 0)
            {
                this.CalculateLegendItems(data);
                if (this.TreeMap.Levels != null && this.TreeMap.Levels.Count > 0)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        this.FindColorMappingLegendItems(data[i].Children);
                    }
                }
            }
        }

        /// <summary>
        /// Matches each data item against the color mappings for its level and adds or extends
        /// entries in the field legendCollection. A range mapping matches when the
        /// RangeColorValuePath value (0 when not a number) lies within StartRange..EndRange
        /// inclusive; its key is "start - end". An equal mapping matches when the text of
        /// EqualColorValuePath equals MapValue, which is its key. A new key adds an entry labeled
        /// with the mapping's Label or the key. An existing key only gains the item's level order
        /// name.
        /// </summary>
        private void CalculateLegendItems(List<DataInfo> data)
        {
            // otherIndex carries across calls only when duplicates are removed, so a single
            // "Others" entry can gather items from every level; otherwise each list starts without
            // one.
            otherIndex = this.TreeMap.LegendSettings.RemoveDuplicateLegend ? otherIndex : 0;
            bool isValueMatched = false;
            bool isPresent = false;
            bool otherLegendValue = true;
            LegendDataInfo legendDataInfo = new LegendDataInfo();
            string legendService = string.Empty;
            string legendText = string.Empty;
            // Index the next new entry will have; used to name its "_linear_" gradient.
            int legendCollectionIndex = this.legendCollection.Count;
            for (int i = 0; i < data.Count; i++)
            {
                var legendFill = string.Empty;
                bool isRange = false;
                bool isServiceValue = false;
                bool isEquals = false;

                // Items without configured levels, or whose GroupIndex equals the level count, use
                // the default mapping; other items use their level's mapping.
                var legendDefault = (this.TreeMap.Levels == null || this.TreeMap.Levels.Count == 0 || data[i].GroupIndex == this.TreeMap.Levels.Count) ? true : false;

                var colorMap = this.TreeMap.Renderer.Helper.GetMappingColor(legendDefault, data[i].GroupIndex);

                for (int k = 0; k < colorMap.Count; k++)
                {
                    GradientBounds gradientElement = null;

                    data[i].Data.TryGetValue(this.TreeMap.RangeColorValuePath, out var colorValue);
                    data[i].Data.TryGetValue(this.TreeMap.EqualColorValuePath, out var equalColor);

                    var endRange = colorMap[k].EndRange;
                    var startRange = colorMap[k].StartRange;
                    // With a value of 15 and a mapping from 10 to 20, the range branch matches and
                    // the key is "10 - 20". A missing or non-numeric value becomes 0 and matches
                    // only ranges that contain 0.
                    double newColorValue = double.TryParse(string.Format(culture, "{0}", colorValue), out double value) ? value : 0;

                    var mapping = colorMap[k];

                    if (startRange != null && endRange != null && newColorValue >= startRange && newColorValue <= endRange && mapping.ShowLegend)
                    {
                        isValueMatched = true;
                        isRange = true;
                        legendService = string.Format(culture, "{0}", mapping.StartRange) + " - " + string.Format(culture, "{0}", mapping.EndRange);
                        legendText = !string.IsNullOrEmpty(mapping.Label) ? mapping.Label : legendService;
                        legendFill = mapping.Color.Count == 0 ? legendFill : mapping.Color.FirstOrDefault();

                        // legendDataInfo is declared outside both loops, so it keeps the last
                        // lookup result until another mapping matches.
                        legendDataInfo = IsAddNewLegendData(legendService);
                    }
                    else if (!string.IsNullOrEmpty(mapping.MapValue) && mapping.MapValue.Equals(string.Format(culture, "{0}", equalColor), comparison) && mapping.ShowLegend)
                    {
                        isValueMatched = true;
                        isEquals = true;
                        legendService = colorMap[k].MapValue;
                        legendText = !string.IsNullOrEmpty(mapping.Label) ? mapping.Label : legendService;
                        legendFill = mapping.Color.Count == 0 ? legendFill : mapping.Color.FirstOrDefault();

                        legendDataInfo = IsAddNewLegendData(legendService);
                    }

                    // For Interactive legends, a matched range mapping with both opacities set
                    // (neither is -1) gets its own gradient. Several colors become evenly spaced
                    // stops; a single color becomes a ramp from MinOpacity to MaxOpacity.
                    // gradientCount makes the ID unique within one layout pass. The gradient is
                    // attached to the entry, so DrawLegend fills the segment with it.
                    if (isValueMatched && string.IsNullOrEmpty(mapping.MapValue) && mapping.MaxOpacity != -1 && mapping.MinOpacity != -1 && this.TreeMap.LegendSettings.Mode == LegendMode.Interactive)
                    {
                        isServiceValue = true;

                        var gradientStopElement = new List<GradientInfo>();

                        if (mapping.Color.Count > 1)
                        {
                            for (int j = 0; j < mapping.Color.Count; j++)
                            {
                                var offset = 100 / (mapping.Color.Count - 1);
                                var offsetPercent = (j * offset).ToString() + "%";
                                gradientStopElement.Add(new GradientInfo()
                                {
                                    Offset = offsetPercent,
                                    StopColor = mapping.Color[j]
                                });
                            }
                        }
                        else
                        {
                            gradientStopElement.Add(new GradientInfo()
                            {
                                Offset = "0",
                                StopColor = legendFill,
                                StopOpacity = mapping.MinOpacity
                            });
                            gradientStopElement.Add(new GradientInfo()
                            {
                                Offset = "100%",
                                StopColor = legendFill,
                                StopOpacity = mapping.MaxOpacity
                            });
                        }

                        var x2 = this.TreeMap.LegendSettings.Position == LegendPosition.Top || this.TreeMap.LegendSettings.Position == LegendPosition.Bottom ? "100%" : "0";
                        var y2 = this.TreeMap.LegendSettings.Position == LegendPosition.Top || this.TreeMap.LegendSettings.Position == LegendPosition.Bottom ? "0" : "100%";

                        var gradientBounds = new GradientBounds()
                        {
                            ID = this.TreeMap.Renderer.RenderID + "_groupIndex_" + data[i].GroupIndex.ToString() + "_colorIndex_" + gradientCount.ToString(),
                            X1 = "0",
                            Y1 = "0",
                            X2 = x2,
                            Y2 = y2,
                            Panel = gradientStopElement
                        };
                        this.gradientElement.Add(gradientBounds);
                        gradientElement = gradientBounds;
                        gradientCount++;
                    }
                    isPresent = this.TreeMap.LegendSettings.RemoveDuplicateLegend ? RemoveDuplicates(this.legendCollection, legendText) : false;

                    // An entry is created for a new key whose label is not already listed when
                    // duplicates are removed. isValueMatched is cleared so the next mapping for
                    // the same item starts unmatched.
                    if ((legendDataInfo != null && legendDataInfo.Process) && isValueMatched && !isPresent)
                    {
                        isValueMatched = false;
                        var singlelegend = new LegendItemInfo();
                        singlelegend.ActualValue = legendService;
                        singlelegend.LegendName = legendText;
                        // Multi-color range mappings without an interactive gradient get a
                        // "_linear_" gradient, keyed by the map's ID and the entry's index in the
                        // legend.
                        singlelegend.LegendFill = mapping.Color.Count > 1 && gradientElement == null && string.IsNullOrEmpty(mapping.MapValue) ? LegendGradientColor(mapping, legendCollectionIndex) : legendFill;
                        singlelegend.Name = data[i].Name;
                        singlelegend.GradientElement = gradientElement;
                        singlelegend.LevelOrderName.Add(data[i].LevelOrderName);
                        singlelegend.Opacity = this.TreeMap.LegendSettings.Opacity;
                        // The entry's border comes from the legend's Border setting, not from
                        // ShapeBorder; without a Border both values stay at the BorderSetting
                        // defaults.
                        BorderSetting shapeBorder = new BorderSetting();
                        if (this.TreeMap.LegendSettings.Border != null)
                        {
                            shapeBorder.Color = this.TreeMap.LegendSettings.Border.Color;
                            shapeBorder.Width = this.TreeMap.LegendSettings.Border.Width;
                        }
                        singlelegend.BorderColor = shapeBorder.Color;
                        singlelegend.BorderWidth = shapeBorder.Width;
                        this.legendCollection.Add(singlelegend);
                        legendCollectionIndex++;
                    }
                    else if (isValueMatched || (isValueMatched && !isPresent))
                    {
                        isValueMatched = false;
                        legendCollection[legendDataInfo.ItemIndex].LevelOrderName.Add(data[i].LevelOrderName);
                    }

                    // A mapping with colors but no range and no MapValue counts the item as
                    // "Others" (or the mapping's Label) when no mapping so far has matched it. A
                    // new entry is added if none exists yet or otherLegendValue is false. That
                    // means the label is not yet listed when duplicates are removed, or otherwise
                    // the item has children. Else the item joins the existing entry, at otherIndex
                    // - 1 for default mappings or found by label otherwise.
                    if (!isRange && !isServiceValue && !isEquals && startRange == null && endRange == null && string.IsNullOrEmpty(mapping.MapValue) && mapping.Color.Count > 0)
                    {
                        legendText = string.IsNullOrEmpty(mapping.Label) ? "Others" : mapping.Label;
                        otherLegendValue = this.TreeMap.LegendSettings.RemoveDuplicateLegend ? RemoveDuplicates(this.legendCollection, legendText) : data[i].Children.Count == 0;
                        if (otherIndex == 0 || !otherLegendValue)
                        {
                            var singlelegend = new LegendItemInfo();
                            singlelegend.ActualValue = legendText;
                            singlelegend.LegendName = legendText;
                            singlelegend.LevelOrderName.Add(data[i].LevelOrderName);
                            singlelegend.LegendFill = mapping.Color.FirstOrDefault();
                            legendCollection.Add(singlelegend);
                            otherIndex = legendCollection.Count;
                            legendCollectionIndex++;
                        }
                        else
                        {
                            var index = legendDefault ? otherIndex - 1 : legendCollection.FindIndex(x => x.LegendName.Contains(legendText, StringComparison.InvariantCulture));
                            legendCollection[index].LevelOrderName.Add(data[i].LevelOrderName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tells whether a key is new by scanning legendCollection for an entry whose ActualValue
        /// equals it. With ActualValues "0 - 10" and "10 - 20", the key "10 - 20" gives Process
        /// false and ItemIndex 1, while "20 - 30" gives Process true and ItemIndex -1. An empty
        /// collection gives Process true.
        /// </summary>
        private LegendDataInfo IsAddNewLegendData(string legendValue)
        {
            bool process = false;
            int itemIndex = -1;
            if (legendCollection.Count == 0)
            {
                process = true;
            }
            else
            {
                for (var index = 0; index < legendCollection.Count; index++)
                {
                    if (legendValue.Equals(legendCollection[index].ActualValue, comparison))
                    {
                        process = false;
                        itemIndex = index;
                        break;
                    }
                    else
                    {
                        if (index == legendCollection.Count - 1)
                        {
                            process = true;
                        }
                    }
                }
            }
            return new LegendDataInfo { Process = process, ItemIndex = itemIndex };
        }

        /// <summary>
        /// Overrides OnInitializedAsync to register the legend with the parent component.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers this instance on the treemap only when legend settings exist;
            // CalculateLegendBounds later writes IsPositionAutoChanged through that same
            // reference.
            if (this.TreeMap.LegendSettings != null)
            {
                this.TreeMap.TreeMapLegend = this;
            }
        }

        /// <summary>
        /// Moves one page in Default mode. An ID containing "_Right_Page", which covers both the
        /// right arrow path and its rect, goes forward and stops at the last page. Any other ID
        /// goes back and stops at page 0. With three pages, right from page 2 stays at 2 and left
        /// from page 0 stays at 0. DrawLegend then rebuilds the page, recomputing the border and
        /// title as well, before the component renders.
        /// </summary>
        internal async System.Threading.Tasks.Task ChangeNextPage(string elementId)
        {
            currentPage = elementId.Contains("_Right_Page", comparison) ? ((currentPage != pageCollection.Count - 1) ? currentPage + 1 : currentPage) : ((currentPage != 0) ? currentPage - 1 : currentPage);
            this.LegendItems = new List<LegendInfo>();
            await DrawLegend();
            StateHasChanged();
        }

        /// <summary>
        /// Full rebuild. LegendRendering is raised first. Then every list, counter and page index
        /// that CalculateLegendBounds and its helpers append to is cleared, because those methods
        /// never reset them. With no entries DrawLegend is skipped and LegendItems and pagingInfo
        /// stay empty, so no items, pointer or paging are drawn.
        /// </summary>
        internal async System.Threading.Tasks.Task RenderLegend()
        {
            await this.TriggerEvent();
            legendCollection = new List<LegendItemInfo>();
            pageCollection = new List<List<LegendPageInfo>>();
            LegendItems = new List<LegendInfo>();
            page = -1;
            currentPage = 0;
            otherIndex = 0;
            gradientElement = new List<GradientBounds>();
            gradientCount = 0;
            pagingInfo = null;
            this.CalculateLegendBounds();
            if (legendCollection.Count > 0)
            {
                await this.DrawLegend();
            }
        }

        private async System.Threading.Tasks.Task TriggerEvent()
        {
            // Raised only when a handler is assigned; the arguments are created fresh and nothing
            // is read back from them.
            if (this.TreeMap.Events?.LegendRendering.HasDelegate == true)
            {
                await this.TreeMap.Events.LegendRendering.InvokeAsync(new LegendRenderingEventArgs());
            }
        }

        /// <summary>
        /// Turns the layout into drawable state. The border comes first because DrawLegendItem and
        /// the RTL mirroring read legendBorder and legendTranslate; the title only needs
        /// legendItemRect. Default mode builds the current page. Interactive mode builds one item
        /// per page list, which means every segment.
        /// </summary>
        private async System.Threading.Tasks.Task DrawLegend()
        {
            this.RenderLegendBorder();
            this.RenderLegendTitle();
            if (this.TreeMap.LegendSettings.Mode == LegendMode.Default)
            {
                await this.DrawLegendItem(currentPage);
            }
            else
            {
                LegendItems = new List<LegendInfo>();
                for (int i = 0; i < pageCollection.Count; i++)
                {
                    // Each Interactive page list holds exactly one entry, as CalculateLegendBounds
                    // built it.
                    LegendPageInfo item = pageCollection[i].FirstOrDefault();

                    BorderSetting legendShapeBorder = new BorderSetting();

                    // A segment is filled with the entry's gradient when it has one, and with its
                    // plain fill otherwise. Width is the label measured at the theme's tooltip
                    // font size.
                    LegendInfo legendItem = new LegendInfo()
                    {
                        ShapeID = this.TreeMap.Renderer.RenderID + "_Legend_Index_" + i.ToString(),

                        TextID = this.TreeMap.Renderer.RenderID + "_Legend_Text_Index_" + i.ToString(),

                        Fill = item.GradientElement != null ? "url(#" + item.GradientElement.ID + ")" : item.Fill,

                        Text = item.ActualText,

                        TextTrim = item.DisplayText,

                        Width = this.TreeMap.Renderer.Helper.MeasureTextSize(item.ActualText, new FontSetting() { Size = this.TreeMap.Renderer.ThemeStyle.TooltipFontSize, FontFamily = "inherit" }).Width,

                        TextLocation = new Rect { X = item.Text.X, Y = item.Text.Y, Height = item.Text.Height, Width = item.Text.Width },

                        ShapeLocation = new Rect { X = item.Shape.X, Y = item.Shape.Y, Height = item.Shape.Height, Width = item.Shape.Width },

                        ShapeBorder = legendShapeBorder,

                        LevelOrderName = item.LevelOrderName,

                        GradientElement = item.GradientElement,

                        TabIndex = item.TabIndex
                    };

                    // Without a ShapeBorder setting the segment keeps an empty BorderSetting, and
                    // no selection is re-applied here.
                    if (this.TreeMap.LegendSettings.ShapeBorder != null)
                    {
                        this.SetShapeBorderSetting(legendItem);
                    }
                    // In RTL, legends placed Left or Right, or Auto in an area at least as wide as
                    // tall, are flipped top to bottom inside the border; others are flipped left
                    // to right. The legendTranslate terms cancel out. A segment at Y=20 with
                    // height 40, in a border at Y=0 with height 200, moves to 200 - 40 - 20 = 140.
                    if (this.TreeMap.IsRtlEnabled())
                    {
                        if (this.TreeMap.LegendSettings.Position == LegendPosition.Left || this.TreeMap.LegendSettings.Position == LegendPosition.Right || (this.TreeMap.LegendSettings.Position == LegendPosition.Auto && this.TreeMap.Renderer.AvailableSize.Width >= this.TreeMap.Renderer.AvailableSize.Height))
                        {
                            legendItem.ShapeLocation.Y = legendTranslate.Y + this.legendBorder.Y + legendBorder.Height - (legendTranslate.Y + item.Shape.Height) - Math.Abs(legendBorder.Y - item.Shape.Y);
                            legendItem.TextLocation.Y = legendTranslate.Y + this.legendBorder.Y + legendBorder.Height - (legendTranslate.Y) + (item.Text.Height / 2) - Math.Abs(legendBorder.Y - item.Text.Y);
                        }
                        else
                        {
                            legendItem.ShapeLocation.X = legendTranslate.X + this.legendBorder.X + legendBorder.Width - (legendTranslate.X + item.Shape.Width) - Math.Abs(legendBorder.X - item.Shape.X);
                            legendItem.TextLocation.X = legendTranslate.X + this.legendBorder.X + legendBorder.Width - (legendTranslate.X) - Math.Abs(legendBorder.X - item.Text.X);
                        }
                    }
                    LegendItems.Add(legendItem);
                }
            }
        }

        /// <summary>
        /// Refreshes the legend after a setting changes, doing only the work the change needs:
        /// restyling borders, rebuilding the border or title, a full relayout, a redraw, or a
        /// redraw of the current page. parent names the changed sub-setting and property lists the
        /// changed property names. Contains matches whole names only, so "ShapeWidth" does not
        /// match "Shape". The first matching branch wins, and the component re-renders in every
        /// case.
        /// </summary>
        internal async System.Threading.Tasks.Task UpdateLegend(string parent, List<string> property)
        {
            if (parent.Equals("TreeMapLegendShapeBorder", comparison) && LegendItems.Count > 0)
            {
                for (int i = 0; i < LegendItems.Count; i++)
                {
                    this.SetShapeBorderSetting(LegendItems[i]);
                }
            }
            else if (parent.Equals("TreeMapLegendBorder", comparison) || property.Contains("Background") || property.Contains("Alignment"))
            {
                this.RenderLegendBorder();
            }
            else if (parent.Equals("TreeMapLegendTitleStyle", comparison))
            {
                this.RenderLegendTitle();
            }
            else if (parent.Equals("TreeMapLegendTextStyle", comparison) || property.Contains("LabelPosition"))
            {
                await this.RenderLegend();
            }
            else if (property.Contains("ImageUrl"))
            {
                await DrawLegend();
            }
            else if (property.Contains("Fill") || property.Contains("Shape"))
            {
                // In Interactive mode this branch changes nothing, because DrawLegendItem returns
                // without doing any work there.
                await this.DrawLegendItem(currentPage);
            }

            this.StateHasChanged();
        }

        /// <summary>
        /// Drops the references to the parent and to all layout state. Every method here
        /// dereferences these fields, so nothing may run on this instance afterward.
        /// </summary>
        internal void Dispose()
        {
            this.TreeMap = null;
            legendCollection = null;
            pageCollection = null;
            legendItemRect = null;
            legendFont = null;
            legendBorder = null;
            this.LegendItems = null;
            pointerInfo = null;
            legendTitle = null;
            pagingInfo = null;
            gradientElement = null;
            legendTranslate = null;
            LegendTitleSize = null;
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Nothing is emitted unless the legend is visible and a renderer exists. Everything
            // goes into one group moved by translate, so child coordinates are those of the item
            // layout. Sequence numbers are fixed per call site so the renderer's diff can match
            // elements between renders, and loops reuse the same numbers for each item.
            if (this.TreeMap.LegendSettings != null && this.TreeMap.LegendSettings.Visible && this.TreeMap.Renderer != null)
            {
                var renderID = this.TreeMap.Renderer.RenderID;
                {
                    __builder.OpenElement(0, "g");
                    __builder.AddAttribute(1, "id", renderID + "_Legend_Group");
                    __builder.AddAttribute(2, "transform", translate);
                    // Each collected gradient becomes a linearGradient with its stops inside defs;
                    // fills of the form url(#id) refer to them.
                    if (gradientElement.Count > 0)
                    {
                        __builder.OpenElement(3, "defs");
                        for (int i = 0; i < gradientElement.Count; i++)
                        {
                            {
                                __builder.OpenElement(4, "linearGradient");
                                __builder.AddAttribute(5, "id", gradientElement[i].ID);
                                __builder.AddAttribute(6, "x1", gradientElement[i].X1.ToString(culture));
                                __builder.AddAttribute(7, "y1", gradientElement[i].Y1.ToString(culture));
                                __builder.AddAttribute(8, "x2", gradientElement[i].X2.ToString(culture));
                                __builder.AddAttribute(9, "y2", gradientElement[i].Y2.ToString(culture));
                                for (int j = 0; j < gradientElement[i].Panel.Count; j++)
                                {
                                    __builder.OpenElement(10, "stop");
                                    __builder.AddAttribute(11, "offset", gradientElement[i].Panel[j].Offset);
                                    __builder.AddAttribute(12, "stop-color", gradientElement[i].Panel[j].StopColor);
                                    __builder.AddAttribute(13, "stop-opacity", gradientElement[i].Panel[j].StopOpacity.ToString(culture));
                                    __builder.CloseElement();
                                }
                                __builder.CloseElement();
                            }
                        }
                        __builder.CloseElement();
                    }

                    if (legendBorder != null)
                    {
                        __builder.OpenElement(14, "rect");
                        __builder.AddAttribute(15, "id", this.legendBorder.ID);
                        __builder.AddAttribute(16, "x", this.legendBorder.X.ToString(culture));
                        __builder.AddAttribute(17, "y", this.legendBorder.Y.ToString(culture));
                        __builder.AddAttribute(18, "height", this.legendBorder.Height.ToString(culture));
                        __builder.AddAttribute(19, "width", this.legendBorder.Width.ToString(culture));
                        __builder.AddAttribute(20, "fill", this.legendBorder.Fill);
                        __builder.AddAttribute(21, "stroke", this.legendBorder.Stroke);
                        __builder.AddAttribute(22, "stroke-width", this.legendBorder.StrokeWidth.ToString(culture));
                        __builder.AddAttribute(23, "opacity", "1");
                        __builder.CloseElement();
                    }

                    // With text-anchor set to middle, the title's X is its center, matching how
                    // RenderLegendTitle positions it.
                    if (legendTitle != null)
                    {
                        __builder.OpenElement(24, "text");
                        __builder.AddAttribute(25, "id", this.legendTitle.ID);
                        __builder.AddAttribute(26, "x", this.legendTitle.X.ToString(culture));
                        __builder.AddAttribute(27, "y", this.legendTitle.Y.ToString(culture));
                        __builder.AddAttribute(28, "fill", this.legendTitle.Font.Color);
                        __builder.AddAttribute(29, "font-size", this.legendTitle.Font.Size.ToString(culture));
                        __builder.AddAttribute(30, "font-style", this.legendTitle.Font.FontStyle);
                        __builder.AddAttribute(31, "aria-label", this.TreeMap.LegendSettings.Title.Text);
                        __builder.AddAttribute(32, "role", "region");
                        __builder.AddAttribute(33, "font-family", this.legendTitle.Font.FontFamily);
                        __builder.AddAttribute(34, "font-weight", this.legendTitle.Font.FontWeight);
                        __builder.AddAttribute(35, "text-anchor", "middle");
                        __builder.AddAttribute(36, "opacity", this.legendTitle.Font.Opacity.ToString(culture));
                        __builder.AddAttribute(37, "style", "user-select: none;");
                        __builder.AddContent(38, legendTitle.Text);
                        __builder.CloseElement();
                    }

                    if (LegendItems.Count > 0)
                    {
                        // Each Default item gets its own group containing a circle, image or path
                        // symbol and a start-anchored label at TextLocation, drawn in legendFont.
                        if (this.TreeMap.LegendSettings.Mode == LegendMode.Default)
                        {
                            for (int i = 0; i < this.LegendItems.Count; i++)
                            {
                                LegendInfo item = this.LegendItems[i];

                                {
                                    __builder.OpenElement(39, "g");
                                    __builder.AddAttribute(40, "id", item.ID);
                                    {
                                        if (this.TreeMap.LegendSettings.Shape == LegendShape.Circle)
                                        {
                                            __builder.OpenElement(41, "ellipse");
                                            __builder.AddAttribute(42, "id", item.ShapeID);
                                            __builder.AddAttribute(43, "stroke", item.StrokeColor);
                                            __builder.AddAttribute(44, "stroke-width", item.StrokeWidth.ToString(culture));
                                            __builder.AddAttribute(45, "fill", item.Fill);
                                            __builder.AddAttribute(46, "opacity", item.Opacity.ToString(culture));
                                            __builder.AddAttribute(47, "rx", item.RX.ToString(culture));
                                            __builder.AddAttribute(48, "ry", item.RY.ToString(culture));
                                            __builder.AddAttribute(49, "cx", item.CX.ToString(culture));
                                            __builder.AddAttribute(50, "cy", item.CY.ToString(culture));
                                            __builder.CloseElement();
                                        }
                                        else if (this.TreeMap.LegendSettings.Shape == LegendShape.Image)
                                        {
                                            __builder.OpenElement(51, "image");
                                            __builder.AddAttribute(52, "id", item.ShapeID);
                                            __builder.AddAttribute(53, "href", item.ImageUrl);
                                            __builder.AddAttribute(54, "x", item.ShapeLocation.X.ToString(culture));
                                            __builder.AddAttribute(55, "y", item.ShapeLocation.Y.ToString(culture));
                                            __builder.AddAttribute(56, "height", item.ShapeLocation.Height.ToString(culture));
                                            __builder.AddAttribute(57, "width", item.ShapeLocation.Width.ToString(culture));
                                            __builder.AddAttribute(58, "stroke", item.StrokeColor);
                                            __builder.AddAttribute(59, "stroke-width", item.StrokeWidth.ToString(culture));
                                            __builder.AddAttribute(60, "fill", item.Fill);
                                            __builder.AddAttribute(61, "opacity", item.Opacity.ToString(culture));
                                            __builder.CloseElement();
                                        }
                                        else
                                        {
                                            __builder.OpenElement(62, "path");
                                            __builder.AddAttribute(63, "id", item.ShapeID);
                                            __builder.AddAttribute(64, "d", item.Path);
                                            __builder.AddAttribute(65, "fill", item.Fill);
                                            __builder.AddAttribute(66, "stroke", item.StrokeColor);
                                            __builder.AddAttribute(67, "stroke-dasharray");
                                            __builder.AddAttribute(68, "opacity", item.Opacity);
                                            __builder.AddAttribute(69, "stroke-width", item.StrokeWidth);
                                            __builder.CloseElement();
                                        }
                                        __builder.OpenElement(70, "text");
                                        __builder.AddAttribute(71, "id", item.TextID);
                                        __builder.AddAttribute(72, "x", item.TextLocation.X.ToString(culture));
                                        __builder.AddAttribute(73, "y", item.TextLocation.Y.ToString(culture));
                                        __builder.AddAttribute(74, "fill", this.legendFont.Color);
                                        __builder.AddAttribute(75, "font-size", this.legendFont.Size.ToString(culture));
                                        __builder.AddAttribute(76, "font-style", this.legendFont.FontStyle);
                                        __builder.AddAttribute(77, "aria-label", item.TextTrim);
                                        __builder.AddAttribute(78, "role", "region");
                                        __builder.AddAttribute(79, "font-family", this.legendFont.FontFamily);
                                        __builder.AddAttribute(80, "font-weight", this.legendFont.FontWeight);
                                        __builder.AddAttribute(81, "text-anchor", "start");
                                        __builder.AddAttribute(82, "opacity", this.legendFont.Opacity.ToString(culture));
                                        __builder.AddAttribute(83, "style", "user-select: none;");
                                        __builder.AddContent(84, item.TextTrim);
                                        __builder.CloseElement();
                                    }
                                    __builder.CloseElement();
                                }
                            }
                        }
                        else
                        {
                            // Each Interactive item is a centered label followed by its segment
                            // rectangle, stroked with ShapeBorder.
                            for (int i = 0; i < this.LegendItems.Count; i++)
                            {
                                LegendInfo item = this.LegendItems[i];

                                {
                                    __builder.OpenElement(85, "text");
                                    __builder.AddAttribute(86, "id", item.TextID);
                                    __builder.AddAttribute(87, "x", item.TextLocation.X.ToString(culture));
                                    __builder.AddAttribute(88, "y", item.TextLocation.Y.ToString(culture));
                                    __builder.AddAttribute(89, "fill", this.legendFont.Color);
                                    __builder.AddAttribute(90, "font-size", this.legendFont.Size.ToString(culture));
                                    __builder.AddAttribute(91, "font-style", this.legendFont.FontStyle);
                                    __builder.AddAttribute(92, "aria-label", item.TextTrim);
                                    __builder.AddAttribute(93, "role", "region");
                                    __builder.AddAttribute(94, "font-family", this.legendFont.FontFamily);
                                    __builder.AddAttribute(95, "font-weight", this.legendFont.FontWeight);
                                    __builder.AddAttribute(96, "text-anchor", "middle");
                                    __builder.AddAttribute(97, "opacity", this.legendFont.Opacity);
                                    __builder.AddAttribute(98, "style", "user-select: none;");
                                    __builder.AddContent(99, item.TextTrim);
                                    __builder.CloseElement();

                                    __builder.AddMarkupContent(100, "\r\n                    \r\n                    ");
                                    __builder.OpenElement(101, "rect");
                                    __builder.AddAttribute(102, "id", item.ShapeID);
                                    __builder.AddAttribute(103, "x", item.ShapeLocation.X.ToString(culture));
                                    __builder.AddAttribute(104, "y", item.ShapeLocation.Y.ToString(culture));
                                    __builder.AddAttribute(105, "height", item.ShapeLocation.Height.ToString(culture));
                                    __builder.AddAttribute(106, "width", item.ShapeLocation.Width.ToString(culture));
                                    __builder.AddAttribute(107, "fill", item.Fill);
                                    __builder.AddAttribute(108, "stroke", item.ShapeBorder.Color);
                                    __builder.AddAttribute(109, "stroke-width", item.ShapeBorder.Width.ToString(culture));
                                    __builder.AddAttribute(110, "opacity", item.Opacity.ToString(culture));
                                    __builder.AddAttribute(111, "role");
                                    __builder.CloseElement();
                                }
                            }
                        }
                        // The pointer is drawn only while items exist and RenderInteractivePointer
                        // has set a non-empty path.
                        if (pointerInfo != null && pointerInfo.Path != string.Empty)
                        {
                            __builder.OpenElement(112, "path");
                            __builder.AddAttribute(113, "id", renderID + "_Interactive_Legend");
                            __builder.AddAttribute(114, "d", this.pointerInfo.Path);
                            __builder.AddAttribute(115, "fill", this.pointerInfo.Fill);
                            __builder.AddAttribute(116, "stroke", this.pointerInfo.ShapeBorder.Color);
                            __builder.AddAttribute(117, "opacity", "1");
                            __builder.AddAttribute(118, "stroke-width", this.pointerInfo.ShapeBorder.Width.ToString(culture));
                            __builder.AddAttribute(119, "style", "visibility: visible;");
                            __builder.CloseElement();
                        }
                    }

                    // Paging controls exist only when DrawLegendItem built pagingInfo for a
                    // Default legend with several pages. Each arrow path has a 20x20 rect on top
                    // of it. Their IDs contain "_Left_Page" or "_Right_Page", which ChangeNextPage
                    // uses to choose the direction.
                    if (pagingInfo != null)
                    {
                        var leftPage = pagingInfo.LeftPage;
                        var rightPage = pagingInfo.RightPage;
                        var pageText = pagingInfo.PageText;
                        {
                            __builder.OpenElement(120, "g");
                            __builder.AddAttribute(121, "id", renderID + "_Legend_Paging_Group");
                            {
                                {
                                    __builder.OpenElement(122, "g");
                                    __builder.AddAttribute(123, "id", renderID + "_Legend_Left_Paging_Group");
                                    {
                                        __builder.OpenElement(124, "path");
                                        __builder.AddAttribute(125, "id", renderID + "_Left_Page");
                                        __builder.AddAttribute(126, "d", this.pagingInfo.LeftPagePath);
                                        __builder.AddAttribute(127, "fill", this.pagingInfo.Fill);
                                        __builder.AddAttribute(128, "stroke", this.pagingInfo.Color);
                                        __builder.AddAttribute(129, "opacity", this.pagingInfo.LeftArrowOpacity.ToString(culture));
                                        __builder.AddAttribute(130, "stroke-width", "0");
                                        __builder.CloseElement();
                                    }
                                    __builder.AddMarkupContent(131, "\r\n                    ");
                                    {
                                        __builder.OpenElement(132, "rect");
                                        __builder.AddAttribute(133, "id", renderID + "_Left_Page_Rect");
                                        __builder.AddAttribute(134, "x", leftPage.X.ToString(culture));
                                        __builder.AddAttribute(135, "y", leftPage.Y.ToString(culture));
                                        __builder.AddAttribute(136, "height", leftPage.Height.ToString(culture));
                                        __builder.AddAttribute(137, "tabindex", this.pagingInfo.LeftTabIndex);
                                        __builder.AddAttribute(138, "width", leftPage.Width.ToString(culture));
                                        __builder.AddAttribute(139, "fill", this.pagingInfo.RectFill);
                                        __builder.AddAttribute(140, "opacity", "1");
                                        __builder.CloseElement();
                                    }
                                    __builder.CloseElement();
                                }
                                __builder.AddMarkupContent(141, "\r\n                ");
                                {
                                    __builder.OpenElement(142, "g");
                                    __builder.AddAttribute(143, "id", renderID + "_Legend_Right_Paging_Group");
                                    {
                                        __builder.OpenElement(144, "path");
                                        __builder.AddAttribute(145, "id", renderID + "_Right_Page");
                                        __builder.AddAttribute(146, "d", this.pagingInfo.RightPagePath);
                                        __builder.AddAttribute(147, "fill", this.pagingInfo.Fill);
                                        __builder.AddAttribute(148, "stroke", this.pagingInfo.Color);
                                        __builder.AddAttribute(149, "opacity", this.pagingInfo.RightArrowOpacity.ToString(culture));
                                        __builder.AddAttribute(150, "stroke-width", "0");
                                        __builder.CloseElement();
                                    }
                                    __builder.AddMarkupContent(151, "\r\n                    ");
                                    {
                                        __builder.OpenElement(152, "rect");
                                        __builder.AddAttribute(153, "id", renderID + "_Right_Page_Rect");
                                        __builder.AddAttribute(154, "tabindex", this.pagingInfo.RightTabIndex);
                                        __builder.AddAttribute(155, "x", rightPage.X.ToString(culture));
                                        __builder.AddAttribute(156, "y", rightPage.Y.ToString(culture));
                                        __builder.AddAttribute(157, "height", rightPage.Height);
                                        __builder.AddAttribute(158, "width", rightPage.Width);
                                        __builder.AddAttribute(159, "fill", this.pagingInfo.RectFill);
                                        __builder.AddAttribute(160, "opacity", "1");
                                        __builder.CloseElement();
                                    }
                                    __builder.CloseElement();
                                }
                                __builder.AddMarkupContent(161, "\r\n                ");
                                {
                                    __builder.OpenElement(162, "text");
                                    __builder.AddAttribute(163, "id", pageText.ID);
                                    __builder.AddAttribute(164, "x", pageText.X.ToString(culture));
                                    __builder.AddAttribute(165, "y", pageText.Y.ToString(culture));
                                    __builder.AddAttribute(166, "fill", this.pagingInfo.Fill);
                                    __builder.AddAttribute(167, "font-size", "13px");
                                    __builder.AddAttribute(168, "font-style", pageText.Font.FontStyle);
                                    __builder.AddAttribute(169, "aria-label", pageText.Text);
                                    __builder.AddAttribute(170, "role", "region");
                                    __builder.AddAttribute(171, "font-family", pageText.Font.FontFamily);
                                    __builder.AddAttribute(172, "font-weight", pageText.Font.FontWeight);
                                    __builder.AddAttribute(173, "text-anchor", "middle");
                                    __builder.AddAttribute(174, "opacity", "1");
                                    __builder.AddContent(175, pageText.Text);
                                    __builder.CloseElement();
                                }
                            }
                            __builder.CloseElement();
                        }
                    }
                    __builder.CloseElement();
                }
            }
        }
    }
}
