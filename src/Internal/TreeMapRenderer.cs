/*
 * Builds the treemap's item model from a bound data source and handles drill-down on it.
 * ProcessDataManager calls RenderTreeMapElements, which runs ProcessingData, then the legend, then
 * PanelRender.ProcessLayoutPanel. ProcessingData uses ConvertToFlatData to turn records into
 * ExpandoObject dictionaries by reflection, then builds DataInfo items in one of three ways: flat
 * leaves when no levels are set, recursive nesting for hierarchical data, or per-level grouping
 * that ReOrderLevelData then links. RenderBorder and RenderTitle compute the border, title and
 * AreaRect. ProcessDrillDown edits DrilledLevelItems, DrilledItem, IsRoot and Data, restores them
 * if OnDrillStart cancels, and otherwise lays out the drilled items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// This class is used to render the treemap
    /// </summary>
    public class TreeMapRenderer
    {
        /// <summary>
        /// Gets or sets an element to denote Id
        /// </summary>
        internal int ElementIndex { get; set; }

        /// <summary>
        /// Gets or sets an element to denote DataSource index
        /// </summary>
        private int dataSourceIndex;

        /// <summary>
        /// Gets the size per character
        /// </summary>
        internal static System.Collections.Concurrent.ConcurrentDictionary<string, SizeInfo> SizePerCharacter { get; set; } = new System.Collections.Concurrent.ConcurrentDictionary<string, SizeInfo>();

        /// <summary>
        /// Gets or sets an element to denote comparison
        /// </summary>
        private StringComparison comparison = StringComparison.InvariantCulture;

        /// <summary>
        /// Gets or sets an element to denote the data collection
        /// </summary>
        internal List<DataInfo> DataCollection { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets or sets an element to denote the data
        /// </summary>
        internal List<DataInfo> Data { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets or sets an element to denote the levels data
        /// </summary>
        internal List<List<DataInfo>> LevelsData { get; set; } = new List<List<DataInfo>>();

        /// <summary>
        /// Gets or sets an element to denote the area rect
        /// </summary>
        internal Rect AreaRect { get; set; } = new Rect();

        /// <summary>
        /// Gets or sets an element to denote the total rect
        /// </summary>
        internal Rect TotalRect { get; set; } = new Rect();

        /// <summary>
        /// Gets or sets an element to denote the drilled level items
        /// </summary>
        internal List<DataInfo> DrilledLevelItems { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets or sets an element to denote the drilled legend items
        /// </summary>
        internal List<DataInfo> DrilledLegendItems { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets or sets an element to denote the drilled item
        /// </summary>
        internal List<DataInfo> DrilledItem { get; set; } = new List<DataInfo>();

        /// <summary>
        /// Gets or sets a value to decide whether the datasource has been changed
        /// </summary>
        internal bool DataSourceChanged { get; set; } = true;

        /// <summary>
        /// Gets or sets an element to denote the render id
        /// </summary>
        internal string RenderID { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets an element to denote data source index
        /// </summary>
        internal List<int> DataSourceIndexes { get; set; } = new List<int>();

        /// <summary>
        /// Gets or sets an element to denote the initial drill
        /// </summary>
        internal bool InitialDrill { get; set; } = true;

        internal TreeMapRenderer(ITreeMap treeMap)
        {
            // Helper and PanelRender are built around the same treemap, and PanelRender also
            // receives this renderer so it can read the data and drill state kept here.
            Parent = treeMap;
            Helper = new TreeMapHelper(treeMap);
            PanelRender = new TreeMapPanelRender(this, treeMap, Helper);
            // HighlightSelection is created only when highlight or selection settings exist, so it
            // can stay null; Dispose handles that with a null-conditional call.
            if (Parent.HighlightSettings != null || Parent.SelectionSettings != null)
            {
                HighlightSelection = new TreeMapHighlightSelection(treeMap);
            }
        }

        /// <summary>
        /// Gets or sets an element to denote the parent element
        /// </summary>
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the helper
        /// </summary>
        internal TreeMapHelper Helper { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the border of the treemap
        /// </summary>
        internal Border TreeMapBorder { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the title of the treemap
        /// </summary>
        internal Title TreeMapTitle { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the subtitle of the treemap
        /// </summary>
        internal Title TreeMapSubTitle { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the theme style
        /// </summary>
        internal ThemeStyle ThemeStyle { get; set; }

        /// <summary>
        /// Gets or sets an element to denote render items
        /// </summary>
        internal TreeMapPanelRender PanelRender { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it's a hierarchical data
        /// </summary>
        internal Boolean IsHierarchicalData { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the root data
        /// </summary>
        internal Boolean IsRoot { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the processed data
        /// </summary>
        internal List<ExpandoObject> ProcessedData { get; set; }

        /// <summary>
        /// Gets or sets an element to denote the available size
        /// </summary>
        internal SizeInfo AvailableSize { get; set; }

        /// <summary>
        /// Gets or sets the high light and selection settings
        /// </summary>
        internal TreeMapHighlightSelection HighlightSelection { get; set; }

        /// <summary>
        /// Gets or sets whether header template is available
        /// </summary>
        internal bool IsHeaderTemplateAvailable { get; set; }

        /// <summary>
        /// Method to modify argument values as per drill down status
        /// </summary>
        /// <param name="labelText"></param>
        /// <param name="item"></param>
        private static LevelValue CalculateSelectedTextLevels(string labelText, DataInfo item)
        {
            // LevelOrderName joins an item's ancestor names and its own name with '#', so each
            // segment index is a level depth.
            string[] labelTextValues = item.LevelOrderName.Split("#");
            int selectedTextLevel = -1;

            // The loop does not stop at the first match, so the last equal segment wins. For
            // example, "Asia#India#Delhi" with labelText "India" gives Level 1; a label that
            // matches no segment leaves Level at -1.
            for (int i = 0; i < labelTextValues.Length; i++)
            {
                if (labelTextValues[i] == labelText)
                {
                    selectedTextLevel = i;
                }
            }

            // All segments are returned with the level so that callers can rebuild the path prefix
            // up to any depth.
            var drillLevelValues = new LevelValue
            {
                Level = selectedTextLevel,
                LevelText = labelTextValues
            };

            return drillLevelValues;
        }

        /// <summary>
        /// Method to rename recursively model
        /// </summary>
        /// <param name="item"></param>
        private static Dictionary<string, object> GetChild(IDictionary<string, object> item)
        {
            // The result holds only the first entry whose value is a nested collection.
            // ConvertToFlatData stores nested collections as List<ExpandoObject>, which is an
            // IEnumerable<object>; a string is an IEnumerable<char> and does not match.
            Dictionary<string, object> newData = new Dictionary<string, object>();

            foreach (string key in item.Keys)
            {
                item.TryGetValue(key, out object data);

                if (data is IEnumerable<object>)
                {
                    newData.Add(key, data);
                    // The method returns as soon as a match is found, so any later
                    // collection-valued keys in the same record are ignored.
                    return newData;
                }
            }

            // Null means the record has no nested collection. Callers treat that as a leaf record,
            // and ProcessHierarchicalData stops its recursion there.
            return null;
        }

        /// <summary>
        /// To calculate the properties and render the Border
        /// </summary>
        internal void RenderBorder()
        {
            // A missing border counts as width 0, so the outline is still built, with a
            // transparent stroke.
            double borderWidth = (Parent.Border != null) ? Parent.Border.Width : 0;
            if (borderWidth >= 0 || !string.IsNullOrEmpty(Parent.Background) || !string.IsNullOrEmpty(this.ThemeStyle.BackgroundColor))
            {
                // The rectangle is inset by half the stroke so the whole stroke stays inside the
                // available size. For example, width 2 on 400x300 gives X=1, Y=1, Width=398,
                // Height=298.
                this.TreeMapBorder = new Border()
                {
                    ID = "_TreeMap_Border",
                    X = borderWidth / 2,
                    Y = borderWidth / 2,
                    Height = AvailableSize.Height - borderWidth,
                    Width = AvailableSize.Width - borderWidth,
                    Stroke = (Parent.Border != null) ? Parent.Border.Color : "transparent",
                    Fill = (!string.IsNullOrEmpty(Parent.Background)) ? Parent.Background : this.ThemeStyle.BackgroundColor,
                    StrokeWidth = borderWidth
                };
            }
        }

        /// <summary>
        /// To process the treemap item drill down 
        /// </summary>
        internal async Task ProcessDrillDown(string id, string labelText, bool isRightClick)
        {
            // Only ids of rendered items are handled; a click on any other element leaves all
            // drill state unchanged.
            if (id.Contains("_Item_Index", comparison))
            {
                // elementIndex stays -1 unless a breadcrumb label names a level. The rest of the
                // method uses -1 to tell a plain item click from a breadcrumb jump.
                int elementIndex = -1;
                var isLevelExist = false;
                // The previous DrilledItem list is kept by reference before being replaced, so a
                // cancel can put it back.
                var drilledItemBefore = this.DrilledItem;
                this.DrilledItem = new List<DataInfo>();
                var drillLevelValues = new LevelValue();
                // The seventh underscore-separated part of the id is parsed as the position of the
                // clicked item in PanelRender.RenderItems.
                var drilledItems = PanelRender.RenderItems.ElementAt(int.Parse(id.Split("_")[6]));
                // A cancelled drill puts back what the drill changes below: the drilled flags of
                // the clicked item, the recorded levels' items and their parents, the recorded
                // levels and the root state.
                var touchedItems = DrilledLevelItems.Select(x => x.ProcessedData).Append(drilledItems).Where(x => x != null).ToList();
                // Distinct matters because a parent can already be among the touched items; a
                // duplicate key would make ToDictionary throw.
                var drilledBefore = touchedItems.Concat(touchedItems.Where(x => x.Parent?.Count > 0).Select(x => x.Parent.First())).Distinct().ToDictionary(x => x, x => x.IsDrilled);
                var levelsBefore = new List<DataInfo>(DrilledLevelItems);
                // The tuple captures the current IsRoot flag and Data reference together, because
                // drilling back to the root replaces both.
                var rootBefore = (this.IsRoot, this.Data);

                if (Parent.EnableBreadcrumb)
                {
                    // The clicked item's path is split into levels here, and elementIndex becomes
                    // the depth of the label, or stays -1.
                    drillLevelValues = CalculateSelectedTextLevels(labelText, drilledItems);
                    elementIndex = drillLevelValues.Level;

                    // In the normal view, clicking an item that is not yet drilled first records
                    // its ancestor levels from the current render items. The return value tells
                    // the drill loop to start from the last recorded level.
                    if (!Parent.DrillDownView && !drilledItems.IsDrilled)
                    {
                        isLevelExist = CalculatePreviousLevelChildItems(drillLevelValues, drilledItems, isLevelExist);
                    }
                }

                // Drilling happens only when levels are configured and the item is a non-leaf with
                // at least one child; otherwise the click does nothing beyond the state captured
                // above.
                if (Parent.Levels != null && Parent.Levels.Count > 0 && !drilledItems.IsLeafItem && drilledItems.Children != null && drilledItems.Children.Count > 0)
                {
                    // When earlier levels are recorded, the click either jumps back to a
                    // breadcrumb level, moves up from a recorded level, or goes one level deeper.
                    if (DrilledLevelItems.Count > 0)
                    {
                        InitialDrill = false;

                        // When ancestors were just recorded, the drill continues from the deepest
                        // recorded item rather than from the clicked render item.
                        DataInfo currentDrilledItem = isLevelExist ? DrilledLevelItems[DrilledLevelItems.Count - 1].ProcessedData : drilledItems;
                        drilledItems = currentDrilledItem;
                        for (int i = 0; i < DrilledLevelItems.Count; i++)
                        {
                            // For a breadcrumb click, each recorded level is compared with the
                            // selected depth, and a match can shorten DrilledLevelItems.
                            if (elementIndex != -1)
                            {
                                int count = DrilledLevelItems.Count;
                                var drilledItem = CompareSelectedLabelWithDrillDownItems(drillLevelValues, drilledItems, i);

                                if (drilledItem != null)
                                {
                                    this.DrilledItem = drilledItem;
                                }

                                // A changed count means the helper cut the recorded levels from i
                                // onward, so the loop stops before it indexes a removed entry.
                                if (count != DrilledLevelItems.Count)
                                {
                                    i--;
                                    break;
                                }
                            }
                            // Clicking an item whose path equals a recorded level, outside any
                            // breadcrumb jump, means drilling back up from that level.
                            if (drilledItems.LevelOrderName.Equals(DrilledLevelItems[i].Name, comparison) && !isLevelExist && elementIndex == -1)
                            {
                                // A top-group item that has a parent toggles. Turning it off shows
                                // its parent list and marks the view as the root, with Data
                                // cleared; turning it on shows the item alone.
                                if (drilledItems.GroupIndex == 0 && drilledItems.Parent.Count > 0)
                                {
                                    drilledItems.IsDrilled = !drilledItems.IsDrilled;
                                    if (!drilledItems.IsDrilled)
                                    {
                                        this.DrilledItem = drilledItems.Parent;
                                        this.IsRoot = true;
                                        this.Data = new List<DataInfo>();
                                    }
                                    else
                                    {
                                        this.DrilledItem = new List<DataInfo> { drilledItems };
                                    }
                                }
                                else
                                {
                                    // For deeper items, the view moves up one level: the item is
                                    // un-drilled, and its first parent is marked drilled and
                                    // becomes the shown item.
                                    drilledItems.IsDrilled = false;
                                    drilledItems.Parent.FirstOrDefault().IsDrilled = true;
                                    drilledItems = drilledItems.Parent.FirstOrDefault();
                                    this.DrilledItem = new List<DataInfo> { drilledItems };
                                }

                                // The matched level is removed from the record, and the loop ends
                                // so the list is not read after the change.
                                DrilledLevelItems.RemoveRange(i, 1);
                                i--;
                                break;
                            }
                            else
                            {
                                // Reaching the last recorded level with no match means the click
                                // is on a new, deeper item, so it becomes the drilled item.
                                if (i == DrilledLevelItems.Count - 1 && elementIndex == -1)
                                {
                                    drilledItems.IsDrilled = true;
                                    this.DrilledItem = new List<DataInfo> { drilledItems };
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no recorded levels, this is the first drill, and the clicked item
                        // becomes the only shown item.
                        drilledItems.IsDrilled = true;
                        this.DrilledItem = new List<DataInfo> { drilledItems };
                    }

                    var args = new DrillStartEventArgs()
                    {
                        RightClick = isRightClick,
                        Item = (this.DrilledItem).FirstOrDefault().Data
                    };
                    
                    // For a breadcrumb jump, the event reports the group of the deepest level that
                    // is still recorded after truncation, not the clicked item's group.
                    if (Parent.EnableBreadcrumb && DrilledLegendItems.Count != 0 && elementIndex != -1)
                    {
                        args.GroupIndex = DrilledLevelItems[DrilledLevelItems.Count - 1].GroupIndex;
                        args.GroupName = DrilledLevelItems[DrilledLevelItems.Count - 1].Name;
                    }
                    else
                    {
                        args.GroupIndex = drilledItems.GroupIndex;
                        args.GroupName = drilledItems.Name;
                    }

                    // OnDrillStart may cancel; when it does, the drill state is put back as it was
                    // and neither DrillCompleted nor a new level follows.
                    await SfBaseUtils.InvokeEvent(Parent.Events?.OnDrillStart, args);
                    if (args.Cancel)
                    {
                        // Each snapshotted item gets back its own earlier IsDrilled value,
                        // including any parent flipped while moving up a level.
                        foreach (var state in drilledBefore)
                        {
                            state.Key.IsDrilled = state.Value;
                        }

                        DrilledLevelItems = levelsBefore;
                        this.DrilledItem = drilledItemBefore;
                        (this.IsRoot, this.Data) = rootBefore;
                        return;
                    }
                    else
                    {
                        // CurrentLevel is the drilled item's group for a plain click, the
                        // breadcrumb depth for a breadcrumb jump, and -1 when the result is not
                        // drilled. For example, drilling into a group-1 item by click gives 1.
                        PanelRender.CurrentLevel = (drilledItems.IsDrilled && elementIndex == -1) ? drilledItems.GroupIndex : (elementIndex > -1 && Parent.EnableBreadcrumb) && drilledItems.IsDrilled ? elementIndex : -1;
                        // The legend is rebuilt from the drilled items, so it lists only what the
                        // new view shows.
                        if (Parent.TreeMapLegend != null && Parent.LegendSettings != null && Parent.LegendSettings.Visible && this.DrilledItem.Count > 0)
                        {
                            this.DrilledLegendItems = this.DrilledItem;
                            await this.Parent.TreeMapLegend.RenderLegend();
                        }
                        // The layout uses TotalRect when a non-floating legend has produced a
                        // non-empty TotalRect, and AreaRect from RenderTitle otherwise.
                        await this.PanelRender.CalculateLayoutItems(this.DrilledItem, (Parent.TreeMapLegend != null && Parent.LegendSettings.Position != LegendPosition.Float) && TotalRect.Width > 0 && TotalRect.Height > 0 ? TotalRect : AreaRect);
                    }
                    if (Parent.Events != null && Parent.Events.DrillCompleted.HasDelegate)
                    {
                        await Parent.Events.DrillCompleted.InvokeAsync(new DrillEndEventArgs());
                    }
                    // Only a plain click that recorded no ancestors adds the new level here, keyed
                    // by its path, so the next click can find it in the loop above.
                    if (!isLevelExist && elementIndex == -1)
                    {
                        DrilledLevelItems.Add(new DataInfo { Name = drilledItems.LevelOrderName, ProcessedData = drilledItems });
                    }
                    args = null;
                }
                drilledItems = null;
            }
        }

        /// <summary>
        /// To Compare Selected Label With DrillDown's Processed Item's Item
        /// </summary>
        private List<DataInfo> CompareSelectedLabelWithDrillDownItems(LevelValue drillLevelValues, DataInfo item, int i)
        {
            // A recorded level one deeper than the selected breadcrumb depth holds a child of the
            // target. Its parent list becomes the view, and every recorded level from i onward is
            // dropped.
            if (DrilledLevelItems[i].ProcessedData != null && (drillLevelValues.Level + 1) == (DrilledLevelItems[i].ProcessedData).GroupIndex)
            {
                List<DataInfo> drillItem = DrilledLevelItems[i].ProcessedData.Parent;
                drillItem.FirstOrDefault().IsDrilled = true;
                DrilledLevelItems.RemoveRange(i, DrilledLevelItems.Count - i);
                return drillItem;
            }
            else if (drillLevelValues.Level == item.GroupIndex || drillLevelValues.Level == DrilledLevelItems.Count - 1)
            {
                return new List<DataInfo> { item };
            }
            return null;
        }

        /// <summary>
        /// To Calculate Previous Level's Child Items
        /// </summary>
        private bool CalculatePreviousLevelChildItems(LevelValue drillLevelValues, DataInfo item, bool directLevel)
        {
            string previousLevels = string.Empty;
            string currentLevels = string.Empty;
            int count = 0;
            // The depth of the current view comes from the segment count of the first rendered
            // item's path, for example 1 for "Asia".
            int value = PanelRender.RenderItems[0].LevelOrderName.Split("#").Length;
            // previousLevels joins that many leading segments of the clicked path, for example
            // "Asia" from ["Asia","India"].
            for (int j = 0; j < value; j++)
            {
                previousLevels = (j == 0) ? drillLevelValues.LevelText[j] : (previousLevels + "#" + drillLevelValues.LevelText[j]);
            }
            // count is left at 0 for a single-segment view, so the first comparison uses the first
            // segment alone.
            count = value > 1 ? value : count;
            for (int i = 0; i < PanelRender.RenderItems.Count; i++)
            {
                // Only rendered items under the same top-level segment as the clicked item are
                // considered.
                if (PanelRender.RenderItems[i].LevelOrderName.Split("#").FirstOrDefault() == (drillLevelValues.LevelText).FirstOrDefault())
                {
                    // For example, with view depth 1 and clicked path ["Asia","India"], the item
                    // "Asia" matches first. Then count becomes 1, and since 1 is not past the
                    // clicked group index of 1, the target becomes "Asia#India" for the next
                    // rendered item.
                    currentLevels = (count == 0) ? (string.IsNullOrEmpty(previousLevels)) ? previousLevels : drillLevelValues.LevelText[count]
                     : (directLevel) ? previousLevels : (previousLevels + "#" + drillLevelValues.LevelText[count]);

                    // Each match is recorded as a drilled level in the order the rendered items
                    // appear. Once directLevel is true, later items are compared against the
                    // extended previousLevels.
                    if (currentLevels == PanelRender.RenderItems[i].LevelOrderName)
                    {
                        DrilledLevelItems.Add(new DataInfo
                        {
                            Name = PanelRender.RenderItems[i].LevelOrderName,
                            ProcessedData = PanelRender.RenderItems[i]
                        });
                        count++;
                        directLevel = true;
                        if (count <= item.GroupIndex)
                        {
                            currentLevels = currentLevels + "#" + drillLevelValues.LevelText[count];
                            previousLevels = currentLevels;
                        }
                    }
                }
            }
            // True means at least one ancestor level was recorded, or that the caller already
            // passed true.
            return directLevel;
        }

        /// <summary>
        /// To process domian data for rendering
        /// </summary>
        internal async Task ProcessDataManager(IEnumerable dataSource, bool isPopulateData, bool dataSourceChanged)
        {
            // DataSourceChanged is cleared only after rendering completes, so the flag stays set
            // if rendering throws.
            await this.RenderTreeMapElements(dataSource, isPopulateData, dataSourceChanged);
            this.DataSourceChanged = false;
        }

        /// <summary>
        /// To Render treemap elements
        /// </summary>
        internal async Task RenderTreeMapElements(IEnumerable dataSource, bool isPopulateData, bool dataSourceChanged)
        {
            // RenderItems is emptied before the data is processed so that nothing from the
            // previous render stays.
            PanelRender.RenderItems = new List<DataInfo>();
            this.ProcessingData(dataSource, isPopulateData, dataSourceChanged);
            // Recorded drill levels are dropped on every full render, because they point at items
            // that are about to be rebuilt.
            DrilledLevelItems = new List<DataInfo>();
            if (this.Parent.TreeMapLegend != null && this.Parent.LegendSettings != null && this.Parent.LegendSettings.Visible)
            {
                // The legend is rendered before ProcessLayoutPanel is awaited.
                await this.Parent.TreeMapLegend.RenderLegend();
            }
            await this.PanelRender.ProcessLayoutPanel();
        }

        /// <summary>
        /// To process data for flat data binding
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="isPopulateData"></param>
        /// <param name="dataSourceChanged"></param>
        private void ProcessingData(IEnumerable dataSource, bool isPopulateData, bool dataSourceChanged)
        {
            if (isPopulateData && Parent != null)
            {
                DataCollection = new List<DataInfo>();
                // The label comes from LeafItemSettings.LabelPath when it is set, and from
                // WeightValuePath otherwise.
                string labelPath = (Parent.LeafItemSettings != null && !string.IsNullOrEmpty(Parent.LeafItemSettings.LabelPath)) ? Parent.LeafItemSettings.LabelPath : Parent.WeightValuePath;
                if (dataSourceChanged)
                {
                    // Records are converted again only when the source changed; otherwise the
                    // earlier ProcessedData is reused.
                    this.ProcessedData = ConvertToFlatData(dataSource);
                }
                if (Parent.Levels == null || (Parent.Levels != null && Parent.Levels.Count == 0))
                {
                    int position = 0;
                    // With no levels, each record becomes one leaf. A record that holds a nested
                    // collection instead contributes each child, and every child gets the parent
                    // record's source index.
                    foreach (IDictionary<string, object> data in ProcessedData)
                    {
                        // position counts top-level records, which line up with the entries
                        // ConvertToFlatData appended to DataSourceIndexes.
                        int index = DataSourceIndexes[position];
                        Dictionary<string, object> child = GetChild(data);
                        if (child != null)
                        {
                            foreach (IDictionary<string, object> currentChild in (child.Values).FirstOrDefault() as IEnumerable<object>)
                            {
                                if (!string.IsNullOrEmpty(labelPath))
                                {
                                    AddDataCollection(currentChild, labelPath, index);
                                }
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(labelPath))
                            {
                                AddDataCollection(data, labelPath, index);
                            }
                        }
                        position++;
                    }
                }
                else
                {
                    if (IsHierarchicalData)
                    {
                        // One level with a HeaderTemplate is enough to set the flag, so the scan
                        // stops at the first one.
                        for (int i = 0; i < Parent.Levels.Count; i++)
                        {
                            if (Parent.Levels[i].HeaderTemplate != null)
                            {
                                IsHeaderTemplateAvailable = true;
                                break;
                            }
                        }

                        for (int i = 0; i < ProcessedData.Count; i++)
                        {
                            // Each top-level record yields its items and their nested children.
                            // The list index i is passed along, but ProcessHierarchicalData does
                            // not use it beyond passing it down.
                            DataCollection.AddRange(ProcessHierarchicalData(ProcessedData[i], i, null));
                        }
                        // Each top-level item's Parent becomes the whole top-level list.
                        DataCollection.ForEach(x => x.Parent = DataCollection);
                    }
                    else
                    {
                        if (Parent.Levels != null)
                        {
                            LevelsData = new List<List<DataInfo>>();
                            // ProcessFlatData fills LevelsData with one list per level plus a
                            // final leaf list, and ReOrderLevelData then links them into a tree.
                            ProcessFlatData(ProcessedData);
                            if (LevelsData.Count > 1)
                            {
                                // Reordering collapses LevelsData until only its first list is
                                // left, so the first list holds the top-level items with their
                                // children attached.
                                var finalData = ReOrderLevelData(LevelsData.Count - 1);
                                DataCollection.AddRange((finalData).FirstOrDefault());
                            }
                        }
                    }
                }

                if (!IsHierarchicalData)
                {
                    // Top-level weights are totals over matching records, and each item's Parent
                    // is set to the whole DataCollection. Hierarchical items keep the weights read
                    // from their own records.
                    FindTotalWeight(DataCollection, "Parent");
                }
            }
        }

        /// <summary>
        /// Reorder level data
        /// </summary>
        private List<List<DataInfo>> ReOrderLevelData(int start)
        {
            // The method works from the deepest list upward. Each item in list start is attached
            // to the first item in list start-1 whose path is a prefix of its own.
            List<DataInfo> currentLevel = LevelsData[start];
            List<DataInfo> previousLevel = LevelsData[start - 1];
            for (int i = 0; i < currentLevel.Count; i++)
            {
                string current = currentLevel[i].LevelOrderName;
                for (int j = 0; j < previousLevel.Count; j++)
                {
                    if (IsChildHierarchy(current.Split('#'), previousLevel[j].LevelOrderName.Split('#')))
                    {
                        currentLevel[i].Parent = new List<DataInfo> { previousLevel[j] };
                        previousLevel[j].Children.Add(currentLevel[i]);
                        break;
                    }
                }
            }
            // Before its list is removed, each item in the deepest remaining list gets its weight
            // set to the total of the records its path matches.
            FindTotalWeight(LevelsData[LevelsData.Count - 1], "Child");
            LevelsData.RemoveRange(start, 1);

            // For example, with lists Continent, Country and leaf, the first call links leaves to
            // countries and removes the leaf list. The recursive call links countries to
            // continents, and the recursion stops because start-1 is 0.
            if ((start - 1) > 0)
            {
                ReOrderLevelData(start - 1);
            }
            return LevelsData;
        }

        /// <summary>
        /// To find current level is child for previous level
        /// </summary>

        private bool IsChildHierarchy(string[] current, string[] previous)
        {
            bool hierarchical = false;
            // True only when every segment of previous equals the segment at the same position in
            // current. For example, "Asia#India" under "Asia" is true and under "Europe" is false;
            // a null or empty previous gives false.
            for (int i = 0; i < previous?.Length; i++)
            {
                if (current.Length < i || !previous[i].Equals(current[i], comparison))
                {
                    return false;
                }
                hierarchical = true;
            }
            return hierarchical;
        }

        /// <summary>
        /// To process data for flat data binding
        /// </summary>
        private void ProcessFlatData(List<ExpandoObject> data)
        {
            List<string> connection = new List<string>();
            // The loop runs once per level plus one extra pass for leaves; the i != Count check
            // keeps that extra pass from indexing Levels.
            for (int i = 0; i < Parent.Levels.Count + 1; i++)
            {
                if (i != Parent.Levels.Count && Parent.Levels[i] != null && Parent.Levels[i].HeaderTemplate != null)
                {
                    IsHeaderTemplateAvailable = true;
                }
                List<DataInfo> currentLevelData = new List<DataInfo>();
                // Each level reads its GroupPath. The leaf pass reads the leaf label path, or
                // WeightValuePath when no label is set.
                string path = Parent.Levels.Count - 1 >= i ? Parent.Levels[i].GroupPath : ((Parent.LeafItemSettings != null && !string.IsNullOrEmpty(Parent.LeafItemSettings.LabelPath)) ?
                Parent.LeafItemSettings.LabelPath : Parent.WeightValuePath);
                for (int j = 0; j < data.Count; j++)
                {
                    string pathValue = string.Empty;
                    IDictionary<string, object> newData = data[j];
                    newData.TryGetValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", path), out object values);
                    // A record with a null or empty value at this path adds nothing to this level.
                    if (!string.IsNullOrEmpty((values ?? string.Empty).ToString()))
                    {
                        string currentPath = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", values);
                        if (i != 0)
                        {
                            // Below the top level, the path joins the record's values for every
                            // level up to i. For example, Continent Asia, Country India and leaf
                            // value 10 give "Asia", "Asia#India" and "Asia#India#10".
                            for (int k = 0; k <= i; k++)
                            {
                                string dataPath = Parent.Levels.Count - 1 >= k ? Parent.Levels[k].GroupPath : path;
                                newData.TryGetValue(dataPath, out object leveldata);
                                pathValue = pathValue + string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", leveldata) + ((k == i) ? string.Empty : "#");
                            }
                        }
                        // Repeated paths are skipped so that many records sharing "Asia" make one
                        // level item. The list is shared across levels, and the first item of each
                        // level is always added.
                        if (currentLevelData.Count > 0 && connection.Contains(!string.IsNullOrEmpty(pathValue) ? pathValue : currentPath))
                        {
                            continue;
                        }
                        DataInfo item = new DataInfo
                        {
                            Index = DataSourceIndexes[j],
                            Name = currentPath,
                            LevelOrderName = (!string.IsNullOrEmpty(pathValue) ? pathValue : currentPath) + string.Empty,
                            GroupIndex = i,
                            IsDrilled = false,
                            GroupName = path,
                            Data = newData,
                            Children = new List<DataInfo>()
                        };
                        currentLevelData.Add(item);
                        connection.Add(!string.IsNullOrEmpty(pathValue) ? pathValue : currentPath);
                    }
                }
                LevelsData.Add(currentLevelData);
            }
        }

        /// <summary>
        /// To add values for data collection
        /// </summary>
        /// <param name="child"></param>
        /// <param name="path"></param>
        /// <param name="index"></param>
        private void AddDataCollection(IDictionary<string, object> child, string path, int index)
        {
            child.TryGetValue(path, out object data);
            // Formatting null gives an empty string, so records with no label value are skipped.
            if (!string.IsNullOrEmpty(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", data)))
            {
                child.TryGetValue(Parent.WeightValuePath, out object size);
                // A weight that is missing or cannot be parsed counts as 0, so that leaf still
                // appears.
                double itemSize = double.TryParse(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", size), out itemSize) ? itemSize : 0;
                DataCollection.Add(new DataInfo
                {
                    Index = index,
                    GroupIndex = 0,
                    Name = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", data),
                    LevelOrderName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", data),
                    Weight = itemSize,
                    Data = child
                });
            }
        }

        /// <summary>
        /// To process data for hierarchical binding
        /// </summary>
        /// <param name="data"></param>
        /// <param name="count"></param>
        /// <param name="dataInfo"></param>
        private List<DataInfo> ProcessHierarchicalData(ExpandoObject data, int count, DataInfo dataInfo)
        {
            string labelPath = (Parent.LeafItemSettings != null && !string.IsNullOrEmpty(Parent.LeafItemSettings.LabelPath)) ? Parent.LeafItemSettings.LabelPath : Parent.WeightValuePath;
            // The record's first nested collection holds the children processed in this call; with
            // none, value is null and the method returns null.
            Dictionary<string, object> newData = GetChild(data);
            var value = newData?.Values.ToList();
            int index = -1;
            List<DataInfo> items = new List<DataInfo>();
            if (value != null && value.Count > 0)
            {
                if (Parent.Levels != null)
                {
                    // The collection's property name is matched to a level GroupPath; no match
                    // leaves index at -1.
                    index = Parent.Levels.FindIndex(x => x.GroupPath.Equals(newData.Keys.First(), comparison));
                }
                foreach (ExpandoObject datas in (value).FirstOrDefault() as IEnumerable<object>)
                {
                    DataInfo item = new DataInfo();
                    (datas as IDictionary<string, object>).TryGetValue(labelPath, out object path);
                    item.Name = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}", path);
                    // A child of a level-0 collection uses its bare name. Deeper children append
                    // their name to the parent's path, for example "Asia" then "Asia#India".
                    item.LevelOrderName = (index == 0) ? item.Name : ((dataInfo != null && dataInfo.LevelOrderName != null) ? dataInfo.LevelOrderName : item.Name) + "#" + item.Name + string.Empty;
                    string levelOrderName = item.LevelOrderName;
                    int length = 0;
                    if (levelOrderName.Contains("#", comparison))
                    {
                        length = levelOrderName.Split("#").Length - 1;
                    }
                    // With no matching level, GroupIndex is the number of '#' separators in the
                    // path. For example, "Asia#India" gives 1.
                    item.GroupIndex = (index == -1) ? (Parent.Levels != null && length == Parent.Levels.Count) ? Parent.Levels.Count : length : index;
                    if (index != 0)
                    {
                        item.Parent.Add(dataInfo);
                    }
                    item.GroupName = newData.Keys.First();
                    item.Data = datas;
                    // ProcessedData points at the item itself, which is how drill code reaches the
                    // item from a recorded level entry.
                    item.ProcessedData = item;
                    item.IsDrilled = false;
                    (datas as IDictionary<string, object>).TryGetValue(Parent.WeightValuePath, out object size);
                    double itemSize = double.TryParse(size?.ToString(), out itemSize) ? itemSize : 0;
                    item.Weight = itemSize;
                    // The recursion goes depth-first through each child's own nested collection.
                    // Leaves get null Children because GetChild finds nothing there.
                    item.Children = ProcessHierarchicalData(data: datas, count: count, dataInfo: item);
                    items.Add(item);
                }
            }
            return value == null ? null : items;
        }

        /// <summary>
        /// To Convert collection data to flat data
        /// </summary>
        /// <param name="dataSource"></param>
        /// <param name="index"></param>
        private List<ExpandoObject> ConvertToFlatData(IEnumerable dataSource, int? index = null)
        {
            List<ExpandoObject> expandos = new List<ExpandoObject>();
            if (dataSource != null)
            {
                IEnumerator enumerator = dataSource.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Reflection reads every public property of each element, so the source can be
                    // any object type.
                    PropertyInfo[] properties = enumerator.Current.GetType().GetProperties();
                    IDictionary<string, object> expandoDictionary = new ExpandoObject() as
                        IDictionary<string, object>;
                    foreach (PropertyInfo property in properties)
                    {
                        // Non-generic properties, such as strings, numbers and arrays, and
                        // Nullable<T> values are copied as they are.
                        if (property.PropertyType.GenericTypeArguments.Length == 0 || property.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                        {
                            expandoDictionary[property.Name] = property.GetValue(enumerator.Current);
                        }
                        else
                        {
                            // Any other generic property is treated as a child collection and
                            // converted recursively. A null value becomes an empty list, because a
                            // null source adds nothing.
                            IsHierarchicalData = true;
                            var currentValue = property.GetValue(enumerator.Current) as IEnumerable;
                            // Passing a non-null index marks the call as nested, so it does not
                            // append to DataSourceIndexes.
                            expandoDictionary[property.Name] = ConvertToFlatData(currentValue, dataSourceIndex);
                        }
                    }
                    expandos.Add(expandoDictionary as ExpandoObject);
                    // Only the outer call records the index and moves it on, so DataSourceIndexes
                    // holds one entry per top-level record, and each top-level record and all its
                    // nested records share one index.
                    if (index == null)
                    {
                        DataSourceIndexes.Add(dataSourceIndex);
                        dataSourceIndex++;
                    }
                }
            }
            return expandos;
        }

        /// <summary>
        /// To get total weight of all sibiling elements
        /// </summary>
        /// <param name="data"></param>
        /// <param name="type"></param>
        private void FindTotalWeight(List<DataInfo> data, string type)
        {
            // Each item's weight is rebuilt as the sum of WeightValuePath values over every record
            // that Helper.IsContainsData matches to the item's path.
            for (int i = 0; i < data.Count; i++)
            {
                double totalWeight = 0;
                var currentPath = (data[i].LevelOrderName).Split("#");
                foreach (IDictionary<string, object> item in ProcessedData)
                {
                    if (Helper.IsContainsData(currentPath, data[i].LevelOrderName, item))
                    {
                        item.TryGetValue(Parent.WeightValuePath, out object dataitem);
                        // Values that do not parse add 0 to the total.
                        double itemValue = double.TryParse((dataitem).ToString().ToString(System.Globalization.CultureInfo.InvariantCulture), out itemValue) ? itemValue : 0;
                        totalWeight = totalWeight + itemValue;
                    }
                }
                if (type == "Parent")
                {
                    // In "Parent" mode, the caller passes DataCollection itself, so index i refers
                    // to the same item in both lists.
                    DataCollection[i].Parent = data;
                }
                data[i].Weight = totalWeight;
            }
        }

        /// <summary>
        /// To calculate the properties and render the Title
        /// </summary>
        internal void RenderTitle(string type, Rect bounds = null)
        {
            var height = 0d;
            MarginSetting margin = new MarginSetting();
            // Missing margins leave the MarginSetting defaults in place.
            if (Parent.Margin != null)
            {
                margin.Bottom = Parent.Margin.Bottom;
                margin.Left = Parent.Margin.Left;
                margin.Right = Parent.Margin.Right;
                margin.Top = Parent.Margin.Top;
            }
            // The text is trimmed to this width, which is the available width minus the left and
            // right margins.
            var width = (AvailableSize.Width - margin.Right - margin.Left);
            if (Parent.TitleSettings != null && !string.IsNullOrEmpty(Parent.TitleSettings.Text))
            {
                TreeMapFontSettings? textStyle = null;
                // textStyle is picked by type, so a subtitle without its own style falls back to
                // theme values.
                if (type == "Title" && Parent.TitleSettings != null && Parent.TitleSettings.TextStyle != null)
                {
                    textStyle = Parent.TitleSettings.TextStyle;
                }
                else if (type == "Subtitle" && Parent.TitleSettings.SubtitleSettings != null && Parent.TitleSettings.SubtitleSettings.TextStyle != null)
                {
                    textStyle = Parent.TitleSettings.SubtitleSettings.TextStyle;
                }
                FontSetting font = new FontSetting
                {
                    FontFamily = (textStyle != null && !string.IsNullOrEmpty(textStyle.FontFamily)) ? textStyle.FontFamily : ThemeStyle.FontFamily,
                    Size = (textStyle != null && !string.IsNullOrEmpty(textStyle.Size)) ? textStyle.Size : (!string.IsNullOrEmpty(ThemeStyle.FontSize) ? ThemeStyle.FontSize : type.Equals("Title", comparison) ? "15px" : "14px"),
                    Color = (textStyle != null && !string.IsNullOrEmpty(textStyle.Color)) ? textStyle.Color : ((type == "Title") ? ThemeStyle.TitleFontColor : ThemeStyle.SubTitleFontColor)
                };
                font.Opacity = textStyle != null ? textStyle.Opacity : font.Opacity;
                font.FontStyle = textStyle != null ? textStyle.FontStyle : font.FontStyle;
                font.FontWeight = textStyle != null ? textStyle.FontWeight : (!string.IsNullOrEmpty(ThemeStyle.TitleFontWeight) ? ThemeStyle.TitleFontWeight : font.FontWeight);
                if (type == "Title")
                {
                    font.Alignment = Parent.TitleSettings.Alignment;
                }
                else if (type == "Subtitle" && Parent.TitleSettings.SubtitleSettings != null)
                {
                    // A subtitle's size is chosen again here from the subtitle theme size, so
                    // ThemeStyle.FontSize does not apply to it.
                    font.Size = (textStyle != null && !string.IsNullOrEmpty(textStyle.Size)) ? textStyle.Size : !string.IsNullOrEmpty(ThemeStyle.SubTitleFontSize) ? ThemeStyle.SubTitleFontSize : "14px";
                    font.Alignment = Parent.TitleSettings.SubtitleSettings.Alignment;
                }
                string titleText = (type == "Title") ? Parent.TitleSettings.Text : (type == "Subtitle" && Parent.TitleSettings.SubtitleSettings != null) ?
                Parent.TitleSettings.SubtitleSettings.Text : string.Empty;
                var currentTextValue = Helper.TrimText(width, titleText, font);
                SizeInfo textSize = Helper.MeasureTextSize(currentTextValue, font);
                // The title is placed inside the margin rectangle. For a subtitle, the caller
                // passes the title's bounds so it is placed relative to the title.
                Rect restBounds = bounds != null ? bounds : new Rect { X = margin.Left, Y = margin.Top, Width = AvailableSize.Width, Height = AvailableSize.Height };
                Rect location = Helper.FindPosition(restBounds, font.Alignment, textSize, type);
                var calculatedBounds = new Rect()
                {
                    X = location.X,
                    Y = location.Y,
                    Width = textSize.Width,
                    Height = textSize.Height,

                };
                if (type.Equals("Title", comparison) || (type.Equals("Subtitle", comparison) && Parent.TitleSettings.SubtitleSettings != null && !string.IsNullOrEmpty(Parent.TitleSettings.SubtitleSettings.Text)))
                {
                    // The drawing area starts 10 below the text's top. For example, 600x400 with
                    // margins of 10 and text at Y=20 gives X=10, Y=30, Width=580, Height=360.
                    height = AvailableSize.Height - calculatedBounds.Y - 10 - margin.Bottom;
                    AreaRect = new Rect { X = margin.Left, Y = calculatedBounds.Y + 10, Width = width, Height = height };
                }
                if (type == "Title" && Parent.TitleSettings != null)
                {
                    TreeMapTitle = new Title
                    {
                        X = calculatedBounds.X,
                        Y = calculatedBounds.Y + ((this.TreeMapBorder != null) ? this.TreeMapBorder.StrokeWidth + 1 : 1),
                        Font = font,
                        Text = currentTextValue,
                        ID = "_TreeMap_" + type,
                        Description = !string.IsNullOrEmpty(Parent.TitleSettings.Description) ? Parent.TitleSettings.Description : titleText,
                    };
                }
                else if (type == "Subtitle" && Parent.TitleSettings.SubtitleSettings != null)
                {
                    TreeMapSubTitle = new Title
                    {
                        X = calculatedBounds.X,
                        Y = calculatedBounds.Y,
                        Font = font,
                        Text = currentTextValue,
                        ID = "_TreeMap_" + type,
                        Description = !string.IsNullOrEmpty(Parent.TitleSettings.SubtitleSettings.Description) ? Parent.TitleSettings.SubtitleSettings.Description : titleText,
                    };
                }
                // After the title, the subtitle is rendered with the title's bounds, which sets
                // AreaRect again from the subtitle position.
                if (!type.Equals("Subtitle", comparison) && Parent.TitleSettings.SubtitleSettings != null && !string.IsNullOrEmpty(Parent.TitleSettings.SubtitleSettings.Text))
                {
                    RenderTitle("Subtitle", calculatedBounds);
                    return;
                }
            }
            else
            {
                // Without a title, the area is the available size inside the margins.
                height = AvailableSize.Height - margin.Top - margin.Bottom;
                AreaRect = new Rect { X = margin.Left, Y = margin.Top, Width = width, Height = height };
            }
        }

        /// <summary>
        /// Calculates the layout template and returns the position of the template
        /// </summary>
        internal Rect RenderTemplate(DataInfo item)
        {
            SizeInfo currentSize = new SizeInfo()
            {
                Width = 0,
                Height = 0
            };
            // Leaf items use the leaf template position, and other items use the position of their
            // own level, indexed by GroupIndex.
            string pos = item.IsLeafItem ? Parent.LeafItemSettings.TemplatePosition.ToString() : Parent.Levels[item.GroupIndex].TemplatePosition.ToString();
            // FindLabelLocation reads a template's Width and Height as the right and bottom edges,
            // as the squarified layout stores them; slice-and-dice stores sizes.
            Rect rect = Parent.LayoutType == LayoutMode.Squarified ? item.Rect : new Rect() { X = item.Rect.X, Y = item.Rect.Y, Width = item.Rect.X + item.Rect.Width, Height = item.Rect.Y + item.Rect.Height };
            // The template is mirrored within the panel area, as its item is drawn.
            Rect area = PanelRender.PanelArea;
            if (Parent.RenderDirection == RenderingMode.TopRightBottomLeft || Parent.RenderDirection == RenderingMode.BottomRightTopLeft)
            {
                // For example, in a panel with X=0 and Width=500, a template spanning 100 to 200
                // is mirrored to span 300 to 400.
                rect = new Rect() { X = (2 * area.X) + area.Width - rect.Width, Y = rect.Y, Width = (2 * area.X) + area.Width - rect.X, Height = rect.Height };
            }

            if (Parent.RenderDirection == RenderingMode.BottomLeftTopRight || Parent.RenderDirection == RenderingMode.BottomRightTopLeft)
            {
                // The vertical mirror uses the same formula on Y and the bottom edge, and it
                // applies to the two bottom-first directions.
                rect = new Rect() { X = rect.X, Y = (2 * area.Y) + area.Height - rect.Height, Width = rect.Width, Height = (2 * area.Y) + area.Height - rect.Y };
            }

            // A zero size is passed, so the location comes from the rectangle and the position
            // alone.
            return Helper.FindLabelLocation(rect, pos, currentSize, "Template", false);
        }

        /// <summary>
        /// To Dispose the internal properties
        /// </summary>
        internal void Dispose()
        {
            // The child renderers are disposed before their references are cleared;
            // HighlightSelection may be null because the constructor can skip it.
            PanelRender?.Dispose();
            HighlightSelection?.Dispose();
            DataCollection = null;
            this.Data = null;
            SizePerCharacter = null;
            this.Parent = null;
            this.Helper = null;
            this.TreeMapBorder = null;
            this.TreeMapTitle = null;
            this.TreeMapSubTitle = null;
            this.ThemeStyle = null;
            this.AreaRect = null;
            this.TotalRect = null;
            this.PanelRender = null;
            this.LevelsData = null;
            this.ProcessedData = null;
            this.DrilledLevelItems = null;
            this.DrilledItem = null;
            this.AvailableSize = null;
            this.DrilledLegendItems = null;
            this.HighlightSelection = null;
        }
    }
}
