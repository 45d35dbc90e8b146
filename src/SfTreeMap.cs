/*
 * A data-bound treemap component that computes its layout on the server and relies on a client
 * script for container sizes, resizing, pointer events, highlight and selection styling, export
 * and print. After the first render a TreeMapRenderer is created, font sizes are measured once per
 * font key, and ComponentRender sizes the container, queries the data and lays out the items for
 * BuildRenderTree to draw. OnParametersSetAsync finds parameter changes by comparing each
 * parameter with a cached copy. PropertyChanged then recomputes at once, or sets isRefreshed and
 * isPopulateData so the next OnAfterRenderAsync repeats ComponentRender. JSInvokable callbacks
 * drive drill down, clicks, hover, tooltips and resizing, while static server rendering goes
 * through StaticComponentRender instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using Syncfusion.PdfExport;
using static Syncfusion.Blazor.Internal.SfBaseUtils;
using System.Globalization;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Represents the Syncfusion Blazor TreeMap component.
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <SfTreeMap TValue="Product" AllowPdfExport="true" AllowPrint="true" AllowImageExport="true">
    ///     <TreeMapEvents TValue="Product" Click="@Click"></TreeMapEvents>
    ///     <TreeMapLeafItemSettings LabelPath="Name"  LabelPosition="LabelPosition.Middle"
    ///         Template="@Template">
    ///         <TreeMapLeafColorMappings From="5192.44" To="24990.57" Color="#77D1E0"></TreeMapLeafColorMappings>
    ///         <TreeMapLeafColorMappings From="24990.58" To="37895.78" Color="#F9C49A"></TreeMapLeafColorMappings>
    ///         <TreeMapLeafColorMappings From="37895.79" To="84095.57" Color="#B2A8DE"></TreeMapLeafColorMappings>
    ///     </TreeMapLeafItemSettings>
    ///     <TreeMapTooltipSettings Visible="true" Template="@TooltipTemplate"></TreeMapTooltipSettings>
    ///     <TreeMapTitleSettings Text="Product Sales Information" Alignment="TextAlignment.Center"></TreeMapTitleSettings>
    ///     <TreeMapLevels>
    ///         <TreeMapLevel GroupPath="Category" Border="@Border">
    ///             <TreeMapHeaderStyle Color="#E6E6E6" Size="12">
    ///                 <TreeMapHeaderFont FontFamily="Arial" FontWeight="Medium" Opacity="0.7" FontStyle="Normal"></TreeMapHeaderFont>
    ///             </TreeMapHeaderStyle>
    ///         </TreeMapLevel>
    ///     </TreeMapLevels>
    /// </SfTreeMap>
    /// ]]>
    /// </code>
    /// </example>
    public partial class SfTreeMap<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicProperties)]TValue> : SfDataBoundComponent, ITreeMap
    {
        /// <summary>
        /// Defines the unique id for each Treemap.
        /// </summary>
        [Parameter]
        public string ID { get; set; } = GenerateID("treeMap");

        /// <summary>
        /// Sets the connector to display between each treemap levels in breadcrumb for navigation while drill down.
        /// </summary>
        [Parameter]
        public string BreadcrumbConnector { get; set; } = " - ";

        /// <summary>
        /// Holds child component to the SfTreemap.
        /// </summary>
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// Events of Treemap component
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapEvents? Events { get; set; }

        /// <summary>
        /// Used to set and get the values of treemap renderer.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapRenderer? Renderer { get; set; }

        /// <summary>
        /// Used to set and get the values of treemap legend.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapLegend? TreeMapLegend { get; set; }

        /// <summary>
        /// Represents the TreeMap Border.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapBorder? Border { get; set; }

        /// <summary>
        /// Represents the TreeMap LeafItemSettings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapLeafItemSettings? LeafItemSettings { get; set; }

        /// <summary>
        /// Represents the SfTreeMap LegendSettings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapLegendSettings? LegendSettings { get; set; }

        /// <summary>
        /// Represents the SfTreeMap Levels.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public List<TreeMapLevel>? Levels { get; set; }

        /// <summary>
        /// Represents the SfTreeMap HighlightSettings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapHighlightSettings? HighlightSettings { get; set; }

        /// <summary>
        /// Represents the SfTreeMap InitialDrillDown.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapInitialDrillSettings? InitialDrillDown { get; set; }

        /// <summary>
        /// Represents the SfTreeMap TitleSettings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapTitleSettings? TitleSettings { get; set; }

        /// <summary>
        /// Represents the SfTreeMap TooltipSettings.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapTooltipSettings? TooltipSettings { get; set; }

        /// <summary>
        /// Represents the SfTreeMap Margin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapMargin? Margin { get; set; }

        /// <summary>
        /// Enables the option to export image file of the treemap.
        /// </summary>
        [Parameter]
        public bool AllowImageExport { get; set; }

        /// <summary>
        /// Enables the option to export as an pdf file of the treemap.
        /// </summary>
        [Parameter]
        public bool AllowPdfExport { get; set; }

        /// <summary>
        /// Enables the option to print the treemap.
        /// </summary>
        [Parameter]
        public bool AllowPrint { get; set; }

        /// <summary>
        /// Sets the background for treemap.
        /// </summary>
        [Parameter]
        public string? Background { get; set; }

        /// <summary>
        /// Sets the colorvaluepath related property name in the dataSource.
        /// </summary>
        [Parameter]
        public string? ColorValuePath { get; set; }

        /// <summary>
        /// To format treemap header and tooltip
        /// </summary>
        [Parameter]
        public string Format { get; set; } = string.Empty;

        /// <summary>
        /// Used to bind data to the component.
        /// </summary>
        [Parameter]
        public IEnumerable<TValue>? DataSource { get; set; }

        /// <summary>
        /// Sets description for the svg.
        /// </summary>
        [Parameter]
        public string? Description { get; set; }

        /// <summary>
        /// Determines whether to enable drilldown.
        /// </summary>
        [Parameter]
        public bool DrillDownView { get; set; }

        /// <summary>
        /// Determines whether to use breadcrumb for navigation while drilldown.
        /// </summary>
        [Parameter]
        public bool EnableBreadcrumb { get; set; }

        /// <summary>
        /// Determines whether to enable drill down.
        /// </summary>
        [Parameter]
        public bool EnableDrillDown { get; set; }

        /// <summary>
        /// Determines whether to enable rtl for tooltip.
        /// </summary>
        [Parameter]
        public bool EnableRtl { get; set; }

        /// <summary>
        /// Based on this colorValuePath property in the data source, either from, to set the color between them.
        /// </summary>
        [Parameter]
        public string? EqualColorValuePath { get; set; }

        /// <summary>
        /// Sets the height for treemap.
        /// </summary>
        [Parameter]
        public string? Height { get; set; }

        /// <summary>
        /// Determines the layout type of the treemap.
        /// </summary>
        [Parameter]
        public LayoutMode LayoutType { get; set; }

        /// <summary>
        /// Sets palette colors for default color mapping.
        /// </summary>
        [Parameter]
        public string[]? Palette { get; set; }

        /// <summary>
        /// Represents the Query class.
        /// </summary>
        [Parameter]
        public Data.Query? Query { get; set; }

        /// <summary>
        /// Based on this rangeColorValuePath property of the data source, the treemap color is set in green to red.
        /// </summary>
        [Parameter]
        public string? RangeColorValuePath { get; set; }

        /// <summary>
        /// Determines whether to hide the empty region.
        /// </summary>
        [Parameter]
        public RenderingMode RenderDirection { get; set; }

        /// <summary>
        /// Defines the tab order of an element.
        /// </summary>
        [Parameter]
        public int TabIndex { get; set; }

        /// <summary>
        /// Defines the theme for the treemap control.
        /// </summary>
        [Parameter]
        public Theme Theme { get; set; }

        /// <summary>
        /// Show or hide group separator
        /// </summary>
        [Parameter]
        public bool EnableGroupingSeparator { get; set; }

        /// <summary>
        /// Sets the weightvaluepath related property name in the dataSource.
        /// </summary>
        [Parameter]
        public string? WeightValuePath { get; set; }

        /// <summary>
        /// Sets the width for treemap.
        /// </summary>
        [Parameter]
        public string? Width { get; set; }

        /// <summary>
        /// Used to set treemap selection setting
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TreeMapSelectionSettings? SelectionSettings { get; set; }

        /// <summary>
        /// Used to set and get the values of treemap tooltiprenderer.
        /// </summary>
        internal TooltipRender<TValue>? TooltipRenderer { get; set; }

        /// <summary>
        /// Used to set and get the values of treemap tooltip.
        /// </summary>
        internal bool IsTooltipRender { get; set; }

        /// <summary>
        /// Used to set and get the values of treemap tooltiptype.
        /// </summary>
        internal string TooltipType { get; set; } = string.Empty;

        /// <summary>
        /// Checks on element ids, event types and settings names use the invariant culture, so
        /// their result does not depend on the user's culture.
        /// </summary>
        StringComparison comparison = StringComparison.InvariantCulture;

        /// <summary>
        /// Every number written into styles and svg attributes uses this culture, so the decimal
        /// separator stays a dot: 12.5 is written as "12.5" even on a server set to a comma
        /// culture.
        /// </summary>
        CultureInfo culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Tells ProcessDataManager whether to rebuild the grouped data. It is true at first and
        /// after DataSource, GroupPath, LabelPath or WeightValuePath changes, and false after
        /// SetProperty, so that a plain relayout reuses the existing groups.
        /// </summary>
        bool isPopulateData = true;

        /// <summary>
        /// Used to set and get the TreeMap Info;
        /// </summary>
        internal BrowserType? ElementInfo { get; set; }

        /// <summary>
        /// Font keys this instance needs, built by SetFontKeys with duplicates removed.
        /// </summary>
        private List<string> fontKeys = new List<string>();

        /// <summary>
        /// Static, so every treemap in the process shares it. A key is sent to the client for
        /// measuring at most once, by the first instance that needs it; later instances rely on the
        /// sizes already stored in TreeMapRenderer.SizePerCharacter.
        /// </summary>
        private static List<string>? measuredFontKeys = new List<string>();

        /// <summary>
        /// From here to renderDirection, each field holds the parameter value last seen by
        /// OnParametersSetAsync, and a difference marks that property as changed. They start as
        /// null or default, so the first call reports every parameter that differs from that, such
        /// as BreadcrumbConnector with its " - " default.
        /// </summary>
        private string? breadcrumbConnector;

        private string? background;

        private string? colorValuePath;

        private IEnumerable<TValue>? dataSource;

        private bool drillDownView;

        private bool enableBreadcrumb;

        private bool enableDrillDown;

        private bool enableRtl;

        private string? equalColorValuePath;

        private string? format;

        private string? height;

        private string? width;

        private string? weightValuePath;

        private bool enableGroupingSeparator;

        private Theme theme;

        private string[]? palette;

        private LayoutMode layoutType;

        private Data.Query? query;

        private string? rangeColorValuePath;

        private RenderingMode renderDirection;

        /// <summary>
        /// Reference to the outer div, captured in BuildRenderTree and handed to the client for
        /// initialising and printing.
        /// </summary>
        private ElementReference element;

        /// <summary>
        /// Set when the next OnAfterRenderAsync must run ComponentRender again; ComponentRender
        /// clears it before rerendering.
        /// </summary>
        private bool isRefreshed;

        private string? ariaLabel;

        /// <summary>
        /// True while a relayout from TriggerResize or RefreshAsync is pending. ComponentRender
        /// skips the Load and Loaded events for it and resets the flag at the end.
        /// </summary>
        private bool isResize;

        private string? svgHeight;

        private string? svgWidth;

        /// <summary>
        /// Set once the client script has initialised. PropertyChanged ignores changes until then,
        /// so earlier parameter changes only update the cached fields.
        /// </summary>
        private bool isScriptLoaded;

        /// <summary>
        /// Id of the element whose tooltip was last rendered. It lets a template tooltip on the
        /// same element be moved instead of rendered again; an empty value forces a fresh render.
        /// </summary>
        private string? previousElementId;

        /// <summary>
        /// Set by OnObservableChange when the bound collection changes. It makes DataSource count
        /// as changed even for the same instance, and the SfTreeMap branch of PropertyChanged
        /// clears it.
        /// </summary>
        private bool isObservableCollectionChanged;

        /// <summary>
        /// These three flags let StaticComponentRender limit how often it runs ComponentRender
        /// during static server rendering.
        /// </summary>
        private bool isStaticComponent;

        private bool isStaticLevel;

        private bool isStaticLevelColorMapping;

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            this.ScriptModules = SfScriptModules.Treemap;
            // Set only here, so a Description changed after initialisation does not change the
            // outer div's aria-label.
            this.ariaLabel = !string.IsNullOrEmpty(this.Description) ? this.Description : "Treemap Element";
        }

        /// <summary>
        /// Method used to generate the contents in client-side after the script is rendered.
        /// </summary>
        /// <returns>Task.</returns>
        internal override async Task OnAfterScriptRendered()
        {
            // Initialises the client script with the outer element, the .NET reference used for
            // the JSInvokable callbacks, and the Height and Width parameters. The result is a
            // BrowserType whose size later feeds GetContainerSize.
            this.ElementInfo = await this.InvokeMethod<BrowserType>("sfBlazor.Treemap.initialize", false, this.element, this.DotnetObjectReference, this.Height, this.Width);
            // A null answer falls back to 650 wide by 450 high, the same defaults GetContainerSize
            // applies.
            this.ElementInfo = this.ElementInfo ?? new BrowserType() { Height = 450, Width = 650 };
            if (this.ElementInfo != null)
            {
                // ComponentRender runs here only while the renderer has no available size, so a
                // layout already done by OnAfterRenderAsync is not repeated. This path needs
                // Renderer, which the first-render branch of OnAfterRenderAsync creates, and it
                // does not call SetFontKeys or GetCharSizeList.
                if (this.Renderer?.AvailableSize == null)
                {
                    await this.ComponentRender(false);
                }
            }

            // Set only after this first layout, so any PropertyChanged call made during it is
            // ignored.
            this.isScriptLoaded = true;
        }

        /// <summary>
        /// OnComponenet loaded.
        /// </summary>
        /// <param name="firstRender">Firstrender.</param>
        /// <returns>First after render.</returns>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // The renderer and its theme style are created once, on the first render; every
                // later layout reuses this renderer.
                this.Renderer = new TreeMapRenderer(this);
                this.Renderer.ThemeStyle = TreeMapHelper.GetThemeStyle(this.Theme);
                if (this.ElementInfo != null)
                {
                    // Font keys must exist before GetCharSizeList, which sends only keys no
                    // instance has measured yet. Both run before the first layout, and only when
                    // ElementInfo is already known.
                    this.SetFontKeys();
                    await this.GetCharSizeList();
                    await this.ComponentRender(true);
                }
            }

            await base.OnAfterRenderAsync(firstRender);
            // A refresh scheduled by SetProperty, TriggerResize, RefreshAsync or PropertyChanged
            // is carried out after any render, not only the first one.
            if (this.isRefreshed)
            {
                await this.ComponentRender();
            }

            // Runs after every render, so while drill down is enabled the client gets the current
            // flag and level count each time.
            await this.UpdateProperty();
        }

        /// <inheritdoc/>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // Each parameter is compared with its cached copy, the copy is updated, and the
            // changed names are collected. A non-empty list goes to PropertyChanged under the
            // parent name SfTreeMap.
            List<string> properties = new List<string>();
            if (this.Background != this.background)
            {
                properties.Add("Background");
                this.background = this.Background;
            }

            if (this.BreadcrumbConnector != this.breadcrumbConnector)
            {
                properties.Add("BreadcrumbConnector");
                this.breadcrumbConnector = this.BreadcrumbConnector;
            }

            if (this.ColorValuePath != this.colorValuePath)
            {
                properties.Add("ColorValuePath");
                this.colorValuePath = this.ColorValuePath;
            }

            // Collection change tracking for DataSource is refreshed before the comparison. An
            // observed collection change counts as a DataSource change even when the same instance
            // is still bound.
            this.UpdateObservableEvents("DataSource", this.DataSource, false);
            if (!SfBaseUtils.Equals<IEnumerable<TValue>>(this.DataSource, this.dataSource) || this.isObservableCollectionChanged)
            {
                properties.Add("DataSource");
                this.dataSource = this.DataSource;
            }

            if (this.DrillDownView != this.drillDownView)
            {
                properties.Add("DrillDownView");
                this.drillDownView = this.DrillDownView;
            }

            if (this.EnableBreadcrumb != this.enableBreadcrumb)
            {
                properties.Add("EnableBreadcrumb");
                this.enableBreadcrumb = this.EnableBreadcrumb;
            }

            if (this.EnableDrillDown != this.enableDrillDown)
            {
                properties.Add("EnableDrillDown");
                this.enableDrillDown = this.EnableDrillDown;
            }

            if (this.EnableRtl != this.enableRtl)
            {
                properties.Add("EnableRtl");
                this.enableRtl = this.EnableRtl;
            }

            if (this.EqualColorValuePath != this.equalColorValuePath)
            {
                properties.Add("EqualColorValuePath");
                this.equalColorValuePath = this.EqualColorValuePath;
            }

            if (this.Format != this.format)
            {
                properties.Add("Format");
                this.format = this.Format;
            }

            if (this.Height != this.height)
            {
                properties.Add("Height");
                this.height = this.Height;
            }

            if (this.LayoutType != this.layoutType)
            {
                properties.Add("LayoutType");
                this.layoutType = this.LayoutType;
            }

            if (!SfBaseUtils.Equals<string[]>(this.Palette, this.palette))
            {
                properties.Add("Palette");
                this.palette = this.Palette;
            }

            if (!SfBaseUtils.Equals<Data.Query>(this.Query, this.query))
            {
                properties.Add("Query");
                this.query = this.Query;
            }

            if (this.RangeColorValuePath != this.rangeColorValuePath)
            {
                properties.Add("RangeColorValuePath");
                this.rangeColorValuePath = this.RangeColorValuePath;
            }

            if (this.RenderDirection != this.renderDirection)
            {
                properties.Add("RenderDirection");
                this.renderDirection = this.RenderDirection;
            }

            if (this.Theme != this.theme)
            {
                properties.Add("Theme");
                this.theme = this.Theme;
            }

            if (this.EnableGroupingSeparator != this.enableGroupingSeparator)
            {
                properties.Add("EnableGroupingSeparator");
                this.enableGroupingSeparator = this.EnableGroupingSeparator;
            }

            if (this.WeightValuePath != this.weightValuePath)
            {
                properties.Add("WeightValuePath");
                this.weightValuePath = this.WeightValuePath;
            }

            if (this.Width != this.width)
            {
                properties.Add("Width");
                this.width = this.Width;
            }

            if (properties.Count > 0)
            {
                // PropertyChanged does nothing until the script has loaded and a renderer exists.
                // Under static server rendering it only asks for a rerender.
                await this.PropertyChanged("SfTreeMap", properties);
            }
        }

        private async Task UpdateProperty()
        {
            // Nothing is sent while drill down is off, and levelCount is 0 when Levels is null.
            if (EnableDrillDown)
            {
                Dictionary<string, object?> propertyValues = new ()
                {
                    { "enableDrillDown", EnableDrillDown },
                    { "levelCount", Levels != null ? Levels.Count : 0 },
                };
                await this.InvokeMethod("sfBlazor.Treemap.updateProperty", this.ID, propertyValues);
            }
        }

        private async Task ComponentRender(bool isCDNScript = false)
        {
            // Load fires before any layout work, but not for relayouts caused by a resize or
            // RefreshAsync.
            if (!this.isResize && this.Events?.Load.HasDelegate == true)
            {
                await this.Events.Load.InvokeAsync(new LoadEventArgs());
            }

            // The renderer's id and tab index are refreshed from the parameters on every layout.
            this.Renderer!.RenderID = this.ID;
            this.Renderer.ElementIndex = this.TabIndex;
            // ElementInfo must be set before this call. Its client height and width are used
            // whenever the Height or Width parameter does not give a number.
            this.GetContainerSize(this.ElementInfo!.Height, this.ElementInfo.Width, isCDNScript);
            this.GetSvgStyle();
            this.Renderer.RenderBorder();
            this.Renderer.RenderTitle("Title");
            // When a DataManager exists, its query result is laid out; otherwise DataSource is
            // passed straight to the renderer.
            var data = await this.GenerateAndExecuteQuery();
            // isPopulateData and DataSourceChanged decide whether the renderer regroups the data
            // or only recomputes the layout of the groups it already has.
            await this.Renderer.ProcessDataManager((System.Collections.IEnumerable?)data ?? (System.Collections.IEnumerable)this.DataSource!, this.isPopulateData, this.Renderer.DataSourceChanged);
            // Cleared before the rerender below, so the OnAfterRenderAsync that follows does not
            // lay out again.
            this.isRefreshed = false;
            // Static rendering gets no StateHasChanged here; StaticComponentRender calls it
            // itself.
            if (!this.IsStaticServerRendering())
            {
                this.StateHasChanged();
            }

            // Label/header template sizes are measured on the client only after the render that
            // creates or moves the template elements, a resize's among them.
            await this.MeasureLabelTemplateText();

            // Loaded fires after layout and template measuring, again only outside resize
            // relayouts.
            if (!this.isResize && this.Events?.Loaded.HasDelegate == true)
            {
                await this.Events.Loaded.InvokeAsync(new LoadedEventArgs() { IsResized = this.isResize });
            }

            // Resetting the flag lets the next non-resize layout raise Load and Loaded again.
            this.isResize = false;
        }

        private async Task GetCharSizeList()
        {
            // Keys missing from the shared list are claimed inside the lock and collected into
            // list. Two instances needing the same key at once therefore send it only once.
            List<string>? list = new List<string>();
            // The key list is shared by every instance, so circuits rendering at the same time
            // take turns with it.
            lock (measuredFontKeys!)
            {
                foreach (var key in this.fontKeys)
                {
                    if (!measuredFontKeys!.Contains(key))
                    {
                        list.Add(key);
                        measuredFontKeys.Add(key);
                    }
                }
            }

            if (list.Count > 0)
            {
                // The client answers with a JSON array holding one dictionary per key sent. Each
                // entry maps to a Rect whose X and Y are stored as width and height.
                string? strValues = await this.InvokeMethod<string>("sfBlazor.getCharCollectionSize", false, list);
                if (!string.IsNullOrEmpty(strValues))
                {
                    var charSizes = JsonSerializer.Deserialize<List<Dictionary<string, Rect>>>(strValues);
                    // Each entry goes into the static SizePerCharacter table under its own key, an
                    // underscore and the font key. For example, an entry "A" under
                    // "Normal_Normal_Roboto" is stored as "A_Normal_Normal_Roboto", and TryAdd
                    // keeps whichever value was stored first.
                    for (int i = 0; i < charSizes?.Count; i++)
                    {
                        // The result order matches the list of keys that were sent.
                        charSizes[i].ToList().ForEach(keyValue =>
                           TreeMapRenderer.SizePerCharacter.TryAdd(
                               keyValue.Key + "_" + list[i],
                               new SizeInfo
                               {
                                   Width = keyValue.Value.X,
                                   Height = keyValue.Value.Y,
                               }));
                    }
                }
            }
        }

        /// <summary>
        /// Method used to set the font key based on TreeMap elements.
        /// </summary>
        /// <returns>Void.</returns>
        private void SetFontKeys()
        {
            List<string> fontKeys = new List<string>();
            // Needs Renderer, so this runs only after OnAfterRenderAsync has created it. Title,
            // subtitle, legend and tooltip text without a style fall back to "Normal_Normal_" plus
            // the theme font family.
            string defaultKey = "Normal_Normal_" + Renderer!.ThemeStyle.FontFamily;
            if (this.TitleSettings != null)
            {
                // Keys for both the title and the subtitle are added whenever TitleSettings
                // exists, even when neither has text.
                fontKeys.Add(TitleSettings!.TextStyle != null ? this.TitleSettings!.TextStyle.GetFontKey() : defaultKey);
                fontKeys.Add(this.TitleSettings!.SubtitleSettings?.TextStyle != null ? this.TitleSettings!.SubtitleSettings?.TextStyle.GetFontKey()! : defaultKey);
            }

            for (int i = 0; i < this.Levels?.Count; i++)
            {
                // One key per level. A null level or a missing HeaderStyle uses the theme's label
                // font family, or a fixed family list when that is empty.
                fontKeys.Add(Levels![i]?.HeaderStyle?.GetFontKey() ?? "Normal_Normal_" + (!string.IsNullOrEmpty(Renderer!.ThemeStyle.LabelFontFamily) ? Renderer!.ThemeStyle.LabelFontFamily : "Roboto, Noto, Sans-serif"));
            }

            if (this.LeafItemSettings != null)
            {
                fontKeys.Add(LeafItemSettings.LabelStyle?.GetFontKey() ?? "Normal_Normal_" + (!string.IsNullOrEmpty(Renderer!.ThemeStyle.LabelFontFamily) ? Renderer!.ThemeStyle.LabelFontFamily : "Roboto, Noto, Sans-serif"));
            }

            if (this.LegendSettings != null)
            {
                fontKeys.Add(LegendSettings.TextStyle != null ? LegendSettings.TextStyle.GetFontKey() : defaultKey);
                fontKeys.Add(LegendSettings.TitleStyle != null ? LegendSettings.TitleStyle.GetFontKey() : defaultKey);
            }

            if (this.TooltipSettings != null)
            {
                fontKeys.Add(TooltipSettings.TextStyle != null ? TooltipSettings.TextStyle.GetFontKey() : defaultKey);
            }

            // Distinct removes repeats: title and legend text that both use the default key give
            // one entry.
            this.fontKeys = fontKeys.Distinct().ToList();
        }

        private async Task<List<object>?> GenerateAndExecuteQuery()
        {
            object? result = null;
            if (this.DataManager != null)
            {
                // A clone of Query is executed, or a new empty Query when none is set.
                result = await this.DataManager.ExecuteQuery<TValue>(Query?.Clone() ?? new Data.Query());
            }

            // Null when no DataManager exists, and ComponentRender then falls back to DataSource.
            return (List<object>?)result;
        }

        private async Task GetElementSize()
        {
            // Asks the client for the current container size for the Height and Width parameters.
            // ElementInfo is replaced, and the next ComponentRender uses it.
            this.ElementInfo = await this.InvokeMethod<BrowserType>("sfBlazor.Treemap.getElementSize", false, this.ID, this.Height, this.Width);
        }

        /// <summary>
        /// Helper function to detect the rendered direction as RTL or not.
        /// </summary>
        /// <returns>bool.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsRtlEnabled()
        {
            // True when either this component or the global service options ask for right-to-left.
            return this.EnableRtl || this.SyncfusionService.options.EnableRtl;
        }

        /// <summary>
        /// Trigger the component when resize client size.
        /// </summary>
        /// <param name="width">Sets the avilable width for chart.</param>
        /// <param name="height">Sets the avilable height for chart.</param>
        /// <param name="isIE">Represents the state if the browser is IE.</param>
        /// <returns>Task trigger resize.</returns>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerResize(double width, double height, bool isIE)
        {
            // Marks the next render as a resize: no Load/Loaded events, no regrouping.
            this.UpdateProperties();
            // Resizing receives the previous available size and the new client size. The method
            // then continues the same way whatever the handler does.
            if (this.Events?.Resizing.HasDelegate == true)
            {
                ResizeEventArgs args = new ResizeEventArgs();
                args.PreviousSize = new System.Drawing.SizeF((float)this.Renderer!.AvailableSize.Width, (float)this.Renderer!.AvailableSize.Height);
                args.CurrentSize = new SizeF((float)width, (float)height);
                await this.Events.Resizing.InvokeAsync(args);
            }

            // Only the new width comes from the client; the height stays at the current available
            // height. The rerender reaches OnAfterRenderAsync, which lays out again because
            // UpdateProperties set isRefreshed.
            this.ElementInfo = new BrowserType() { Width = width, Height = this.Renderer!.AvailableSize.Height, IsIE = isIE };
            this.StateHasChanged();
        }

        private void UpdateProperties()
        {
            // SetProperty schedules a relayout without regrouping. The resize flag suppresses Load
            // and Loaded, and DataSourceChanged false stops the renderer from treating the data as
            // new.
            this.SetProperty();
            this.isResize = true;
            if (this.Renderer != null)
            {
                this.Renderer!.DataSourceChanged = false;
                this.Renderer!.ElementIndex = this.TabIndex;
            }
        }

        private void SetProperty()
        {
            // Requests a relayout on the next render that reuses the grouped data, and keeps the
            // renderer's element index in step with TabIndex.
            this.isRefreshed = true;
            this.isPopulateData = false;
            if (this.Renderer != null)
            {
                this.Renderer!.ElementIndex = this.TabIndex;
            }
        }

        /// <summary>
        /// Method triggered when the mouse up event occurs on the TreeMap.
        /// <param name="elementId">The ID of the element.</param>
        /// <param name="labelText">The text associated with the element.</param>
        /// <param name="isRightClick">Indicates whether a right-click event occurred.</param>
        /// </summary>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerMouseUp(string elementId, string labelText, bool isRightClick)
        {
            // Drill down runs only when it is enabled and the client sent an element id; any
            // highlight is removed first.
            if (EnableDrillDown && !string.IsNullOrEmpty(elementId))
            {
                await this.RemoveHighlight();
                // The seventh underscore-separated part of the element id is parsed as the index
                // into RenderItems, so the ids the renderer builds must keep that position.
                DataInfo? item = this.Renderer!.PanelRender.RenderItems.ElementAt(int.Parse(elementId.Split("_")[6]));
                // Selection is cleared and IsRoot reset only when the clicked item has children
                // and one of these holds: a single item is drilled, the view is at the root, or a
                // selection exists.
                if (this.Renderer!.DrilledItem?.Count == 1 || this.Renderer.IsRoot || this.Renderer.HighlightSelection?.SelectionItemDetails.Count > 0)
                {
                    if (item.Children != null && item.Children.Count != 0)
                    {
                        await this.RemoveSelection();
                        this.Renderer.IsRoot = false;
                    }
                }

                // The label text is trimmed before drill down. After the rerender, template sizes
                // are measured again because the templates move with the new layout.
                await this.Renderer!.ProcessDrillDown(elementId, labelText?.Trim(), isRightClick);
                this.StateHasChanged();
                await this.MeasureLabelTemplateText();
            }
        }

        /// <summary>
        /// Bound to the outer div's ondblclick in BuildRenderTree. It raises OnDoubleClick with
        /// empty arguments only when a handler is attached.
        /// </summary>
        internal async Task DoubleClick()
        {
            if (this.Events?.OnDoubleClick.HasDelegate == true)
            {
                await this.Events.OnDoubleClick.InvokeAsync(new DoubleClickEventArgs());
            }
        }

        /// <summary>
        /// Method triggered when the right-click event occurs on the TreeMap.
        /// </summary>
        /// <param name="pageX">The horizontal coordinate of the event.</param>
        /// <param name="pageY">The vertical coordinate of the event.</param>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerRightClick(double pageX, double pageY)
        {
            // Raises OnRightClick with the page coordinates sent by the client; there is no other
            // handling.
            if (this.Events?.OnRightClick.HasDelegate == true)
            {
                await this.Events.OnRightClick.InvokeAsync(new RightClickEventArgs() { PageX = pageX, PageY = pageY });
            }
        }

        /// <summary>
        /// Method triggered when the mouse down event occurs on the TreeMap.
        /// </summary>
        /// <param name="id">The ID of the element.</param>
        /// <param name="labelText">The text associated with the element.</param>
        /// <param name="isRightClick">Indicates whether a right-click event occurred.</param>
        /// <param name="pageX">The horizontal coordinate of the event.</param>
        /// <param name="pageY">The vertical coordinate of the event.</param>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerMouseDown(string id, string labelText, bool isRightClick, double pageX, double pageY)
        {
            bool isDrillDown = false;
            // OnClick fires for every pointer press, before item, legend and selection handling.
            if (this.Events?.OnClick.HasDelegate == true)
            {
                await this.Events.OnClick.InvokeAsync(new ClickEventArgs() { IsRightClick = isRightClick, PageX = pageX, PageY = pageY });
            }

            // Only ids containing _Item_Index are layout items, and their index is parsed as in
            // TriggerMouseUp. Pressing an item that has children while drill down is enabled
            // counts as drill down, which later blocks selection.
            if (!string.IsNullOrEmpty(id) && id.Contains("_Item_Index", this.comparison))
            {
                var item = this.Renderer!.PanelRender.RenderItems[int.Parse(id.Split('_')[6])];
                isDrillDown = (item.Children != null && item.Children.Count > 0) && this.enableDrillDown;
                if (this.Events?.OnItemClick.HasDelegate == true)
                {
                    var args = new ItemClickEventArgs()
                    {
                        GroupIndex = item.GroupIndex,
                        GroupName = item.GroupName,
                        Item = item.Data,
                        Text = labelText?.Trim(),
                    };
                    await this.Events.OnItemClick.InvokeAsync(args);
                }
            }

            // Legend paging arrows are recognised by _Left_Page or _Right_Page in the id.
            if (this.TreeMapLegend != null && (id.Contains("_Left_Page", this.comparison) || id.Contains("_Right_Page", this.comparison)))
            {
                await this.TreeMapLegend.ChangeNextPage(id);
            }

            var selection = this.Renderer!.HighlightSelection;
            if (this.SelectionSettings != null && selection != null)
            {
                // GetElementId turns the pressed id into the form stored as SelectionId.
                string? elementId = TreeMapHelper.GetElementId(id!);
                // Pressing the element that is already selected sets preventSelection. The
                // selection is removed and not set again, so a second press turns it off.
                bool preventSelection = selection.SelectionId.Equals(elementId, this.comparison) || selection.SelectionId.Equals(id, this.comparison);
                // Any existing selection is removed before a new one is considered.
                if (preventSelection || !string.IsNullOrEmpty(selection.SelectionId))
                {
                    await this.RemoveSelection();
                }

                // A new selection needs all of these: no drill down, no toggle, an empty
                // SelectionId, selection enabled, and a layout item or a legend shape or legend
                // entry as target. Legend targets keep the raw id, while items use the mapped id.
                if (!isDrillDown && !preventSelection && string.IsNullOrEmpty(selection.SelectionId) && this.SelectionSettings.Enable && (elementId.Contains("_Item_Index", this.comparison) || id!.Contains("_Legend_Shape_Index_", this.comparison) || id!.Contains("_Legend_Index_", this.comparison)))
                {
                    selection.ProcessSelection(id!.Contains("_Legend_Shape_Index_", this.comparison) || id!.Contains("_Legend_Index_", this.comparison) ? id : elementId);
                    // The client applies the selection fill, opacity and border, with a
                    // transparent border of width 0 when none is configured. The call is tagged
                    // LegendSelection or Selection depending on the target.
                    await this.InvokeMethod("sfBlazor.Treemap.setElementAttribute", this.DotnetObjectReference, selection.LegendSelectionId, selection.SelectionItemId, this.SelectionSettings.Fill, this.SelectionSettings.Opacity, this.SelectionSettings.Border != null ? this.SelectionSettings.Border.Color : "transparent", this.SelectionSettings.Border != null ? this.SelectionSettings.Border.Width : 0, id!.Contains("_Legend_Shape_Index_", this.comparison) || id!.Contains("_Legend_Index_", this.comparison) ? "LegendSelection" : "Selection", this.ID);
                }

                elementId = null;
            }
        }

        /// <summary>
        /// Method triggered when the mouse move event occurs on the TreeMap.
        /// </summary>
        /// <param name="id">The ID of the element.</param>
        /// <param name="mouseX">The X-coordinate of the mouse pointer.</param>
        /// <param name="mouseY">The Y-coordinate of the mouse pointer.</param>
        /// <param name="isKeyBoard">To determine whether the event is triggered by keyboard interaction.</param>
        /// <param name="type">The type of element being moved.</param>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerMouseMove(string id, double mouseX, double mouseY, bool isKeyBoard, string type)
        {
            // OnItemMove fires with empty arguments for every move over a layout item.
            if (!string.IsNullOrEmpty(id) && id.Contains("_Item_Index", this.comparison))
            {
                if (this.Events?.OnItemMove.HasDelegate == true)
                {
                    await this.Events.OnItemMove.InvokeAsync(new ItemMoveEventArgs());
                }
            }

            var highLight = this.Renderer!.HighlightSelection;
            // Highlight handling runs when there is a target or an old highlight to clear. A
            // highlight on an element other than the one under the pointer is removed first.
            if (this.HighlightSettings != null && highLight != null && (!string.IsNullOrEmpty(id) || !string.IsNullOrEmpty(highLight.HighlightId)))
            {
                string? elementId = TreeMapHelper.GetElementId(id!);
                if (!string.IsNullOrEmpty(highLight.HighlightId) && !highLight.HighlightId.Equals(elementId, this.comparison) && !highLight.HighlightId.Equals(id, this.comparison))
                {
                    await RemoveHighlight();
                }

                // A new highlight is set only when no highlight remains and highlighting is
                // enabled. The targets are the same as for selection in TriggerMouseDown, but
                // there is no toggle.
                if (string.IsNullOrEmpty(highLight.HighlightId) && this.HighlightSettings.Enable && (elementId.Contains("_Item_Index", this.comparison) || id!.Contains("_Legend_Shape_Index_", this.comparison) || id!.Contains("_Legend_Index_", this.comparison)))
                {
                    highLight.ProcessHighlight(id!.Contains("_Legend_Shape_Index_", this.comparison) || id!.Contains("_Legend_Index_", this.comparison) ? id : elementId);
                    await this.InvokeMethod("sfBlazor.Treemap.setElementAttribute", this.DotnetObjectReference, highLight.LegendHighlightId, highLight.HighlightItemId, this.HighlightSettings.Fill, this.HighlightSettings.Opacity, this.HighlightSettings.Border != null ? this.HighlightSettings.Border.Color : "transparent", this.HighlightSettings.Border != null ? this.HighlightSettings.Border.Width : 0, id!.Contains("_Legend_Shape_Index_", this.comparison) || id!.Contains("_Legend_Index_", this.comparison) ? "LegendHighlight" : "Highlight", this.ID);
                }

                elementId = null;
            }

            // In interactive legend mode, the legend pointer follows the element under the mouse.
            if (this.LegendSettings != null && this.TreeMapLegend != null && this.LegendSettings.Mode == LegendMode.Interactive)
            {
                string? elementId = TreeMapHelper.GetElementId(id!);
                this.TreeMapLegend.RenderInteractivePointer(elementId);
            }

            // Tooltips show for visible tooltip settings under pointer input, and always for the
            // Title, LegendTitle and LegendText types even when tooltips are hidden. Keyboard
            // moves over items show no item tooltip.
            if ((this.TooltipSettings != null && this.TooltipSettings.Visible && !isKeyBoard) || (type == "Title") || (type == "LegendTitle") || (type == "LegendText"))
            {
                if (id!.Contains("_Item_Index", this.comparison) || (!string.IsNullOrEmpty(type)))
                {
                    // The tooltip is rendered again only in these cases: the element changed, the
                    // type is a title or legend type, or no tooltip template is set. A template
                    // tooltip over the same element is only moved.
                    if (!TreeMapHelper.GetElementId(id).Equals(this.previousElementId, this.comparison) || type == "Title" || type == "LegendTitle" || type == "LegendText" || this.TooltipSettings.TooltipTemplate == null)
                    {
                        this.previousElementId = TreeMapHelper.GetElementId(id);
                        this.IsTooltipRender = true;
                        await this.TooltipRenderer!.RenderTooltip(id!, mouseX, mouseY, type);
                    }

                    // Template tooltips, and typed tooltips other than Title, are positioned by
                    // the client at the pointer coordinates.
                    if ((this.TooltipSettings != null && this.TooltipSettings.TooltipTemplate != null) || (!string.IsNullOrEmpty(type) && type != "Title"))
                    {
                        await this.InvokeMethod("sfBlazor.Treemap.setTemplateTooltipLocation", this.ID, mouseX, mouseY);
                    }
                }
                else
                {
                    // Leaving every item clears the remembered element, so entering the same item
                    // again renders its tooltip anew.
                    this.previousElementId = string.Empty;
                    this.RemoveTooltip();
                }
            }
            else
            {
                this.previousElementId = string.Empty;
                // TooltipType takes the event type here, and RemoveTooltip then sets it back to an
                // empty string.
                this.TooltipType = type;
                this.RemoveTooltip();
            }
        }

        /// <summary>
        /// Method triggered when the item while selecting.
        /// </summary>
        /// <param name="text">The text associated with the element.</param>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerItemSelect(string text)
        {
            if (this.Events?.ItemSelected.HasDelegate == true)
            {
                // Text and ContentItemTemplate both receive the trimmed text.
                ItemSelectedEventArgs args = new ItemSelectedEventArgs() { Text = text?.Trim(), ContentItemTemplate = text!.Trim() };
                await this.Events.ItemSelected.InvokeAsync(args);
            }
        }

        /// <summary>
        /// Method triggered when the item while highlighting.
        /// </summary>
        /// <returns>Triggers the item highlight event if configured.</returns>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerItemHighlight()
        {
            if (this.Events?.ItemHighlighted.HasDelegate == true)
            {
                // Raises ItemHighlighted with empty arguments when the client reports a highlight
                // and a handler is attached.
                await this.Events.ItemHighlighted.InvokeAsync(new ItemHighlightEventArgs());
            }
        }

        /// <summary>
        /// Method triggered while removing highlight.
        /// </summary>
        /// <returns>Remove highlight.</returns>
        [JSInvokable]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task TriggerMouseLeave()
        {
            // Leaving the treemap clears the highlight only when hovered items are recorded.
            if (this.HighlightSettings != null)
            {
                var highlight = this.Renderer!.HighlightSelection;
                if (highlight?.MouseOverItemDetails.Count > 0)
                {
                    await this.RemoveHighlight();
                }
            }

            // Any tooltip is cleared when tooltips are visible or the last tooltip was a title or
            // legend title, and the remembered element is reset.
            if ((this.TooltipSettings != null && this.TooltipSettings.Visible) || (this.TooltipType == "Title" || this.TooltipType == "LegendTitle"))
            {
                previousElementId = string.Empty;
                this.RemoveTooltip();
            }

            // The interactive legend pointer is reset only if one was shown.
            if (this.LegendSettings != null && TreeMapLegend != null && !string.IsNullOrEmpty(this.TreeMapLegend.PrevElementId))
            {
                this.TreeMapLegend.RenderInteractivePointer(string.Empty);
            }
        }

        private async Task RemoveSelection()
        {
            TreeMapHighlightSelection? selection = this.Renderer!.HighlightSelection;
            // Runs only with selection settings and at least one selected item id. The stored item
            // settings go back to the panel and the legend, then the client is told to restore
            // fill, opacity and border.
            if (this.SelectionSettings != null && selection != null && selection.SelectionItemId.Count > 0)
            {
                SelectionHighlightDetails legendDetails = selection.RetrieveSetting(selection.SelectionItemDetails, "Selection");
                SelectionHighlightDetails details = selection.RetrieveSetting(selection.LegendSelectionItemDetails, "Selection");
                this.Renderer!.PanelRender.SetItemSetting(selection.SelectionItemDetails);
                this.TreeMapLegend?.SetLegendItemSetting(selection.LegendSelectionItemDetails);
                await this.InvokeMethod("sfBlazor.Treemap.removeElementAttribute", selection.LegendSelectionId, details.ItemFillColor, details.ItemOpacity, details.ItemBorderColor, details.ItemBorderWidth, selection.SelectionItemId, legendDetails.ItemFillColor, legendDetails.ItemOpacity, legendDetails.ItemBorderColor, legendDetails.ItemBorderWidth, "Selection");
            }
        }

        private async Task RemoveHighlight()
        {
            TreeMapHighlightSelection? highlight = this.Renderer!.HighlightSelection;
            // Runs only with highlight settings and at least one highlighted item id. Unlike
            // RemoveSelection, it only tells the client to restore the saved look and passes
            // nothing back to the panel or legend.
            if (this.HighlightSettings != null && highlight != null && highlight.HighlightItemId.Count > 0)
            {
                SelectionHighlightDetails legendDetails = highlight.RetrieveSetting(highlight.MouseOverItemDetails, "Highlight");
                SelectionHighlightDetails details = highlight.RetrieveSetting(highlight.LegendHoverItemDetails, "Highlight");
                await this.InvokeMethod("sfBlazor.Treemap.removeElementAttribute", highlight.LegendHighlightId, details.ItemFillColor, details.ItemOpacity, details.ItemBorderColor, details.ItemBorderWidth, highlight.HighlightItemId, legendDetails.ItemFillColor, legendDetails.ItemOpacity, legendDetails.ItemBorderColor, legendDetails.ItemBorderWidth, "Highlight");
            }
        }

        private async Task DisposeInClient()
        {
            // Clear the event in client side
            await this.InvokeMethod("sfBlazor.Treemap.destroy", this.ID);
        }

        internal async Task MeasureLabelTemplateText()
        {
            if (this.Renderer != null)
            {
                // For each item with a template, the client measures the element and places it by
                // TemplatePosition. The ids built here must match those created in
                // RenderLabelTemplateSecondaryElements.
                for (int i = 0; i < this.Renderer.PanelRender.RenderItems?.Count; i++)
                {
                    // Leaf items take their position from LeafItemSettings, and group headers from
                    // the level at their GroupIndex.
                    var positions = this.Renderer.PanelRender.RenderItems[i].IsLeafItem ? this.LeafItemSettings?.TemplatePosition.ToString() : this.Levels![this.Renderer.PanelRender.RenderItems[i].GroupIndex].TemplatePosition.ToString();
                    var id = this.Renderer.PanelRender.RenderItems[i].IsLeafItem ? this.ID + this.Renderer.PanelRender.RenderItems[i].ID + "_Label_Template" : this.ID + this.Renderer.PanelRender.RenderItems[i].ID + "_Header_Template";
                    if ((this.Renderer.PanelRender.RenderItems[i].IsLeafItem && this.LeafItemSettings?.LabelTemplate != null) || (!this.Renderer.PanelRender.RenderItems[i].IsLeafItem && this.Levels![this.Renderer.PanelRender.RenderItems[i].GroupIndex].HeaderTemplate != null))
                    {
                        await this.InvokeMethod("sfBlazor.Treemap.templateElementSize", id, positions);
                    }
                }
            }
        }

        internal RenderFragment RenderLabelTemplateSecondaryElements(string id, DataInfo item)
        {
            // RenderTemplate gives the top-left corner of this item's template box, in the
            // coordinates of the clipped template layer.
            Rect location = this.Renderer!.RenderTemplate(item);
            // item.Index picks the record from DataSource in enumeration order; the whole source
            // is copied to a list on each call.
            TValue data = this.DataSource!.ToList()[item.Index];
            return builder =>
            {
                // Sequence numbers restart at 0 inside each fragment, which is allowed because
                // each fragment added with AddContent forms its own region.
                var index = 0;
                builder.OpenElement(index++, "div");
                builder.AddAttribute(index++, "style", "position: absolute;  pointer-events: auto;top :" + location.Y.ToString(culture) + "px; left:" + location.X.ToString(culture) + "px");
                // Leaf ids use the component ID and header ids use the id argument.
                // BuildRenderTree passes the component ID, so both match the ids
                // MeasureLabelTemplateText asks the client about.
                builder.AddAttribute(index++, "id", item.IsLeafItem ? ID + item.ID + "_Label_Template" : id + item.ID + "_Header_Template");
                builder.AddAttribute(index++, "class", ID + "_Label_Template");
                // Leaves use the leaf LabelTemplate. Headers use their level's HeaderTemplate and
                // fall back to the leaf LabelTemplate when their level has none.
                builder.AddContent(index++, item.IsLeafItem ? LeafItemSettings!.LabelTemplate!(data) : this.Levels![item.GroupIndex].HeaderTemplate != null ? this.Levels![item.GroupIndex].HeaderTemplate!(data) : this.LeafItemSettings!.LabelTemplate!(data));
                builder.CloseElement();
            };
        }

        /// <summary>
        /// Export a Treemap to desired format.
        /// </summary>
        /// <param name="type">Specifies the type  of file that has to save.</param>
        /// <param name="fileName">specifies the fileName with extension.</param>
        /// <param name="orientation">Specifies the page orientation.</param>
        /// <param name="allowDownload">Specifies to allow the downloading internally or provide the URL from server based on download property.</param>
        /// <returns>Treemap Export with specified Event.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method is obsolete. Use ExportAsync instead.")]
        public async Task<string> Export(ExportType type, string fileName, PdfPageOrientation? orientation = null, bool allowDownload = true)
        {
            return await ExportAsync(type, fileName, orientation, allowDownload);
        }

        /// <summary>
        /// Export a Treemap to desired format.
        /// </summary>
        /// <param name="type">Specifies the type  of file that has to save.</param>
        /// <param name="fileName">specifies the fileName with extension.</param>
        /// <param name="orientation">Specifies the page orientation.</param>
        /// <param name="allowDownload">Specifies to allow the downloading internally or provide the URL from server based on download property.</param>
        /// <returns>Treemap Export with specified Event.</returns>
        public async Task<string> ExportAsync(ExportType type, string fileName, PdfPageOrientation? orientation = null, bool allowDownload = true)
        {
            // Image export needs AllowImageExport and PDF needs AllowPdfExport. Any other case
            // returns null without calling the client.
            if (type != ExportType.PDF && this.AllowImageExport)
            {
                // The client turns the svg element into an image of the requested type;
                // allowDownload decides between a download and a returned value.
                return await this.InvokeMethod<string>("sfExport.exportToImage", false, type.ToString(), fileName, ID + "_svg", allowDownload, true, this.Theme.ToString());
            }
            else if (type == ExportType.PDF && this.AllowPdfExport)
            {
                if (orientation == null)
                {
                    // With no orientation given, the PDF page is portrait.
                    orientation = PdfPageOrientation.Portrait;
                }

                return await this.ExportToPdf(fileName, orientation.Value, allowDownload);
            }

            return null!;
        }

        private async Task<string> ExportToPdf(string fileName, PdfPageOrientation orientation, bool allowDownload)
        {
            // The client first renders the svg as a PNG without downloading it. It returns a data
            // URL, and the part after "base64," is decoded into the image bytes.
            string image = await JSRuntime.InvokeAsync<string>("sfExport.exportToImage", "PNG", fileName, ID + "_svg", false, true, this.Theme.ToString());
            byte[] bytes = Convert.FromBase64String(image.Split("base64,")[1]);
            using (MemoryStream imageStream = new MemoryStream(bytes))
            {
                using (PdfDocument document = new PdfDocument())
                {
                    // Set orientation
                    document.PageSettings.Orientation = orientation;
                    // A single page is added and the image is drawn at its top-left corner.
                    PdfGraphics graphics = document.Pages.Add().Graphics;
                    using PdfBitmap bitmap = new PdfBitmap(imageStream);
                    graphics.DrawImage(bitmap, 0, 0);
                    using MemoryStream stream = new MemoryStream();
                    document.Save(stream);
                    stream.Position = 0;
                    // The saved PDF is read back from the start of the stream and encoded as
                    // base64.
                    image = Convert.ToBase64String(stream.ToArray());
                    // A download returns an empty string; otherwise the caller gets a PDF data
                    // URL.
                    if (allowDownload)
                    {
                        await this.JSRuntime.InvokeVoidAsync("sfExport.downloadPdf", image, fileName);
                        image = string.Empty;
                    }
                    else
                    {
                        image = "data:application/pdf;base64," + image;
                    }

                    document.Dispose();
                }
            }

            return image;
        }

        /// <summary>
        /// Print a Treemap.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method is obsolete. Use PrintAsync instead.")]
        public async Task Print()
        {
            await this.PrintAsync();
        }

        /// <summary>
        /// Print a Treemap.
        /// </summary>
        public async Task PrintAsync()
        {
            // Printing does nothing unless AllowPrint is set. OnPrint is awaited before the client
            // prints the outer element.
            if (this.AllowPrint)
            {
                if (this.Events?.OnPrint.HasDelegate == true)
                {
                    PrintEventArgs args = new PrintEventArgs();
                    await this.Events.OnPrint.InvokeAsync(args);
                }

                await this.InvokeMethod("sfExport.print", this.element, false, true, this.Theme.ToString());
            }
        }

        /// <summary>
        /// Method used to re render the treemap component with customized settings.
        /// </summary>
        /// <returns>Re-render the treeMap component.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method is obsolete. Use RefreshAsync instead.")]
        public async Task Refresh()
        {
            await this.RefreshAsync();
        }

        /// <summary>
        /// Method used to re render the treemap component with customized settings.
        /// </summary>
        /// <returns>Re-render the treeMap component.</returns>
        public async Task RefreshAsync()
        {
            // The client size is read first, then a relayout is scheduled as a resize, so
            // RefreshAsync raises no Load or Loaded. StateHasChanged goes through InvokeAsync,
            // which lets callers outside the renderer's dispatcher use this method.
            await this.GetElementSize();
            this.UpdateProperties();
            await this.InvokeAsync(() => { this.StateHasChanged(); });
        }

        /// <summary>
        /// Process selection based on item.
        /// </summary>
        /// <param name="levelOrder">Item level order.</param>
        /// <param name="isSelected">Specifies selection.</param>
        /// <returns>Void.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This method is obsolete. Use SelectItemAsync instead.")]
        public async Task SelectItem(string[] levelOrder, bool isSelected = true)
        {
            await this.SelectItemAsync(levelOrder, isSelected);
        }

        /// <summary>
        /// Process selection based on item.
        /// </summary>
        /// <param name="levelOrder">Item level order.</param>
        /// <param name="isSelected">Specifies selection.</param>
        /// <returns>Void.</returns>
        public async Task SelectItemAsync(string[] levelOrder, bool isSelected = true)
        {
            // Level names are joined with "#": { "Asia", "China" } gives "Asia#China", and a null
            // or empty array gives an empty string.
            string levelOrderName = string.Empty;
            for (int i = 0; i < levelOrder?.Length; i++)
            {
                if (i != levelOrder.Length - 1)
                {
                    levelOrderName += levelOrder[i] + "#";
                }
                else
                {
                    levelOrderName += levelOrder[i];
                }
            }

            // The existing selection is always removed first. With isSelected false, or without
            // SelectionSettings, that removal is all that happens.
            if (isSelected && this.SelectionSettings != null)
            {
                await this.RemoveSelection();
                // SelectTreemapItem looks up the item by the joined name. The selection ids it
                // leaves are then sent to the client with the selection style.
                this.Renderer!.HighlightSelection!.SelectTreemapItem(levelOrderName);
                await this.InvokeMethod("sfBlazor.Treemap.setElementAttribute", this.DotnetObjectReference, this.Renderer!.HighlightSelection!.LegendSelectionId, this.Renderer!.HighlightSelection!.SelectionItemId, this.SelectionSettings.Fill, this.SelectionSettings.Opacity, this.SelectionSettings.Border != null ? this.SelectionSettings.Border.Color : "transparent", this.SelectionSettings.Border != null ? this.SelectionSettings.Border.Width : 0, "Selection", this.ID);
            }
            else
            {
                await this.RemoveSelection();
            }
        }

        /// <summary>
        /// Method to render component in server.
        /// </summary>
        /// <returns>Render component.</returns>
        internal async Task StaticComponentRender()
        {
            // A new renderer is created on every call. Static rendering has no client to measure,
            // so ElementInfo is fixed at 650 by 450.
            this.Renderer = new TreeMapRenderer(this);
            this.Renderer.ThemeStyle = TreeMapHelper.GetThemeStyle(this.Theme);
            this.ElementInfo = new BrowserType()
            {
                Height = 450,
                Width = 650
            };
            // Leaf colour mappings register after the first static pass as level ones do, so
            // they count alike.
            bool isLevelColorMapping = this.LeafItemSettings?.ColorMapping?.Count > 0;
            // With levels, the first call sets isStaticLevel, clears isStaticComponent and
            // renders. A later call that finds mappings, borders or header styles resets
            // isStaticLevel once and renders again, and further calls render nothing. With neither
            // levels nor leaf mappings, only the first call renders.
            if (this.Renderer.AvailableSize == null)
            {
                if (this.Levels != null && this.Levels.Count > 0)
                {
                    for (int l = 0; l < this.Levels.Count; l++)
                    {
                        // A level counts when it has colour mappings, a border or a header style.
                        if ((this.Levels[l].ColorMapping != null && this.Levels[l].ColorMapping.Count > 0) || (this.Levels[l].Border != null || this.Levels[l].HeaderStyle != null))
                        {
                            isLevelColorMapping = true;
                        }
                    }
                }

                // When level or leaf colour mappings turn up after levels were seen, the level
                // flag is reset once so the render below runs again with the mappings.
                if (isLevelColorMapping && this.isStaticLevel && !this.isStaticLevelColorMapping)
                {
                    if (!this.isStaticLevelColorMapping)
                    {
                        this.isStaticLevelColorMapping = true;
                    }

                    this.isStaticLevel = false;
                }

                if ((this.Levels != null && this.Levels.Count > 0) || (this.LeafItemSettings?.ColorMapping != null && this.LeafItemSettings.ColorMapping.Count > 0))
                {
                    if (!this.isStaticLevel)
                    {
                        this.isStaticComponent = false;
                        this.isStaticLevel = true;
                    }
                }

                if (!this.isStaticComponent)
                {
                    this.isStaticComponent = true;
                    // ComponentRender skips StateHasChanged under static rendering, so it is
                    // called here.
                    await this.ComponentRender();
                    this.StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Update Child property's.
        /// </summary>
        /// <param name="key">Requested key.</param>
        /// <param name="value">Property key value pair.</param>
        /// <returns>Property value changed.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void UpdateChildProperties(string key, object value)
        {
            // Stores the settings object under the property named by key, cast to that property's
            // type. An unknown key is ignored.
            switch (key)
            {
                case "Levels":
                    this.Levels = (List<TreeMapLevel>)value;
                    break;
                case "TitleSettings":
                    this.TitleSettings = (TreeMapTitleSettings)value;
                    break;
                case "HighlightSettings":
                    this.HighlightSettings = (TreeMapHighlightSettings)value;
                    break;
                case "SelectionSettings":
                    this.SelectionSettings = (TreeMapSelectionSettings)value;
                    break;
                case "TooltipSettings":
                    this.TooltipSettings = (TreeMapTooltipSettings)value;
                    break;
                case "InitialDrillDown":
                    this.InitialDrillDown = (TreeMapInitialDrillSettings)value;
                    break;
                case "LegendSettings":
                    this.LegendSettings = (TreeMapLegendSettings)value;
                    break;
                case "LeafItemSettings":
                    this.LeafItemSettings = (TreeMapLeafItemSettings)value;
                    break;
                case "Border":
                    this.Border = (TreeMapBorder)value;
                    break;
                case "Margin":
                    this.Margin = (TreeMapMargin)value;
                    break;
            }
        }

        /// <summary>
        /// Property value changed.
        /// </summary>
        /// <param name="parent">Parent property.</param>
        /// <param name="properties">Set properties.</param>
        /// <returns>Property value changed.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public async Task PropertyChanged(string parent, List<string> properties)
        {
            // Changes are applied only once the script has loaded and a renderer exists. Under
            // static server rendering only a rerender is requested; in any other case the change
            // has no effect.
            if (this.isScriptLoaded && !this.IsStaticServerRendering() && this.Renderer != null)
            {
                // Each check below compares parent with the name of the settings object that
                // changed. Within one parent, the else-if chains run only the first branch that
                // matches, in the order written.
                if (this.Renderer.PanelRender?.RenderItems != null && properties != null && properties.Count > 0 && parent != null)
                {
                    // Label style, header style and border changes regroup the data and lay it out
                    // again at once through PropertyChange.
                    if (parent.Equals("TreeMapLeafLabelStyle", this.comparison) || parent.Equals("TreeMapHeaderStyle", this.comparison) || parent.Equals("TreeMapLevelBorder", this.comparison) || parent.Equals("TreeMapLeafBorder", this.comparison))
                    {
                        await this.PropertyChange();
                    }

                    if (parent.Equals("TreeMapLegendLocation", this.comparison) || parent.Equals("TreeMapLegendSettings", this.comparison) || parent.Equals("TreeMapLegendTitle", this.comparison))
                    {
                        // Legend fill, image, background, alignment and shape are updated in place
                        // by the legend; any other legend property schedules a relayout.
                        if (properties.Contains("Fill") || properties.Contains("ImageUrl") || properties.Contains("Background") || properties.Contains("Alignment") || properties.Contains("Shape"))
                        {
                            await this.TreeMapLegend!.UpdateLegend("TreeMapLegendSettings", properties);
                        }
                        else
                        {
                            this.SetProperty();
                        }
                    }

                    if (parent.Equals("TreeMapLeafColorMapping", this.comparison) || parent.Equals("TreeMapLevelColorMapping", this.comparison))
                    {
                        // Colour mapping changes schedule a relayout when a legend is visible or
                        // its ShowLegend or Label changed. Otherwise they regroup and lay out at
                        // once.
                        if (this.LegendSettings != null && (this.LegendSettings.Visible || properties.Contains("ShowLegend") || properties.Contains("Label")))
                        {
                            this.SetProperty();
                        }
                        else
                        {
                            await this.PropertyChange();
                        }
                    }

                    if (parent.Equals("TreeMapLevel", this.comparison))
                    {
                        // A GroupPath change empties the renderer's data and regroups on the next
                        // render. Colour and header look changes only redraw the items, while
                        // header size, gap or padding changes recompute the layout panel.
                        if (properties.Contains("GroupPath"))
                        {
                            this.isRefreshed = true;
                            this.isPopulateData = true;
                            this.Renderer.DataSourceChanged = true;
                            this.Renderer.Data = new List<DataInfo>();
                        }
                        else if (properties.Contains("Fill") || properties.Contains("Opacity") || properties.Contains("ShowHeader") || properties.Contains("HeaderFormat") || properties.Contains("HeaderAlignment"))
                        {
                            await this.Renderer.PanelRender.RenderLayoutItems();
                        }
                        else if (properties.Contains("HeaderHeight") || properties.Contains("GroupGap") || properties.Contains("GroupPadding"))
                        {
                            await this.Renderer.PanelRender.ProcessLayoutPanel();
                        }
                    }

                    if (parent.Equals("TreeMapLeafItemSettings", this.comparison) || parent.Equals("TreeMapBorderSettings", this.comparison))
                    {
                        // LabelPath regroups like GroupPath, and Gap schedules a relayout. Label,
                        // colour and border look changes redraw the items at once.
                        if (properties.Contains("LabelPath"))
                        {
                            this.isRefreshed = true;
                            this.isPopulateData = true;
                            this.Renderer.DataSourceChanged = true;
                            this.Renderer.Data = new List<DataInfo>();
                        }
                        else if (properties.Contains("Gap"))
                        {
                            this.SetProperty();
                        }
                        else if (properties.Contains("ShowLabels") || properties.Contains("LabelPosition") || properties.Contains("InterSectAction") || properties.Contains("Fill") || properties.Contains("Opacity") || properties.Contains("Width") || properties.Contains("Color") || properties.Contains("LabelFormat"))
                        {
                            await this.Renderer.PanelRender.RenderLayoutItems();
                        }
                        else if (properties.Contains("ShowLabels"))
                        {
                            await this.Renderer.PanelRender.ProcessLayoutPanel();
                        }
                    }

                    // A component border change only recomputes the border rectangle.
                    if (parent.Equals("TreeMapBorder", this.comparison))
                    {
                        this.Renderer.RenderBorder();
                    }

                    // Title, subtitle and margin changes schedule a relayout on the next render.
                    if (parent.Equals("TreeMapTitleTextStyle", this.comparison) || parent.Equals("TreeMapSubtitleTextStyle", this.comparison) || parent.Equals("TreeMapSubtitleSettings", this.comparison) || parent.Equals("TreeMapMargin", this.comparison) || parent.Equals("TreeMapTitleSettings", this.comparison))
                    {
                        this.SetProperty();
                    }

                    if (parent.Equals("SfTreeMap", this.comparison))
                    {
                        // A new DataSource or an observed collection change regroups from scratch
                        // and clears the observable flag. WeightValuePath regroups without marking
                        // the data as changed.
                        if (properties.Contains("DataSource") || this.isObservableCollectionChanged)
                        {
                            this.isPopulateData = true;
                            this.Renderer.DataSourceChanged = true;
                            this.isRefreshed = true;
                            this.Renderer.Data = new List<DataInfo>();
                            this.isObservableCollectionChanged = false;
                        }
                        else if (properties.Contains("WeightValuePath"))
                        {
                            this.isRefreshed = true;
                            this.isPopulateData = true;
                        }
                        else if (properties.Contains("EnableGroupingSeparator") || properties.Contains("EnableRtl") || properties.Contains("Theme") || properties.Contains("Format"))
                        {
                            this.Renderer.ThemeStyle = TreeMapHelper.GetThemeStyle(this.Theme);
                            this.SetProperty();
                        }
                        else if (properties.Contains("Width") || properties.Contains("Height"))
                        {
                            // A Width or Height change reads the client size again before the
                            // relayout runs on the next render.
                            this.SetProperty();
                            await this.GetElementSize();
                        }
                        else if (properties.Contains("BreadcrumbConnector") || properties.Contains("EnableBreadcrumb") || properties.Contains("EnableDrillDown") || properties.Contains("DrillDownView") || properties.Contains("RenderDirection") || properties.Contains("EqualColorValuePath") || properties.Contains("RangeColorValuePath") || properties.Contains("ColorValuePath") || properties.Contains("Palette"))
                        {
                            // Drill down, breadcrumb, render direction and colour path or palette
                            // changes redraw the existing layout items at once.
                            await this.Renderer.PanelRender.RenderLayoutItems();
                        }
                        else if (properties.Contains("LayoutType"))
                        {
                            await this.Renderer.PanelRender.ProcessLayoutPanel();
                        }
                        else if (properties.Contains("Background"))
                        {
                            this.Renderer.RenderBorder();
                        }
                    }

                    // Tooltip border and text style changes only restyle the tooltip renderer, if
                    // one exists.
                    if (parent.Equals("TreeMapTooltipBorder", this.comparison) || parent.Equals("TreeMapTooltipTextStyle", this.comparison))
                    {
                        this.TooltipRenderer?.SetStyle();
                    }

                    if (parent.Equals("TreeMapTooltipSettings", this.comparison))
                    {
                        if (properties.Contains("Fill") || properties.Contains("Opacity"))
                        {
                            this.TooltipRenderer?.SetSvgStyle();
                        }
                    }

                    // One rerender covers every branch above; scheduled relayouts then run in
                    // OnAfterRenderAsync.
                    this.StateHasChanged();
                }
            }
            else if (this.IsStaticServerRendering())
            {
                this.StateHasChanged();
            }
        }

        private async Task PropertyChange()
        {
            // Regroups immediately instead of on the next render. DrilledItem is cleared, and
            // DataSource is used directly without the DataManager query.
            this.isPopulateData = true;
            this.Renderer!.DataSourceChanged = true;
            this.Renderer.DrilledItem = null;
            await this.Renderer.ProcessDataManager(this.DataSource!, this.isPopulateData, this.Renderer.DataSourceChanged);
            await this.Renderer.PanelRender.ProcessLayoutPanel();
        }

        private void RemoveTooltip()
        {
            // Resets the tooltip flags before asking the tooltip renderer, if there is one, to
            // remove it.
            this.IsTooltipRender = false;
            this.TooltipType = string.Empty;
            this.TooltipRenderer?.RemoveTooltip();
        }

        internal void GetContainerSize(double height, double width, bool isCDNScript = false)
        {
            // The Width and Height strings are converted by the helper against the client size. A
            // NaN result falls back to the client value, or to 650 wide when the client width is 0
            // or less and 450 high when the client height is at most 450. So a NaN height with a
            // client height of 300 gives 450, while 600 stays 600.
            double strWidth = this.Renderer!.Helper.StringToNumber(this.Width!, width, isCDNScript);
            double strHeight = this.Renderer!.Helper.StringToNumber(this.Height!, height, isCDNScript);
            double avWidth = strWidth.Equals(double.NaN) ? (width <= 0 ? 650 : width) : strWidth;
            double avHeight = strHeight.Equals(double.NaN) ? (height <= 450 ? 450 : height) : strHeight;
            this.Renderer.AvailableSize = new SizeInfo() { Width = avWidth, Height = avHeight };
        }

        internal void GetSvgStyle()
        {
            if (this.Renderer != null && this.Renderer.AvailableSize != null)
            {
                // Both parameters must contain px for the suffix to be added; Width "500px" with
                // Height "50%" writes bare numbers.
                if (!string.IsNullOrEmpty(this.Height) && !string.IsNullOrEmpty(this.Width) && this.Width.Contains("px", comparison) && this.Height.Contains("px", comparison))
                {
                    this.svgHeight = this.Renderer.AvailableSize.Height.ToString(this.culture) + "px";
                    this.svgWidth = this.Renderer.AvailableSize.Width.ToString(this.culture) + "px";
                    return;
                }

                this.svgHeight = this.Renderer.AvailableSize.Height.ToString(this.culture);
                this.svgWidth = this.Renderer.AvailableSize.Width.ToString(this.culture);
            }
        }

        /// <summary>
        /// Observable change in SfTreeMap
        /// </summary>
        /// <param name="propertyName">Property Name.</param>
        /// <param name="sender">Sender.</param>
        /// <param name="isCollectionChanged">Is Collection Changed.</param>
        /// <param name="e">Event Argument </param>
        protected override void OnObservableChange(string propertyName, object sender, bool isCollectionChanged = false, System.Collections.Specialized.NotifyCollectionChangedEventArgs? e = null)
        {
            // Only a flag is set here; the change is handled the next time OnParametersSetAsync
            // runs.
            this.isObservableCollectionChanged = true;
        }

        /// <summary>
        /// Dispose resource.
        /// </summary>
        /// <param name="disposing">To dispose resources.</param>
        /// <returns>Dispose.</returns>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The base marks the component disposed, so it is disposed last.
                if (!this.IsDisposed)
                {
                    // Client-side handlers are destroyed only while the base has not yet marked
                    // the component disposed.
                    this.DisposeInClient();
                }

                // The DataSource collection tracking set up in OnParametersSetAsync is called
                // again with true, against false there.
                this.UpdateObservableEvents("DataSource", this.DataSource, true);
                this.Renderer?.Dispose();
                this.TreeMapLegend?.Dispose();
                // Settings, data and their cached copies are set to null, so the disposed
                // component keeps no references to them.
                this.Border = null;
                this.DataSource = this.dataSource = null;
                this.HighlightSettings = null;
                this.InitialDrillDown = null;
                this.LeafItemSettings = null;
                this.LegendSettings = null;
                this.Levels = null;
                this.Margin = null;
                this.Query = this.query = null;
                this.SelectionSettings = null;
                this.TitleSettings = null;
                this.TooltipSettings = null;
                this.Events = null;
                this.Palette = this.palette = null;
                this.ElementInfo = null;
            }

            // The base is disposed last because it marks the component disposed, which the
            // IsDisposed check above depends on.
            base.Dispose(disposing);
        }
    }
}
