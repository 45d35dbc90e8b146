using System.Collections.Generic;
using System.Threading.Tasks;
using Syncfusion.Blazor.TreeMap.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// The TreeMap as its settings components and renderers see it, whatever its record type.
    /// </summary>
    public interface ITreeMap
    {
        /// <summary>
        /// Gets the connector between the levels of the breadcrumb.
        /// </summary>
        string BreadcrumbConnector { get; }

        /// <summary>
        /// Gets the background of the TreeMap.
        /// </summary>
        string? Background { get; }

        /// <summary>
        /// Gets the field whose value picks a colour mapping.
        /// </summary>
        string? ColorValuePath { get; }

        /// <summary>
        /// Gets the field compared with the colour mappings' ranges.
        /// </summary>
        string? RangeColorValuePath { get; }

        /// <summary>
        /// Gets the field compared with the colour mappings' values.
        /// </summary>
        string? EqualColorValuePath { get; }

        /// <summary>
        /// Gets the field that sizes the items.
        /// </summary>
        string? WeightValuePath { get; }

        /// <summary>
        /// Gets the numeric format of headers and tooltips.
        /// </summary>
        string Format { get; }

        /// <summary>
        /// Gets whether drill-down opens the clicked group alone.
        /// </summary>
        bool DrillDownView { get; }

        /// <summary>
        /// Gets whether the breadcrumb is shown while drilled down.
        /// </summary>
        bool EnableBreadcrumb { get; }

        /// <summary>
        /// Gets whether a click on a group drills into it.
        /// </summary>
        bool EnableDrillDown { get; }

        /// <summary>
        /// Gets whether numbers keep their group separators.
        /// </summary>
        bool EnableGroupingSeparator { get; }

        /// <summary>
        /// Gets the layout of the items.
        /// </summary>
        LayoutMode LayoutType { get; }

        /// <summary>
        /// Gets the corner the items are laid out from.
        /// </summary>
        RenderingMode RenderDirection { get; }

        /// <summary>
        /// Gets the colours of the default colour mapping.
        /// </summary>
        string[]? Palette { get; }

        /// <summary>
        /// Gets the border settings.
        /// </summary>
        TreeMapBorder? Border { get; }

        /// <summary>
        /// Gets the leaf item settings.
        /// </summary>
        TreeMapLeafItemSettings? LeafItemSettings { get; }

        /// <summary>
        /// Gets the legend settings.
        /// </summary>
        TreeMapLegendSettings? LegendSettings { get; }

        /// <summary>
        /// Gets the levels.
        /// </summary>
        List<TreeMapLevel>? Levels { get; }

        /// <summary>
        /// Gets the highlight settings.
        /// </summary>
        TreeMapHighlightSettings? HighlightSettings { get; }

        /// <summary>
        /// Gets the initial drill-down settings.
        /// </summary>
        TreeMapInitialDrillSettings? InitialDrillDown { get; }

        /// <summary>
        /// Gets the title settings.
        /// </summary>
        TreeMapTitleSettings? TitleSettings { get; }

        /// <summary>
        /// Gets the margin.
        /// </summary>
        TreeMapMargin? Margin { get; }

        /// <summary>
        /// Gets the selection settings.
        /// </summary>
        TreeMapSelectionSettings? SelectionSettings { get; }

        /// <summary>
        /// Gets or sets the events.
        /// </summary>
        TreeMapEvents? Events { get; set; }

        /// <summary>
        /// Gets the renderer.
        /// </summary>
        TreeMapRenderer? Renderer { get; }

        /// <summary>
        /// Gets or sets the legend.
        /// </summary>
        TreeMapLegend? TreeMapLegend { get; set; }

        /// <summary>
        /// Tells whether the TreeMap renders right to left.
        /// </summary>
        /// <returns>bool.</returns>
        bool IsRtlEnabled();

        /// <summary>
        /// Registers a settings component.
        /// </summary>
        /// <param name="key">Settings name.</param>
        /// <param name="value">The settings.</param>
        void UpdateChildProperties(string key, object value);

        /// <summary>
        /// Applies changed properties of the TreeMap or one of its settings.
        /// </summary>
        /// <param name="parent">Name of the component whose properties changed.</param>
        /// <param name="properties">Names of the changed properties.</param>
        /// <returns>Task.</returns>
        Task PropertyChanged(string parent, List<string> properties);
    }
}
