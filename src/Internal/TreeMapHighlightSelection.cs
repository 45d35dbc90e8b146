/*
 * Works out which tree map items and legend entries are highlighted on hover or selected on click,
 * starting from the element ID of the shape involved or from a data item. ProcessHighlight and
 * ProcessSelection first clear their result lists and refresh IsEqualOrRange through
 * GetColorMappingType. From a tree map item, they find its legend entry with GetLegendIndex; from
 * a legend entry, they find its render items with GetItemIndex. FindHighlightItems then widens the
 * set by mode to children, the parent chain or the whole top-level group. Results are kept as
 * paired ID and style lists, which RetrieveSetting flattens into SelectionHighlightDetails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Blazor.TreeMap.Internal;

namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// A class that handles the highlight and selection of the tree map items and legend items.
    /// </summary>
    internal class TreeMapHighlightSelection
    {
        /// <summary>
        /// Supplies the renderer, render items, legend, levels and settings that every method
        /// reads; Dispose sets it to null, after which the other methods would dereference null.
        /// </summary>
        private ITreeMap treeMap;

        /// <summary>
        /// Legend indexes are turned into ID text with the invariant culture, so the IDs built here
        /// have the same digits whatever the user's culture is.
        /// </summary>
        private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// Element ID of the last selection, kept until RetrieveSetting clears it for a
        /// non-highlight request; it is empty when nothing was matched.
        /// </summary>
        internal string SelectionId { get; set; } = string.Empty;

        internal string HighlightId { get; set; } = string.Empty;

        /// <summary>
        /// Holds the prefixed IDs of the highlighted items. Each entry is added together with the
        /// MouseOverItemDetails entry at the same position, so the two lists stay parallel.
        /// </summary>
        internal List<string> HighlightItemId { get; set; } = new List<string>();

        /// <summary>
        /// Holds the prefixed IDs of the selected items, parallel to SelectionItemDetails.
        /// ProcessHighlight also reads the details list to skip elements that are already selected.
        /// </summary>
        internal List<string> SelectionItemId { get; set; } = new List<string>();

        internal List<ItemInfo> MouseOverItemDetails { get; set; } = new List<ItemInfo>();

        internal List<ItemInfo> SelectionItemDetails { get; set; } = new List<ItemInfo>();

        /// <summary>
        /// Holds at most one legend element ID per hover, parallel to LegendHoverItemDetails, with
        /// the entry's fill, opacity and stroke.
        /// </summary>
        internal List<string> LegendHighlightId { get; set; } = new List<string>();

        internal List<ItemInfo> LegendHoverItemDetails { get; set; } = new List<ItemInfo>();

        /// <summary>
        /// Holds at most one legend element ID per selection, parallel to
        /// LegendSelectionItemDetails, whose entries also carry that ID.
        /// </summary>
        internal List<string> LegendSelectionId { get; set; } = new List<string>();

        internal List<ItemInfo> LegendSelectionItemDetails { get; set; } = new List<ItemInfo>();

        /// <summary>
        /// Constructor for tree map highlight and selection.
        /// </summary>
        /// <param name="treeMap">The TreeMap.</param>
        internal TreeMapHighlightSelection(ITreeMap treeMap)
        {
            this.treeMap = treeMap;
        }

        /// <summary>
        /// True when colours come from equal or range colour mapping. It changes how legend entries
        /// and render items are matched. GetColorMappingType only ever assigns true, so once set
        /// the flag stays set for later calls.
        /// </summary>
        internal bool IsEqualOrRange { get; set; } = false;

        /// <summary>
        /// Returns the positions in renderItems of the items that belong to one legend entry, so
        /// callers can read those items back by index.
        /// </summary>
        private int[] GetItemIndex(List<DataInfo> renderItems, string levelOrderName, string legendColor)
        {
            // Matching by level order name is used when duplicate legends are removed, when the
            // name is not a legend element ID, or when equal or range colour mapping is active.
            // Otherwise the name is a legend shape ID and items are matched by index text.
            if (treeMap.LegendSettings.RemoveDuplicateLegend || !levelOrderName.Contains("_Legend_") || IsEqualOrRange)
            {
                // With equal or range mapping, an item must match both the level order name and
                // the legend fill; otherwise the level order name alone decides.
                return renderItems.Select((item, index) => new { item, index }).Where(x => IsEqualOrRange ? x.item.LevelOrderName == levelOrderName && x.item.Fill == legendColor : x.item.LevelOrderName == levelOrderName).Select(x => x.index).ToArray();
            }
            else
            {
                string legendId = treeMap.LegendSettings.Mode == LegendMode.Default ? "_Legend_Shape_Index_" : "_Legend_Index_";
                // Compares the text after "_Item_Index_" in each item ID with the text after the
                // legend marker. For example, an item ending "_Item_Index_5" matches
                // "..._Legend_Index_5" in Interactive mode.
                return renderItems.Select((item, index) => new { item, index }).Where(x => x.item.ID.Split("_Item_Index_")[1].Equals(levelOrderName.Split(legendId)[1])).Select(x => x.index).ToArray();
            }
        }

        /// <summary>
        /// Rebuilds the hover results for the element under the pointer, which is either a tree map
        /// item or a legend entry. If the element is already selected, every hover list is left
        /// empty.
        /// </summary>
        internal void ProcessHighlight(string elementId)
        {
            HighlightItemId = new List<string>();
            MouseOverItemDetails = new List<ItemInfo>();
            LegendHighlightId = new List<string>();
            LegendHoverItemDetails = new List<ItemInfo>();
            this.HighlightId = string.Empty;
            GetColorMappingType();
            // Selection detail IDs carry the render ID prefix, so this ordinal match only succeeds
            // when elementId is that full prefixed ID.
            int selectionID = SelectionItemDetails.Count > 0 ? SelectionItemDetails.FindIndex(o => o.ID.Equals(elementId, StringComparison.Ordinal)) : -1;
            if (selectionID == -1)
            {
                if (elementId.Contains("_Item_Index", StringComparison.InvariantCulture))
                {
                    // The seventh underscore-separated segment of an item element ID is read as
                    // the index into the render item list; a non-numeric segment makes int.Parse
                    // throw.
                    DataInfo item = treeMap.Renderer.PanelRender.RenderItems[int.Parse(elementId.Split('_')[6])];
                    if (treeMap.LegendSettings != null && treeMap.LegendSettings.Visible && treeMap.TreeMapLegend != null && treeMap.TreeMapLegend.LegendItems.Count > 0)
                    {
                        // With a single legend entry, that entry is used without matching;
                        // otherwise GetLegendIndex returns -1 when no entry fits, and the legend
                        // part is skipped.
                        int id = treeMap.TreeMapLegend.LegendItems.Count == 1 ? 0 : GetLegendIndex(item);
                        if (id != -1)
                        {
                            LegendInfo legendInfo = treeMap.TreeMapLegend.LegendItems[id];
                            LegendHighlightId.Add(treeMap.LegendSettings.Mode == LegendMode.Default ? treeMap.Renderer.RenderID + "_Legend_Shape_Index_" + id.ToString(culture) : treeMap.Renderer.RenderID + "_Legend_Index_" + id.ToString(culture));
                            LegendHoverItemDetails.Add(new ItemInfo() { Fill = legendInfo.Fill, Opacity = legendInfo.Opacity, BorderColor = legendInfo.StrokeColor, BorderWidth = legendInfo.StrokeWidth });
                        }
                    }

                    // Default and Child modes include the hovered item itself. Parent and All
                    // modes leave it to FindHighlightItems, which adds it as part of its own walk.
                    if (treeMap.HighlightSettings.Mode == HighLightMode.Default || treeMap.HighlightSettings.Mode == HighLightMode.Child)
                    {
                        HighlightItemId.Add(treeMap.Renderer.RenderID + item.ID);
                        MouseOverItemDetails.Add(new ItemInfo { Fill = item.Fill, Opacity = item.Opacity, BorderColor = item.Border.Color, BorderWidth = item.Border.Width });
                    }

                    if (treeMap.HighlightSettings.Mode != HighLightMode.Default)
                    {
                        // Default mode returns before this point. Child, Parent and All pass their
                        // mode name as text, and FindHighlightItems compares it ordinally.
                        FindHighlightItems(treeMap.Renderer.RenderID, MouseOverItemDetails, item, new List<string>(), treeMap.HighlightSettings.Mode.ToString(), HighlightItemId);
                    }

                    this.HighlightId = elementId;
                }
                else
                {
                    if (treeMap.LegendSettings != null && treeMap.LegendSettings.Visible && treeMap.TreeMapLegend != null && treeMap.TreeMapLegend.LegendItems.Count > 0)
                    {
                        // A legend element ID carries its index in the fifth segment in Default
                        // mode and in the fourth segment otherwise.
                        int id = treeMap.LegendSettings.Mode == LegendMode.Default ? int.Parse(elementId.Split('_')[4]) : int.Parse(elementId.Split('_')[3]);
                        if (id != -1)
                        {
                            LegendInfo legendInfo = treeMap.TreeMapLegend.LegendItems[id];
                            LegendHighlightId.Add(treeMap.LegendSettings.Mode == LegendMode.Default ? treeMap.Renderer.RenderID + "_Legend_Shape_Index_" + id.ToString(culture) : treeMap.Renderer.RenderID + "_Legend_Index_" + id.ToString(culture));
                            LegendHoverItemDetails.Add(new ItemInfo() { Fill = legendInfo.Fill, Opacity = legendInfo.Opacity, BorderColor = legendInfo.StrokeColor, BorderWidth = legendInfo.StrokeWidth });
                            for (int i = 0; i < treeMap.TreeMapLegend.LegendItems[id].LevelOrderName.Count; i++)
                            {
                                List<DataInfo> renderItem = treeMap.Renderer.PanelRender.RenderItems;
                                // Picks the name used to find this entry's render items: the
                                // entry's i-th level order name when levels exist, when duplicate
                                // legends are removed with the matching ID state, or when equal or
                                // range mapping is on; otherwise it uses the entry's shape ID.
                                string levelOrderName = (treeMap.Levels != null && treeMap.Levels.Count > 0) || (treeMap.LegendSettings.RemoveDuplicateLegend && (treeMap.LegendSettings.Mode == LegendMode.Interactive ? treeMap.TreeMapLegend.LegendItems[id].ID == null : treeMap.TreeMapLegend.LegendItems[id].ID != null)) || IsEqualOrRange ? treeMap.TreeMapLegend.LegendItems[id].LevelOrderName[i] : treeMap.TreeMapLegend.LegendItems[id].ShapeID;
                                int[] index = GetItemIndex(renderItem, levelOrderName, treeMap.TreeMapLegend.LegendItems[id].Fill);
                                for (int j = 0; j < index.Length; j++)
                                {
                                    var item = treeMap.Renderer.PanelRender.RenderItems[index[j]];
                                    HighlightItemId.Add(treeMap.Renderer.RenderID + item.ID);
                                    MouseOverItemDetails.Add(new ItemInfo { Fill = item.Fill, Opacity = item.Opacity, BorderColor = item.Border.Color, BorderWidth = item.Border.Width });
                                }
                            }
                        }
                        // The legend path records HighlightId only when a visible legend with
                        // items exists; otherwise HighlightId stays empty.
                        this.HighlightId = elementId;
                    }
                }
            }
        }

        /// <summary>
        /// Sets IsEqualOrRange to true when leaf colour mapping is present and either an equal
        /// colour value path is set, or a range colour value path is set and some mapping has a
        /// start, an end and a colour.
        /// </summary>
        private void GetColorMappingType()
        {
            if (treeMap.LeafItemSettings?.ColorMapping != null && treeMap.LeafItemSettings.ColorMapping.Count > 0)
            {
                if (!string.IsNullOrEmpty(treeMap.EqualColorValuePath))
                {
                    IsEqualOrRange = true;
                    return;
                }
                for (int i = 0; i < treeMap.LeafItemSettings.ColorMapping.Count; i++)
                {
                    if (!string.IsNullOrEmpty(treeMap.RangeColorValuePath))
                    {
                        if (treeMap.LeafItemSettings.ColorMapping[i].StartRange.HasValue && treeMap.LeafItemSettings.ColorMapping[i].EndRange.HasValue && treeMap.LeafItemSettings.ColorMapping[i].Color != null)
                        {
                            IsEqualOrRange = true;
                            // Once a complete range mapping is found at position 2 or later, the
                            // loop stops early. The flag is already true, so stopping does not
                            // change the result.
                            if (i > 1)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the selection results either from an element ID or from a data item passed
        /// directly by SelectTreemapItem. When a data item is given, it is used instead of the
        /// index in the ID.
        /// </summary>
        internal void ProcessSelection(string elementId, DataInfo data = null)
        {
            this.SelectionItemId = new List<string>();
            this.SelectionItemDetails = new List<ItemInfo>();
            this.SelectionId = string.Empty;
            this.LegendSelectionId = new List<string>();
            this.LegendSelectionItemDetails = new List<ItemInfo>();
            GetColorMappingType();
            if (elementId.Contains("_Item_Index", StringComparison.InvariantCulture) || data != null)
            {
                if (treeMap.SelectionSettings != null)
                {
                    // Uses the supplied data item when there is one; otherwise it reads the render
                    // item at the index held in the seventh ID segment.
                    DataInfo item = data != null ? data : treeMap.Renderer.PanelRender.RenderItems[int.Parse(elementId.Split('_')[6])];
                    if (treeMap.LegendSettings != null && treeMap.LegendSettings.Visible && treeMap.TreeMapLegend != null && treeMap.TreeMapLegend.LegendItems.Count > 0)
                    {
                        int id;

                        id = treeMap.TreeMapLegend.LegendItems.Count == 1 ? 0 : GetLegendIndex(item);
                        if (id != -1)
                        {
                            LegendInfo legendInfo = treeMap.TreeMapLegend.LegendItems[id];
                            string legendID = treeMap.LegendSettings.Mode == LegendMode.Default ? treeMap.Renderer.RenderID + "_Legend_Shape_Index_" + id.ToString(culture) : treeMap.Renderer.RenderID + "_Legend_Index_" + id.ToString(culture);
                            LegendSelectionId.Add(legendID);
                            LegendSelectionItemDetails.Add(new ItemInfo() { ID = legendID, Fill = legendInfo.Fill, Opacity = legendInfo.Opacity, BorderColor = legendInfo.StrokeColor, BorderWidth = legendInfo.StrokeWidth });
                        }
                    }

                    if (treeMap.SelectionSettings.Mode == SelectionMode.Default || treeMap.SelectionSettings.Mode == SelectionMode.Child)
                    {
                        this.SelectionItemId.Add(treeMap.Renderer.RenderID + item.ID);
                        this.SelectionItemDetails.Add(new ItemInfo() { ID = treeMap.Renderer.RenderID + item.ID, Fill = item.Fill, Opacity = item.Opacity, BorderColor = item.Border.Color, BorderWidth = item.Border.Width });
                    }

                    if (treeMap.SelectionSettings.Mode != SelectionMode.Default)
                    {
                        // In Child mode the selected item is already in the lists, so only its
                        // visible descendants are added here. Parent and All add the item
                        // themselves.
                        this.FindHighlightItems(treeMap.Renderer.RenderID, this.SelectionItemDetails, item, new List<string>(), treeMap.SelectionSettings.Mode.ToString(), this.SelectionItemId);
                    }

                    // For a data-driven selection, the ID is built from the render ID and the item
                    // ID, because the element ID passed in is empty.
                    this.SelectionId = data != null ? treeMap.Renderer.RenderID + data.ID : elementId;
                    // Returning here keeps the legend branch below from also running for the same
                    // item.
                    return;
                }
            }

            // Reached for legend clicks, and also for item IDs when SelectionSettings is null. An
            // empty elementId, such as from SelectTreemapItem with no match, leaves every
            // selection list empty.
            if (!string.IsNullOrEmpty(elementId) && treeMap.LegendSettings != null && treeMap.LegendSettings.Visible && treeMap.TreeMapLegend != null && treeMap.TreeMapLegend.LegendItems.Count > 0)
            {
                int id = treeMap.LegendSettings.Mode == LegendMode.Default ? int.Parse(elementId.Split('_')[4]) : int.Parse(elementId.Split('_')[3]);
                if (id != -1)
                {
                    LegendInfo legendInfo = treeMap.TreeMapLegend.LegendItems[id];
                    string legendID = treeMap.LegendSettings.Mode == LegendMode.Default ? treeMap.Renderer.RenderID + "_Legend_Shape_Index_" + id.ToString(culture) : treeMap.Renderer.RenderID + "_Legend_Index_" + id.ToString(culture);
                    LegendSelectionId.Add(legendID);
                    LegendSelectionItemDetails.Add(new ItemInfo() { ID = legendID, Fill = legendInfo.Fill, Opacity = legendInfo.Opacity, BorderColor = legendInfo.StrokeColor, BorderWidth = legendInfo.StrokeWidth });
                    for (int i = 0; i < treeMap.TreeMapLegend.LegendItems[id].LevelOrderName.Count; i++)
                    {
                        List<DataInfo> renderItem = treeMap.Renderer.PanelRender.RenderItems;
                        // Uses the same name choice as the hover path, so hovering and clicking
                        // one legend entry mark the same render items.
                        string levelOrderName = (treeMap.Levels != null && treeMap.Levels.Count > 0) || (treeMap.LegendSettings.RemoveDuplicateLegend && (treeMap.LegendSettings.Mode == LegendMode.Interactive ? treeMap.TreeMapLegend.LegendItems[id].ID == null : treeMap.TreeMapLegend.LegendItems[id].ID != null)) || IsEqualOrRange ? treeMap.TreeMapLegend.LegendItems[id].LevelOrderName[i] : treeMap.TreeMapLegend.LegendItems[id].ShapeID;
                        int[] index = GetItemIndex(renderItem, levelOrderName, treeMap.TreeMapLegend.LegendItems[id].Fill);
                        for (int j = 0; j < index.Length; j++)
                        {
                            var item = treeMap.Renderer.PanelRender.RenderItems[index[j]];
                            this.SelectionItemId.Add(treeMap.Renderer.RenderID + item.ID);
                            this.SelectionItemDetails.Add(new ItemInfo() { ID = treeMap.Renderer.RenderID + item.ID, Fill = item.Fill, Opacity = item.Opacity, BorderColor = item.Border.Color, BorderWidth = item.Border.Width });
                        }
                    }
                }
                this.SelectionId = elementId;
            }
        }
        /// <summary>
        /// Finds the legend entry that owns a render item and returns -1 if none does.
        /// </summary>
        internal int GetLegendIndex(DataInfo item)
        {
            if (treeMap.LegendSettings.RemoveDuplicateLegend || IsEqualOrRange)
            {
                // A leaf item matches by level order name alone; a non-leaf item must also have
                // the same fill as the entry.
                return treeMap.TreeMapLegend.LegendItems.FindIndex(o => item.IsLeafItem ? o.LevelOrderName.Contains(item.LevelOrderName) : o.LevelOrderName.Contains(item.LevelOrderName) && o.Fill == item.Fill);
            }
            else
            {
                string legendId = treeMap.LegendSettings.Mode == LegendMode.Default ? "_Legend_Shape_Index_" : "_Legend_Index_";
                // A leaf item in a tree map without levels is matched by comparing index text in
                // its ID and the entry's shape ID; otherwise entries are matched by level order
                // name.
                return treeMap.TreeMapLegend.LegendItems.FindIndex(o => item.IsLeafItem && treeMap.Levels == null ? o.ShapeID.Split(legendId)[1].Equals(item.ID.Split("_Item_Index_")[1]) : o.LevelOrderName.Contains(item.LevelOrderName));
            }
        }

        /// <summary>
        /// Adds the related items to highlightId and itemDetails as parallel entries, using ordinal
        /// mode names. Any mode other than "Child", "Parent" or "All" adds nothing.
        /// </summary>
        private void FindHighlightItems(string treemapID, List<ItemInfo> itemDetails, DataInfo data, List<string> items, string mode, List<string> highlightId)
        {
            if (mode.Equals("Child", StringComparison.Ordinal))
            {
                // Walks the tree depth-first and adds every visible descendant. A hidden child is
                // skipped together with its whole subtree. Children whose level order name is in
                // items are not added, though their subtrees are still walked.
                if (data.Children != null && data.Children.Count > 0)
                {
                    for (int i = 0; i < data.Children.Count; i++)
                    {
                        if (!items.Contains(data.Children[i].LevelOrderName) && data.Children[i].IsVisible)
                        {
                            highlightId.Add(treemapID + data.Children[i].ID);
                            itemDetails.Add(new ItemInfo { ID = treemapID + data.Children[i].ID, Fill = data.Children[i].Fill, Opacity = data.Children[i].Opacity, BorderColor = data.Children[i].Border.Color, BorderWidth = data.Children[i].Border.Width });
                        }
                        if (data.Children[i].IsVisible)
                        {
                            FindHighlightItems(treemapID, itemDetails, data.Children[i], items, mode, highlightId);
                        }
                    }
                }
            }
            else if (mode.Equals("Parent", StringComparison.Ordinal))
            {
                highlightId.Add(treemapID + data.ID);
                itemDetails.Add(new ItemInfo { ID = treemapID + data.ID, Fill = data.Fill, Opacity = data.Opacity, BorderColor = data.Border.Color, BorderWidth = data.Border.Width });
                // Climbs one parent per call until an item with group index 0 is reached. For
                // example, an item at group index 2 adds itself, its parent and its grandparent.
                if (data.GroupIndex > 0)
                {
                    FindHighlightItems(treemapID, itemDetails, data.Parent!.FirstOrDefault(), items, mode, highlightId);
                }
            }
            else if (mode.Equals("All", StringComparison.Ordinal))
            {
                for (int i = 0; i < treeMap.Renderer.PanelRender.RenderItems.Count; i++)
                {
                    DataInfo item = treeMap.Renderer.PanelRender.RenderItems[i];
                    // The part of the level order name before the first '#' names the top-level
                    // group, and every render item of the same top-level group is taken, including
                    // the item itself.
                    if (item.LevelOrderName.Split('#')[0].Equals(data.LevelOrderName.Split('#')[0], StringComparison.InvariantCulture))
                    {
                        highlightId.Add(treemapID + item.ID);
                        itemDetails.Add(new ItemInfo { ID = treemapID + item.ID, Fill = item.Fill, Opacity = item.Opacity, BorderColor = item.Border.Color, BorderWidth = item.Border.Width });
                    }
                }
            }
        }

        /// <summary>
        /// Copies fill, opacity, border colour and border width from itemDetails into four lists in
        /// the same order. It then clears HighlightId for "Highlight" and SelectionId for any other
        /// type.
        /// </summary>
        internal SelectionHighlightDetails RetrieveSetting(List<ItemInfo> itemDetails, string type)
        {
            SelectionHighlightDetails details = new SelectionHighlightDetails();
            // When there are no render items, empty details are returned and neither element ID is
            // cleared.
            if (treeMap.Renderer.PanelRender.RenderItems != null)
            {
                for (int i = 0; i < itemDetails.Count; i++)
                {
                    details.ItemFillColor.Add(itemDetails[i].Fill);
                    details.ItemOpacity.Add(itemDetails[i].Opacity);
                    details.ItemBorderColor.Add(itemDetails[i].BorderColor);
                    details.ItemBorderWidth.Add(itemDetails[i].BorderWidth);
                }
                if (type.Equals("Highlight", StringComparison.Ordinal))
                {
                    this.HighlightId = string.Empty;
                }
                else
                {
                    this.SelectionId = string.Empty;
                }
            }
            return details;
        }

        /// <summary>
        /// Selects the first render item whose level order name equals levelOrder exactly. With no
        /// match, the null item and empty ID only clear the current selection.
        /// </summary>
        internal void SelectTreemapItem(string levelOrder)
        {
            DataInfo? item = null;
            List<DataInfo> renderItems = treeMap.Renderer.PanelRender.RenderItems;
            for (int i = 0; i < renderItems.Count; i++)
            {
                if (levelOrder == renderItems[i].LevelOrderName)
                {
                    item = renderItems[i];
                    break;
                }
            }
            this.ProcessSelection(string.Empty, item);
        }

        /// <summary>
        /// LegendHighlightId and LegendHoverItemDetails are not set to null here, so they still
        /// hold their last lists after this call.
        /// </summary>
        internal void Dispose()
        {
            this.treeMap = null;
            this.SelectionId = null;
            this.HighlightId = null;
            this.HighlightItemId = null;
            this.SelectionItemId = null;
            this.MouseOverItemDetails = null;
            this.SelectionItemDetails = null;
            this.LegendSelectionId = null;
            this.LegendSelectionItemDetails = null;
        }
    }
}
