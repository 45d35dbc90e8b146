/*
 * Lays out and prepares the drawable items of a tree map. ProcessLayoutPanel picks the panel
 * rectangle and the data to show, which is the drilled item, the initial drill-down data or the
 * whole collection. CalculateLayoutItems then runs either the slice-and-dice layout or the
 * squarified row layout, and each adds the rectangles it places to RenderItems. RenderLayoutItems
 * walks RenderItems to set visibility, mirroring, label text, font, border, fill and selection
 * styling, and raises the ItemRendering event. RenderItemText and RenderTextElement turn each
 * label into positioned text lines. Squarified rectangles keep right and bottom edge coordinates
 * in Width and Height until RenderLayoutItems turns them back into sizes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Internal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Keeps per-render layout state: the panel rectangle, the current drill level and the
    /// RenderItems list that each layout pass rebuilds and RenderLayoutItems and SetItemSetting
    /// later read.
    /// </summary>
    internal class TreeMapPanelRender
    {
        /// <summary>
        /// Contains spacing
        /// </summary>
        private const string SPACE = " ";

        /// <summary>
        /// Gets or sets the parent.
        /// </summary>
        private ITreeMap parent;

        /// <summary>
        /// Get or set treemap helper
        /// </summary>
        private TreeMapHelper helper;

        /// <summary>
        /// Gets or sets the current level.
        /// </summary>
        internal int CurrentLevel { get; set; } = -1;

        /// <summary>
        /// Set by ProcessLayoutPanel before every layout. GetCoordinates uses it as the bounds of
        /// top-level items, and RenderLayoutItems uses it as the box that the render directions
        /// mirror within.
        /// </summary>
        private Rect panelArea = new Rect();

        /// <summary>
        /// Gets the outer area of the current layout.
        /// </summary>
        internal Rect PanelArea => this.panelArea;

        /// <summary>
        /// Gets or sets the comparison.
        /// </summary>
        private StringComparison comparison = StringComparison.InvariantCulture;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeMapPanelRender"/> class.
        /// </summary>
        /// <param name="treeMapRenderer">The tree map renderer.</param>
        /// <param name="treeMap">The tree map.</param>
        /// <param name="treeMapHelper">The tree map helper.</param>
        internal TreeMapPanelRender(TreeMapRenderer treeMapRenderer, ITreeMap treeMap, TreeMapHelper treeMapHelper)
        {
            this.Render = treeMapRenderer;
            this.parent = treeMap;
            this.helper = treeMapHelper;
        }

        /// <summary>
        /// Gets or sets the render items.
        /// </summary>
        internal List<DataInfo> RenderItems { get; set; }

        /// <summary>
        /// Gets or sets the render.
        /// </summary>
        internal TreeMapRenderer Render { get; set; }

        /// <summary>
        /// Compute total area.
        /// </summary>
        /// <param name="dataCollection">The data collection.</param>
        /// <param name="area">The area.</param>
        private static void ComputeTotalArea(List<DataInfo> dataCollection, double area)
        {
            // Spreads the area among the items in proportion to weight. For example, weights 2, 3
            // and 5 over an area of 100 give a multiplier of 10 and item areas of 20, 30 and 50.
            // If the weights sum to zero, the double division yields an infinite or NaN
            // multiplier.
            double multiplier = area / dataCollection.Sum(x => x.Weight);

            dataCollection.ForEach(x =>
            {
                x.ItemArea = x.Weight * multiplier;
            });
        }

        /// <summary>
        /// Compute Slice and Dice dimensional.
        /// </summary>
        /// <param name="dataCollection">The data collection.</param>
        /// <param name="areaRect">The area rect.</param>
        private void ComputeSliceAndDiceDimensional(List<DataInfo> dataCollection, Rect areaRect)
        {
            // An empty or null collection ends the recursion without placing anything.
            if (dataCollection != null && dataCollection.Count > 0)
            {
                // Places this level's items side by side and also adds the ones with positive
                // weight to RenderItems.
                List<DataInfo> itemCollection = this.SliceAndDiceProcess(dataCollection, areaRect);

                // Child levels are laid out only when levels are configured. Without levels, only
                // the items passed in get rectangles.
                if (parent.Levels != null && parent.Levels.Count > 0)
                {
                    for (int i = 0; i < itemCollection.Count; i++)
                    {
                        DataInfo data = itemCollection[i];
                        int levelIndex = data.GroupIndex;
                        // This overrides the leaf flag that SliceAndDiceProcess set, and the gap
                        // and header choice below relies on it. An item whose GroupIndex equals
                        // the level count is the leaf below the last configured level.
                        bool isLeafItem = (parent.Levels == null) || (levelIndex == parent.Levels.Count);
                        data.IsLeafItem = isLeafItem;
                        // Leaves use the leaf gap, and groups use their own level's group gap.
                        double gap = isLeafItem ? parent.LeafItemSettings.Gap : parent.Levels[levelIndex].GroupGap;

                        // A group takes its own level's header height. A leaf, whose index is one
                        // past the last level, takes the header height of the level above it. A
                        // level with ShowHeader off contributes 0.
                        double headerHeight = parent.Levels.Count == 0 ? 0 : ((parent.Levels.Count - 1) >= levelIndex) ? (parent.Levels[levelIndex].ShowHeader) ? parent.Levels[levelIndex].HeaderHeight : 0 : (parent.Levels[levelIndex - 1].ShowHeader) ? (parent.Levels[levelIndex - 1].HeaderHeight) : 0;

                        // Insets the item by half the gap on each side and leaves room for the
                        // header at the top. For example, a 200x100 item at (0,0) with gap 10 and
                        // header 20 gives a child area at (5,25) of size 190x70. Math.Abs keeps
                        // the height non-negative when the gap and header exceed it.
                        Rect childAreaRect = new Rect()
                        {
                            X = data.Rect.X + (gap / 2),
                            Y = data.Rect.Y + (headerHeight + (gap / 2)),
                            Width = data.Rect.Width - gap,
                            Height = Math.Abs((data.Rect.Height) - (gap + headerHeight))
                        };
                        // Recurses into the children with the inset area, so each nesting level is
                        // placed inside its parent's content area.
                        if (data.Children != null)
                        {
                            this.ComputeSliceAndDiceDimensional(
                                    data.Children,
                                    childAreaRect);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Slice and Dice Process.
        /// </summary>
        /// <param name="dataCollection">The data collection.</param>
        /// <param name="rect">The rect.</param>
        /// <returns>List of DataInfo.</returns>
        private List<DataInfo> SliceAndDiceProcess(List<DataInfo> dataCollection, Rect rect)
        {
            // rect is in X, Y, Width, Height form here, unlike the squarified path, which passes
            // edge coordinates.
            double parentArea = rect.Height * rect.Width;
            double area = 0;
            double currentPosition = 0;
            double totalWeight = dataCollection.Sum(x => x.Weight);
            // Each item's area is its share of the parent area by weight. It is set before
            // sorting, so every item gets a value.
            dataCollection.ForEach(x => { x.ItemArea = (parentArea * x.Weight) / totalWeight; });
            // Auto splits along the longer side: a rectangle wider than it is tall is cut into
            // vertical strips laid left to right. Otherwise the configured horizontal or vertical
            // mode decides.
            bool horizontal = parent.LayoutType == LayoutMode.SliceAndDiceAuto ? rect.Width > rect.Height : parent.LayoutType == LayoutMode.SliceAndDiceHorizontal;
            // Heaviest first, so the largest strip starts at the left or top edge.
            List<DataInfo> collection = dataCollection.OrderByDescending(o => o.Weight).ToList();

            // Render.Data is filled only once, with the first collection laid out after a data
            // source change or at the root. GetItemColor later uses its order to pick palette
            // colors.
            if (this.Render.DataSourceChanged || this.Render.IsRoot)
            {
                if (this.Render.Data.Count == 0)
                {
                    this.Render.Data = collection;
                }
            }

            DataInfo displayItem = null;
            for (int i = 0; i < collection.Count; i++)
            {
                displayItem = collection[i];
                // Without a leaf label path, the last configured level counts as the leaf. With
                // one, the leaf is the extra level one past the last.
                displayItem.IsLeafItem = parent.Levels == null || (string.IsNullOrEmpty(parent.LeafItemSettings.LabelPath) ? displayItem.GroupIndex == parent.Levels.Count - 1 : displayItem.GroupIndex == parent.Levels.Count);
                if (horizontal)
                {
                    // Strip width is the item's area divided by the full height. For example, a
                    // 200x100 rectangle with weights 3 and 1 gives strips 150 and 50 wide,
                    // starting at x 0 and 150.
                    area = ((parentArea / totalWeight) * collection[i].Weight) / rect.Height;
                    // A strip whose start is already past the right edge keeps whatever Rect it
                    // had before.
                    if (currentPosition <= rect.Width)
                    {
                        collection[i].Rect = new Rect()
                        {
                            X = currentPosition + rect.X,
                            Y = rect.Y,
                            Width = area,
                            Height = rect.Height
                        };
                    }
                }
                else
                {
                    area = ((parentArea / totalWeight) * collection[i].Weight) / rect.Width;
                    // Same rule for vertical strips, measured against the height.
                    if (currentPosition <= rect.Height)
                    {
                        collection[i].Rect = new Rect()
                        {
                            X = rect.X,
                            Y = currentPosition + rect.Y,
                            Width = rect.Width,
                            Height = area
                        };
                    }
                }

                // The position advances even when no Rect was set, so the following items also
                // start past the edge. As in the squarified layout, weights of 0 or less are not
                // rendered.
                currentPosition += area;
                // Weight decides rendering only. Zero-weight items still take part in the
                // positioning above.
                if (collection[i].Weight > 0)
                {
                    RenderItems.Add(collection[i]);
                }
            }

            return collection;
        }

        /// <summary>
        /// Compute Squarify dimensional.
        /// </summary>
        /// <param name="dataCollection">The data collection.</param>
        /// <param name="areaRect">The area rect.</param>
        private void ComputeSquarifyDimensional(List<DataInfo> dataCollection, Rect areaRect)
        {
            // Fills ItemArea for each item, from the weights, over the area of the given
            // rectangle.
            ComputeTotalArea(dataCollection, TreeMapHelper.GetArea(areaRect));
            List<DataInfo> currentData = new List<DataInfo>();
            // The squarified row layout needs items in descending area order.
            List<DataInfo> collection = dataCollection.OrderByDescending(o => o.ItemArea).ToList();

            // Same one-time capture of Render.Data as in SliceAndDiceProcess, used later for
            // palette indexing.
            if (this.Render.DataSourceChanged || this.Render.IsRoot)
            {
                if (this.Render.Data.Count == 0)
                {
                    this.Render.Data = collection;
                }
            }

            List<DataInfo> stack = new List<DataInfo>();
            // Returns the placed items with positive weight that passed the bounds check in
            // GetCoordinates. Items it drops are not recursed into.
            collection = PerformRowsLayout(collection, currentData, areaRect, stack);

            // As in slice-and-dice, nesting happens only when levels are configured.
            if (parent.Levels != null && parent.Levels.Count > 0)
            {
                for (int i = 0; i < collection.Count; i++)
                {
                    DataInfo data = collection[i];
                    int levelIndex = data.GroupIndex;
                    // Copies the placed rectangle. Its Width and Height hold the right and bottom
                    // edges, not sizes.
                    Rect childAreaRect = new Rect()
                    {
                        X = data.Rect.X,
                        Y = data.Rect.Y,
                        Height = data.Rect.Height,
                        Width = data.Rect.Width
                    };

                    // Half of the leaf padding, which defaults to 10 when there are no leaf
                    // settings, or half of the level's group padding.
                    double padding = (data.IsLeafItem ? (parent.LeafItemSettings != null ? parent.LeafItemSettings.Padding : 10) : parent.Levels[levelIndex].GroupPadding) / 2;

                    // For hierarchical data, a leaf at level 0 gets no header. Otherwise both
                    // branches take the item's own level header height when that level exists and
                    // shows a header, and 0 when it does not.
                    double headerHeight = Render.IsHierarchicalData ? (levelIndex == 0 && data.IsLeafItem) ? 0 : (parent.Levels.Count - 1) >= levelIndex ? (parent.Levels[levelIndex].ShowHeader) ? parent.Levels[levelIndex].HeaderHeight : 0 : 0 :
                        parent.Levels.Count == 0 ? 0 : ((parent.Levels.Count - 1) >= levelIndex) ? (parent.Levels[levelIndex].ShowHeader) ? parent.Levels[levelIndex].HeaderHeight : 0 : 0;

                    // Because Width and Height are edges, subtracting padding moves the right and
                    // bottom edges inward. For example, edges 0,0 to 200,100 with padding 5 and
                    // header 20 become left 5, top 25, right 195 and bottom 95.
                    childAreaRect = new Rect()
                    {
                        X = childAreaRect.X + padding,
                        Y = childAreaRect.Y + (headerHeight + padding),
                        Width = childAreaRect.Width - padding,
                        Height = childAreaRect.Height - padding
                    };

                    // Leaves and zero-weight items have nothing further to lay out.
                    if (!data.IsLeafItem && data.Weight > 0 && data.Children != null)
                    {
                        this.ComputeSquarifyDimensional(
                               data.Children,
                               childAreaRect);
                    }
                }
            }
        }

        /// <summary>
        /// Do rows Layout process.
        /// </summary>
        /// <param name="dataCollection">The data collection.</param>
        /// <param name="currentData">The currentData.</param>
        /// <param name="rect">The rect.</param>
        /// <param name="stack">The stack.</param>
        /// <returns>Performed rows layout.</returns>
        private List<DataInfo> PerformRowsLayout(List<DataInfo> dataCollection, List<DataInfo> currentData, Rect rect, List<DataInfo> stack)
        {
            // No items left, so the row being built is placed in the remaining rectangle and added
            // after the rows already placed.
            if (dataCollection.Count == 0)
            {
                List<DataInfo> treeMapCoordinates = this.GetCoordinates(currentData, rect);
                return stack.Concat(treeMapCoordinates).ToList();
            }
            else
            {
                // Everything after the first item, which is considered next.
                List<DataInfo> list = dataCollection.Skip(1).Take(dataCollection.Count - 1).ToList();

                // When TreeMapHelper.AspectRatio accepts the head item with the current row
                // against the rectangle's shortest edge, the item joins the row and the rest are
                // considered.
                if (TreeMapHelper.AspectRatio(currentData, dataCollection[0], TreeMapHelper.GetShortestEdge(rect)))
                {
                    List<DataInfo> collection = currentData.Concat(new List<DataInfo> { dataCollection[0] }).ToList();
                    return this.PerformRowsLayout(list, collection, rect, stack);
                }
                else
                {
                    // Otherwise the current row is placed, CutArea takes the row's total area off
                    // the rectangle, and layout restarts on the remainder with an empty row. The
                    // same head item is tried again in that row.
                    double area = currentData.Sum(x => x.ItemArea);
                    Rect r = TreeMapHelper.CutArea(rect, area);
                    List<DataInfo> treeMapCoordinates = GetCoordinates(currentData, rect);
                    List<DataInfo> coordinateCollection = stack.Concat(treeMapCoordinates).ToList();
                    // There is one recursive call per item plus one per closed row, so the
                    // recursion depth grows with the number of items.
                    return PerformRowsLayout(dataCollection, new List<DataInfo>(), r, coordinateCollection);
                }
            }
        }

        /// <summary>
        /// Convert treeMap collection to its coordinates.
        /// </summary>
        /// <param name="currentData">current data.</param>
        /// <param name="rect">The rect.</param>
        /// <returns>DataInfo collection.</returns>
        private List<DataInfo> GetCoordinates(List<DataInfo> currentData, Rect rect)
        {
            // The row is placed within the rectangle that ConvertToContainer returns for rect.
            Rect containerRect = TreeMapHelper.ConvertToContainer(rect);
            List<TreeMapLevel> levels = parent.Levels;
            TreeMapLeafItemSettings leafItemSettings = parent.LeafItemSettings;
            // With the row's total area fixed, dividing by the container's height or width gives
            // the row's thickness. For example, a total of 5000 in a container 100 wide and 200
            // tall gives averageW = 50.
            var totalCount = currentData.Sum(x => x.ItemArea);
            double averageH = totalCount / containerRect.Height;
            double averageW = totalCount / containerRect.Width;
            double xOffSet = containerRect.X;
            double yOffSet = containerRect.Y;
            List<DataInfo> treeMapCoordinates = new List<DataInfo>();

            // The label path falls back to the weight path, so the non-hierarchical leaf test
            // below sees a non-empty path whenever a weight path is set.
            string labelPath = (leafItemSettings != null && !string.IsNullOrEmpty(leafItemSettings.LabelPath)) ? leafItemSettings.LabelPath : parent.WeightValuePath;

            for (int index = 0; index < currentData.Count; index++)
            {
                DataInfo item = currentData[index];
                int levelIndex = item.GroupIndex;
                // The leaf flag is set here for every squarified item before
                // ComputeSquarifyDimensional decides whether to recurse.
                item.IsLeafItem = levels == null || ((Render.IsHierarchicalData) ? levelIndex == levels.Count : (!string.IsNullOrEmpty(labelPath) && levelIndex == levels.Count));
                // Top-level items are identified by matching LevelOrderName against the root data
                // collection. A parent that was never laid out (an initial drill below the top
                // level) stands as the panel area.
                bool isRoot = Render.DataCollection.Any(x => x.LevelOrderName.Equals(item.LevelOrderName, this.comparison));
                // For nested items, the first entry of the Parent collection supplies the bounds.
                // Its Rect is in edge form once that parent was laid out.
                Rect parentRect = (isRoot || item.Parent == null) ? panelArea : item.Parent.FirstOrDefault().Rect ?? panelArea;
                // Full padding here, halved in the bounds check below.
                double padding = item.IsLeafItem ? (leafItemSettings != null ? leafItemSettings.Padding : 10) : levels[levelIndex].GroupPadding;
                // In a container at least as wide as it is tall, the row becomes a column averageH
                // wide with items stacked downward. Otherwise it becomes a band averageW tall with
                // items placed left to right.
                if (containerRect.Width >= containerRect.Height)
                {
                    // TOP TO BOTTOM
                    double yOffset = yOffSet + (item.ItemArea / averageH);
                    // Width and Height store the right and bottom edges. RenderLayoutItems
                    // converts them back to sizes.
                    item.Rect = new Rect()
                    {
                        X = xOffSet,
                        Y = yOffSet,
                        Width = xOffSet + averageH,
                        Height = yOffset
                    };
                    yOffSet = yOffset;
                }
                else
                {
                    // Left-to-right placement. In the 100x200 example, areas 3000 and 2000 advance
                    // x by 60 and then 40, and each band ends at y + 50.
                    double xOffset = xOffSet + (item.ItemArea / averageW);
                    item.Rect = new Rect()
                    {
                        X = xOffSet,
                        Y = yOffSet,
                        Width = xOffset,
                        Height = yOffSet + averageW
                    };
                    xOffSet = xOffset;
                }

                // Zero-weight items get a rectangle but are neither rendered nor returned for
                // nesting.
                if (item.Weight > 0)
                {
                    // Top-level items are always kept. A nested row is kept only if its origin,
                    // shifted by half the padding, does not pass the Height and Width values
                    // stored in the parent's rectangle. Rejected items never reach RenderItems or
                    // the nesting recursion.
                    if (isRoot || (Math.Round(rect.Y + (padding / 2)) <= Math.Round(parentRect.Y + (parentRect.Height - parentRect.Y)) &&
                         Math.Round(rect.X + (padding / 2)) <= Math.Round(parentRect.X + (parentRect.Width - parentRect.X))))
                    {
                        RenderItems.Add(item);
                        treeMapCoordinates.Add(item);
                    }
                }
            }

            return treeMapCoordinates;
        }

        /// <summary>
        /// Re render tree map item for selection.
        /// </summary>
        /// <param name="selectionItemDetails">item selection setting details.</param>
        internal void SetItemSetting(List<ItemInfo> selectionItemDetails)
        {
            // Matches each rendered item to a selection entry by the renderer ID prefixed to the
            // item ID. It copies that entry's border, fill and opacity onto the item, which
            // restores the style that RenderLayoutItems stored there. RenderItems must already be
            // built.
            for (int i = 0; i < RenderItems.Count; i++)
            {
                int itemIndex = selectionItemDetails.FindIndex(x => x.ID.Equals(Render.RenderID + RenderItems[i].ID, comparison));
                if (itemIndex != -1)
                {
                    RenderItems[i].Border.Color = selectionItemDetails[itemIndex].BorderColor;
                    RenderItems[i].Fill = selectionItemDetails[itemIndex].Fill;
                    RenderItems[i].Opacity = selectionItemDetails[itemIndex].Opacity;
                    RenderItems[i].Border.Width = selectionItemDetails[itemIndex].BorderWidth;
                }
            }
        }

        /// <summary>
        /// Render Items
        /// </summary>
        internal async Task RenderLayoutItems()
        {
            // RenderItems comes from the last CalculateLayoutItems call. Items whose ItemRendering
            // event is cancelled are removed as the loop runs.
            for (int i = 0; i < RenderItems.Count; i++)
            {
                DataInfo item = RenderItems[i];
                item.IsVisible = true;
                int itemLevel = item.GroupIndex;
                // In drill-down view, only level 0 shows when nothing is drilled. After a drill,
                // levels up to CurrentLevel + 1 show. For example, at CurrentLevel 1, levels 0 to
                // 2 are visible and level 3 is hidden. Hidden items stay in the list without a
                // path or text.
                if (((this.parent.DrillDownView && CurrentLevel == -1 && itemLevel > 0) || (this.parent.DrillDownView && itemLevel > ((this.CurrentLevel == -1 ? 0 : this.CurrentLevel) + 1))))
                {
                    item.IsVisible = false;
                }
                else
                {
                    Rect rect = new Rect()
                    {
                        X = item.Rect.X,
                        Y = item.Rect.Y,
                        Height = item.Rect.Height,
                        Width = item.Rect.Width
                    };
                    string connectorText = string.Empty;
                    bool isLeafLevelItem = item.IsLeafItem;
                    // The ID uses the item's current list position. After a cancelled item is
                    // removed, the next item takes its index.
                    item.ID = "_Level_Index_" + itemLevel.ToString() + "_Item_Index_" + i.ToString();
                    // Half the leaf or group gap is taken off the size. Leaves without leaf
                    // settings get no gap.
                    double gap = ((item.IsLeafItem ? (parent.LeafItemSettings != null ? parent.LeafItemSettings.Gap : 0) : parent.Levels[itemLevel].GroupGap) / 2);
                    Rect parentRect = panelArea;
                    // Squarified rectangles hold edges, so subtracting the origin gives the width
                    // and height.
                    if (parent.LayoutType == LayoutMode.Squarified)
                    {
                        rect.Width = (Math.Abs(rect.X - rect.Width)) - gap;
                        rect.Height = Math.Abs(rect.Y - rect.Height) - gap;
                    }

                    // Mirrors the item within the panel area. For example, a panel at X 0 that is
                    // 400 wide and an item at X 10 that is 50 wide give X = 400 - 50 - 10 = 340
                    // for TopRightBottomLeft. TopLeftBottomRight needs no change.
                    switch (parent.RenderDirection)
                    {
                        case RenderingMode.TopRightBottomLeft:
                            rect.X = (parentRect.X + parentRect.Width) - rect.Width - Math.Abs(parentRect.X - rect.X);
                            break;

                        case RenderingMode.BottomLeftTopRight:
                            rect.Y = (parentRect.Y + parentRect.Height) - rect.Height - Math.Abs(parentRect.Y - rect.Y);
                            break;

                        case RenderingMode.BottomRightTopLeft:
                            rect.X = (parentRect.X + parentRect.Width) - rect.Width - Math.Abs(parentRect.X - rect.X);
                            rect.Y = (parentRect.Y + parentRect.Height) - rect.Height - Math.Abs(parentRect.Y - rect.Y);
                            break;
                    }

                    string format = (item.IsLeafItem) ? ((parent.LeafItemSettings != null) ? parent.LeafItemSettings.LabelFormat : string.Empty) : parent.Levels[itemLevel].HeaderFormat;
                    item.TextVisible = item.IsLeafItem ? ((parent.LeafItemSettings != null) ? parent.LeafItemSettings.ShowLabels : true) : parent.Levels[itemLevel].ShowHeader;
                    string text;
                    // Items at the drilled level show their full path as a breadcrumb. Items at
                    // other levels show their own name and lose the drilled mark when breadcrumbs
                    // are on.
                    if (itemLevel == CurrentLevel)
                    {
                        if (parent.EnableBreadcrumb)
                        {
                            connectorText = "#" + parent.BreadcrumbConnector + "#";
                            // Each '#' separator in the level path is wrapped with the configured
                            // connector between '#' marks, and '#' stays the split point for
                            // RenderTextElement. For example, with connector " - ", "Asia#India"
                            // becomes "Asia# - #India", and a non-zero level adds a leading '#'.
                            text = item.LevelOrderName.Replace("#", connectorText, this.comparison);
                            text = itemLevel != 0 ? "#" + text : text;
                        }
                        else
                        {
                            text = item.Name;
                        }
                    }
                    else
                    {
                        if (parent.EnableBreadcrumb)
                        {
                            item.IsDrilled = false;
                        }

                        text = item.Name;
                    }

                    // A format template filled from the item's data takes precedence. Only when it
                    // yields an empty string is the formatted name or breadcrumb used.
                    string renderText = helper.TextFormatter(format, item.Data);
                    renderText = string.IsNullOrEmpty(renderText) ? helper.FormatValue(text) : renderText;

                    // Expandable groups get a "[+]" marker, or "[-]" once drilled, when drill-down
                    // is on. The marker goes before the text, or after it when right-to-left is
                    // on.
                    renderText = !isLeafLevelItem && item.Children != null && item.Children.Count > 0 && parent.EnableDrillDown ? !item.IsDrilled ? (parent.IsRtlEnabled() ? renderText + " [+]" : "[+] " + renderText) : (parent.IsRtlEnabled() ? renderText + " [-]" : "[-] " + renderText) : renderText;
                    // With grouping separators off, commas are removed, so "1,234" becomes "1234",
                    // unless the breadcrumb connector itself holds a comma.
                    renderText = !parent.EnableGroupingSeparator ? (!connectorText.Contains(",", this.comparison)) ? renderText.Replace(",", string.Empty, this.comparison) : renderText : renderText;
                    // Group headers use their level's header style. Leaves use the leaf label
                    // style, which may be null.
                    TreeMapFontSettings? itemFont = (!isLeafLevelItem) ? parent.Levels[itemLevel].HeaderStyle : (parent.LeafItemSettings != null) ? parent.LeafItemSettings.LabelStyle : null;
                    FontSetting textStyle = new FontSetting();

                    if (itemFont != null)
                    {
                        textStyle.FontStyle = itemFont.FontStyle ?? string.Empty;
                        textStyle.FontFamily = itemFont.FontFamily ?? string.Empty;
                        textStyle.FontWeight = itemFont.FontWeight ?? string.Empty;
                        textStyle.Opacity = itemFont.Opacity;
                        textStyle.Color = itemFont.Color ?? string.Empty;
                    }

                    // A configured size wins. Otherwise leaves fall back to the theme label size
                    // or 12px. Headers without a size keep the FontSetting default.
                    textStyle.Size = !string.IsNullOrEmpty(itemFont?.Size) ? itemFont.Size : isLeafLevelItem ? (!string.IsNullOrEmpty(Render.ThemeStyle.LabelFontSize) ? Render.ThemeStyle.LabelFontSize : "12px") : textStyle.Size;
                    textStyle.FontFamily = itemFont != null ? textStyle.FontFamily : !string.IsNullOrEmpty(Render.ThemeStyle.LabelFontFamily) ? Render.ThemeStyle.LabelFontFamily : textStyle.FontFamily;
                    textStyle.FontWeight = itemFont != null ? textStyle.FontWeight : !string.IsNullOrEmpty(Render.ThemeStyle.FontWeight) ? Render.ThemeStyle.FontWeight : textStyle.FontWeight;
                    // A leaf or level border replaces the item's border only when one is
                    // configured.
                    if (item.IsLeafItem && parent.LeafItemSettings != null && parent.LeafItemSettings.Border != null)
                    {
                        item.Border = new BorderSetting()
                        {
                            Color = parent.LeafItemSettings.Border.Color ?? string.Empty,
                            Width = parent.LeafItemSettings.Border.Width
                        };
                    }
                    else if (!item.IsLeafItem && parent.Levels != null && parent.Levels.Count > 0 && parent.Levels[item.GroupIndex].Border != null)
                    {
                        item.Border = new BorderSetting()
                        {
                            Color = parent.Levels[item.GroupIndex].Border.Color ?? string.Empty,
                            Width = parent.Levels[item.GroupIndex].Border.Width
                        };
                    }

                    // The fill and opacity come from configured colors, color mapping or the
                    // palette. They are set before selection styling so that selection can save
                    // and then override them.
                    ItemColor itemColor = GetItemColor(item.IsLeafItem, item);
                    item.Fill = itemColor.Fill ?? string.Empty;
                    item.Opacity = itemColor.Opacity;
                    // Reapplies a selection that is still active after re-rendering, skipping
                    // labels that carry the "[+]" drill marker.
                    if ((parent.SelectionSettings != null) && Render.HighlightSelection?.SelectionItemDetails.Count > 0)
                    {
                        if (!(renderText.Contains("[+]", this.comparison) || renderText.Contains("[+]", this.comparison)))
                        {
                            for (int j = 0; j < Render.HighlightSelection.SelectionItemDetails.Count; j++)
                            {
                                ItemInfo secondarySelection = Render.HighlightSelection.SelectionItemDetails[j];
                                TreeMapBorderSettings border = parent.SelectionSettings.Border;
                                // Matches only entries whose recorded fill is the selection fill,
                                // which means the selection style is currently applied.
                                if (secondarySelection.ID.Equals(Render.RenderID + item.ID, this.comparison) && secondarySelection.Fill == parent.SelectionSettings.Fill)
                                {
                                    // The entry now holds the item's newly computed style, which
                                    // SetItemSetting copies back when the selection is cleared.
                                    secondarySelection.BorderColor = item.Border.Color;
                                    secondarySelection.Fill = item.Fill;
                                    secondarySelection.Opacity = item.Opacity;
                                    secondarySelection.BorderWidth = item.Border.Width;
                                    // Drilled items keep their normal style while the selection
                                    // entry is still updated.
                                    if (!item.IsDrilled)
                                    {
                                        item.Fill = parent.SelectionSettings.Fill ?? string.Empty;
                                        item.Opacity = parent.SelectionSettings.Opacity;
                                        item.Border.Color = (border != null && !string.IsNullOrEmpty(border.Color)) ? border.Color : string.Empty;
                                        item.Border.Width = (border != null) ? parent.SelectionSettings.Border.Width : 0;
                                    }
                                }
                            }
                        }
                    }

                    // Leaf labels use the leaf label position, defaulting to TopLeft. Headers map
                    // Near to TopLeft, Center to TopCenter and any other alignment to TopRight.
                    string position = isLeafLevelItem ? (parent.LeafItemSettings != null ? parent.LeafItemSettings.LabelPosition.ToString() : LabelPosition.TopLeft.ToString())
                        : parent.Levels != null && parent.Levels.Count > 0 ? (parent.Levels[itemLevel].HeaderAlignment == Alignment.Near) ? "TopLeft" : (parent.Levels[itemLevel].HeaderAlignment == Alignment.Center) ? "TopCenter" : "TopRight" : Alignment.Near.ToString();

                    ItemRenderingEventArgs itemArgs = new ItemRenderingEventArgs()
                    {
                        Text = renderText,
                        CurrentItem = item.Data
                    };

                    // The handler may change the text or set Cancel. It runs after all style
                    // decisions, so it sees the final label text.
                    await SfBaseUtils.InvokeEvent(parent.Events?.ItemRendering, itemArgs);

                    // The SVG path is built from the mirrored, gap-adjusted rectangle, and every
                    // item gets the renderer's current ElementIndex as its tab index.
                    if (!itemArgs.Cancel)
                    {
                        item.Path = helper.GetPath(rect);
                        item.TabIndex = Render.ElementIndex;
                        // Changed text has its ${field} placeholders filled from the item's data.
                        if (itemArgs.Text != renderText)
                        {
                            itemArgs.Text = helper.TextFormatter(itemArgs.Text, item.Data);
                        }

                        RenderItemText(itemArgs.Text, item, textStyle, rect, position, item.ID, connectorText);
                    }
                    else
                    {
                        // Stepping the index back keeps the next item, which has shifted into slot
                        // i, from being skipped.
                        RenderItems.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Process Layout panel view.
        /// </summary>
        internal async Task ProcessLayoutPanel()
        {
            // Nothing is laid out when the data collection is null or empty.
            if (Render.DataCollection != null && Render.DataCollection.Count > 0)
            {
                List<DataInfo> initialDrillDownData = new List<DataInfo>();
                // The initial drill-down is applied only on the first render, while no drill
                // history exists, and only when a group name is set.
                if (parent.InitialDrillDown != null && parent.InitialDrillDown.GroupIndex > -1 &&
                     !string.IsNullOrEmpty(parent.InitialDrillDown.GroupName) && Render.DrilledLevelItems?.Count == 0)
                {
                    initialDrillDownData = helper.GetDrillDownData(Render.DataCollection, initialDrillDownData, this.Render.InitialDrill);
                }

                if (parent.InitialDrillDown != null && parent.InitialDrillDown.GroupIndex > -1 &&
                    Render.DrilledLevelItems.Count == 0)
                {
                    // CurrentLevel follows the configured initial group index even when no
                    // matching data was found.
                    CurrentLevel = parent.InitialDrillDown.GroupIndex;
                }

                if (initialDrillDownData.Count > 0)
                {
                    // Records the initial drill as the first breadcrumb entry, named by the first
                    // matched item's level path, so later renders skip the initial drill-down.
                    Render.DrilledLevelItems.Add(new DataInfo()
                    {
                        Name = initialDrillDownData.FirstOrDefault().LevelOrderName,
                        ProcessedData = initialDrillDownData.FirstOrDefault()
                    });
                }

                // A docked, visible legend with items makes the layout use TotalRect, as long as
                // it has a positive size. Otherwise the plain area rectangle is used.
                if (parent.TreeMapLegend != null && parent.LegendSettings != null && parent.LegendSettings.Position != LegendPosition.Float && parent.TreeMapLegend.LegendItems.Count > 0 && parent.LegendSettings.Visible
                    && Render.TotalRect.Height > 0 && Render.TotalRect.Width > 0)
                {
                    panelArea = new Rect()
                    {
                        X = Render.TotalRect.X,
                        Y = Render.TotalRect.Y,
                        Height = Render.TotalRect.Height,
                        Width = Render.TotalRect.Width
                    };
                }
                else
                {
                    panelArea = new Rect()
                    {
                        X = Render.AreaRect.X,
                        Y = Render.AreaRect.Y,
                        Height = Render.AreaRect.Height,
                        Width = Render.AreaRect.Width
                    };
                }

                // The data to lay out is chosen in this order: a drilled item's children, then the
                // initial drill-down data, then the whole collection.
                await CalculateLayoutItems((Render.DrilledItem != null && Render.DrilledItem.Count > 0) ? Render.DrilledItem : ((initialDrillDownData.Count > 0) ? initialDrillDownData : Render.DataCollection), panelArea);
            }
        }

        /// <summary>
        /// CalculateLayoutItems.
        /// </summary>
        /// <param name="data">layout items.</param>
        /// <param name="area">area.</param>
        internal async Task CalculateLayoutItems(List<DataInfo> data, Rect area)
        {
            // Without a weight path no layout runs, and RenderItems keeps its previous contents.
            if (!string.IsNullOrEmpty(parent.WeightValuePath))
            {
                // Starting a new list means items from an earlier layout do not carry over.
                RenderItems = new List<DataInfo>();
                // Matches every slice-and-dice mode, whether auto, horizontal or vertical, by the
                // enum name. Every other mode uses the squarified layout.
                if (parent.LayoutType.ToString().Contains(@"SliceAndDice", this.comparison))
                {
                    ComputeSliceAndDiceDimensional(data, area);
                }
                else
                {
                    // The squarified layout works in edge form, so Width and Height are passed as
                    // the right and bottom coordinates.
                    ComputeSquarifyDimensional(data, new Rect()
                    {
                        X = area.X,
                        Y = area.Y,
                        Height = area.Height + area.Y,
                        Width = area.Width + area.X
                    });
                }

                // Rendering runs only after the layout has filled RenderItems.
                await RenderLayoutItems();
            }
        }

        /// <summary>
        /// Render text element
        /// </summary>
        /// <param name="text">text</param>
        /// <param name="item">corresponding item</param>
        /// <param name="textStyle">text style</param>
        /// <param name="rect">Rectange area</param>
        /// <param name="position">position</param>
        /// <param name="id">unique id</param>
        /// <param name="connectorText">Breadcrumb connector text</param>
        private void RenderItemText(string text, DataInfo item, FontSetting textStyle, Rect rect, string position, string id, string connectorText)
        {
            // Explicit "<br>" breaks in the label override the line splitting by the intersect
            // action further down.
            string[] spanText = text.Contains("<br>", this.comparison) ? text.Split("<br>") : null;
            double.Parse(helper.SizeConverter(textStyle.Size), null);
            // Splits or trims the text to fit the rectangle according to the leaf intersect
            // action, which is also used for group headers. With no leaf settings, the action is
            // None.
            List<string> splitedText = helper.LabelInterSectAction(rect, text, (parent.LeafItemSettings != null) ? parent.LeafItemSettings.InterSectAction : LabelAlignment.None, textStyle);

            // The label is positioned by the first line's measured size.
            SizeInfo availableSize = helper.MeasureTextSize(splitedText.FirstOrDefault(), textStyle);
            double labelHeight = 0;
            List<string> spanTextcollection = new List<string>();
            bool isMinus = false;

            // In right-to-left mode, a label too wide for its rectangle is trimmed so that its
            // drill marker stays visible.
            if (parent.IsRtlEnabled())
            {
                var textSize = helper.MeasureTextSize(text, textStyle);
                int minusIndex = item.IsDrilled ? text.IndexOf("[-]", this.comparison) : text.IndexOf("[+]", this.comparison);
                if (minusIndex != -1 && rect.Width < textSize.Width)
                {
                    // Takes the marker with the one character before it, such as the space in
                    // "Asia [+]", which yields " [+]". It then trims the first line to the width
                    // minus the marker width and 10 before appending it.
                    string drillString = text.Substring(minusIndex - 1, (text.Length - (minusIndex)) + 1);
                    var size = helper.MeasureTextSize("[+]", textStyle);
                    splitedText[0] = helper.TrimText(rect.Width - size.Width - 10, splitedText[0], textStyle) + drillString;
                    isMinus = true;
                }
            }

            // The position is found from the first line only, before any multi-line adjustments.
            Rect itemRect = helper.FindLabelLocation(rect, position, availableSize, "Text", isMinus);

            if (spanText != null)
            {
                List<double> width = new List<double>();
                List<string> collection = new List<string>();
                for (int j = 0; j < spanText.Length; j++)
                {
                    // Each explicit line is trimmed to the rectangle width minus 5. The line
                    // heights are summed and the widest width is kept.
                    string trimmedText = helper.TrimText(rect.Width - 5, spanText[j], textStyle);
                    availableSize = helper.MeasureTextSize(trimmedText, textStyle);
                    labelHeight += availableSize.Height;
                    width.Add(availableSize.Width);
                    collection.Add(trimmedText);
                }

                splitedText = collection;
                availableSize.Width = width.Max();
                availableSize.Height = labelHeight;
            }

            // For the wrap actions and None, lines are kept while their running height stays below
            // the rectangle height minus 5. Since the total only grows, every line after the first
            // one that fails is dropped too.
            if (parent.LeafItemSettings != null && (parent.LeafItemSettings.InterSectAction == LabelAlignment.WrapByWord || parent.LeafItemSettings.InterSectAction == LabelAlignment.Wrap || parent.LeafItemSettings.InterSectAction == LabelAlignment.None))
            {
                labelHeight = 0;
                for (int i = 0; i < splitedText.Count; i++)
                {
                    availableSize = helper.MeasureTextSize(splitedText[i], textStyle);
                    labelHeight += availableSize.Height;
                    if ((rect.Height - 5) > labelHeight)
                    {
                        spanTextcollection.Add(splitedText[i]);
                    }
                }

                // Under Wrap, if lines were dropped, the last kept line loses its final character
                // and gets "...", so "Tokyo" becomes "Toky...". A line that would be only "..." is
                // removed.
                if (parent.LeafItemSettings.InterSectAction == LabelAlignment.Wrap && splitedText.Count != spanTextcollection.Count)
                {
                    var index = spanTextcollection.Count - 1;
                    if (spanTextcollection.Count > 0)
                    {
                        string temp = spanTextcollection[index];
                        temp = temp.Substring(0, temp.Length - 1) + "...";
                        spanTextcollection.RemoveAt(index);
                        if (temp != "...")
                        {
                            spanTextcollection.Add(temp);
                        }
                    }
                }
            }
            else
            {
                // Other intersect actions show just the first line.
                string currentSPanText = splitedText.FirstOrDefault();
                spanTextcollection.Add(currentSPanText);
            }

            // The label origin is the location that FindLabelLocation returned. Later lines are
            // offset from it in RenderTextElement.
            Title childText = new Title()
            {
                ID = id + "_Text",
                Font = textStyle,
                X = itemRect.X,
                Y = itemRect.Y
            };
            // Without a configured color, the label color comes from helper.GetSaturatedColor
            // applied to the item's fill.
            if (string.IsNullOrEmpty(textStyle.Color))
            {
                textStyle.Color = helper.GetSaturatedColor(item.Fill);
            }

            RenderTextElement(item, childText, spanTextcollection, connectorText);
        }

        /// <summary>
        /// render data label element
        /// </summary>
        /// <param name="item">data</param>
        /// <param name="itemText">item text</param>
        /// <param name="spanText">data lable body element</param>
        /// <param name="connectorText">Breadcrumb connector text</param>
        /// <param name="isMinus">minus</param>
        private void RenderTextElement(DataInfo item, Title itemText, List<string> spanText, string connectorText, bool isMinus = false)
        {
            // Uses the first line, or the last when isMinus is set. An empty list gives an empty
            // label.
            string currentSPanText = spanText.Count > 0 ? isMinus ? spanText[spanText.Count - 1] : spanText[0] : string.Empty;
            // Both lists are replaced on every render, so labels from earlier renders do not
            // remain.
            item.TextList = new List<Title>();
            item.ItemText = new List<Title>();

            // A breadcrumb label is split on '#' into pieces, such as the names and the connector,
            // and each piece becomes its own text element.
            if (!string.IsNullOrEmpty(currentSPanText) && !string.IsNullOrEmpty(connectorText) ? currentSPanText.Contains(connectorText, this.comparison) : false)
            {
                string[] textSplit = currentSPanText.Split('#');
                double x = itemText.X;
                for (int i = 0; i < textSplit.Length; i++)
                {
                    string textCollection = textSplit[i].Contains(connectorText, this.comparison) && !string.IsNullOrEmpty(connectorText) ? connectorText : textSplit[i];
                    SizeInfo size = helper.MeasureTextSize(textCollection, itemText.Font);

                    item.ItemText.Add(new Title()
                    {
                        ID = itemText.ID + "_" + i.ToString(),
                        X = x,
                        Y = itemText.Y,
                        Text = textCollection,
                        Font = itemText.Font
                    });
                    // Pieces are laid out left to right, each starting at the previous piece's
                    // measured width.
                    x += size.Width;
                }
            }
            else
            {
                item.ItemText.Add(new Title()
                {
                    Text = currentSPanText,
                    ID = itemText.ID,
                    X = itemText.X,
                    Y = itemText.Y,
                    Font = itemText.Font
                });
            }

            // Lines after the first go into TextList, each moved down by its index times its own
            // measured height.
            if (spanText.Count > 1)
            {
                for (int i = 1; i < spanText.Count; i++)
                {
                    SizeInfo size = helper.MeasureTextSize(spanText[i], itemText.Font);
                    item.TextList.Add(new Title()
                    {
                        Text = spanText[i],
                        ID = itemText.ID,
                        X = itemText.X,
                        Y = itemText.Y + (i * size.Height)
                    });
                }
            }
        }

        /// <summary>
        /// Get item color
        /// </summary>
        /// <param name="isLeafItem">is leaf item</param>
        /// <param name="item">item</param>
        /// <returns>item color</returns>
        internal ItemColor GetItemColor(bool isLeafItem, DataInfo item)
        {
            // The configured fill and opacity come from the leaf settings for leaves, with an
            // empty fill and opacity 1 when there are none, and from the level for groups.
            string fill = isLeafItem ? (parent.LeafItemSettings != null ? parent.LeafItemSettings.Fill : string.Empty) : parent.Levels[item.GroupIndex].Fill;
            double opacity = isLeafItem ? (parent.LeafItemSettings != null ? (parent.LeafItemSettings.Opacity) : 1) : parent.Levels[item.GroupIndex].Opacity;
            // Color mapping, when any applies to this item's level or to leaves, takes precedence
            // over the palette logic below.
            List<ColorMappingSetting> colorMapping = helper.GetMappingColor(isLeafItem, item.GroupIndex);
            if (colorMapping.Count > 0)
            {
                // Both the equal-value and range-value fields are read from the item's data.
                // Missing fields become empty strings for ColorMap.
                item.Data.TryGetValue(parent.RangeColorValuePath, out var rangeValue);
                item.Data.TryGetValue(parent.EqualColorValuePath, out var equalValue);
                ItemColor rangeColor = helper.ColorMap(colorMapping, (equalValue ?? string.Empty).ToString(), (rangeValue ?? string.Empty).ToString());
                fill = (!string.IsNullOrEmpty(rangeColor.Fill)) ? rangeColor.Fill : fill;
                // The mapping's opacity is always used, even when its fill is empty and the
                // configured fill is kept.
                opacity = rangeColor.Opacity;
            }
            else
            {
                for (int i = 0; i < Render.Data.Count; i++)
                {
                    // Finds the top-level entry that the item descends from, using the first '#'
                    // segment of its level path. Nested items therefore share their top-level
                    // ancestor's color.
                    if (Render.Data[i].LevelOrderName.Equals(item.LevelOrderName.Split('#').FirstOrDefault(), this.comparison))
                    {
                        Render.Data[i].Data.TryGetValue(parent.ColorValuePath, out var colorValue);
                        // A configured fill wins. Next comes the value at the color value path,
                        // then the palette color at the ancestor's position modulo the palette
                        // length (with 3 colors, index 4 takes the second), and then gray.
                        fill = !string.IsNullOrEmpty(fill) ? fill : !string.IsNullOrEmpty(parent.ColorValuePath) ? (colorValue ?? string.Empty).ToString() : (parent.Palette != null && parent.Palette.Length != 0) ? parent.Palette[i % parent.Palette.Length] : "#808080";
                    }
                }
            }

            return new ItemColor()
            {
                Fill = fill,
                Opacity = opacity
            };
        }

        /// <summary>
        /// Clears the references to the tree map, helper, renderer, items and panel area. The
        /// instance must not be used for layout or rendering afterwards.
        /// </summary>
        internal void Dispose()
        {
            parent = null;
            helper = null;
            RenderItems = null;
            Render = null;
            panelArea = null;
        }
    }
}
