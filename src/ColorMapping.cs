using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Base of the leaf and level colour mappings: the colours and the range or opacity they apply to.
    /// </summary>
    public class ColorMapping : OwningComponentBase
    {
        /// <summary>
        /// Gets or sets the TreeMap the mapping belongs to.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap BaseParent { get; set; } = default!;

        /// <summary>
        /// Gets or sets the colours of the mapping; more than one gives a gradient over the range.
        /// </summary>
        [Parameter]
        public string[]? Color { get; set; }

        /// <summary>
        /// Gets or sets the start of the range of values the mapping applies to.
        /// </summary>
        [Parameter]
        public double? StartRange { get; set; }

        /// <summary>
        /// Gets or sets the end of the range of values the mapping applies to.
        /// </summary>
        [Parameter]
        public double? EndRange { get; set; }

        /// <summary>
        /// Gets or sets the legend text of the mapping.
        /// </summary>
        [Parameter]
        public string? Label { get; set; }

        /// <summary>
        /// Gets or sets the opacity at the start of the range; -1 leaves the opacity unchanged.
        /// </summary>
        [Parameter]
        public double MinOpacity { get; set; } = -1;

        /// <summary>
        /// Gets or sets the opacity at the end of the range; -1 leaves the opacity unchanged.
        /// </summary>
        [Parameter]
        public double MaxOpacity { get; set; } = -1;

        /// <summary>
        /// Gets or sets whether the mapping has a legend item.
        /// </summary>
        [Parameter]
        public bool ShowLegend { get; set; } = true;
    }
}
