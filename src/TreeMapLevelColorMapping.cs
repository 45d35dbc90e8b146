using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary> 
    /// The different colors and ranges corresponding to a data source can be specified using the colormapping such that a color can be applied for proportional values.
    /// </summary>
    public class TreeMapLevelColorMapping : ColorMapping
    {
        /// <summary>
        /// Start and end ranges are nullable, so null and 0 count as different values. A change
        /// from 0 to null is reported.
        /// </summary>
        private string[] color;
        private double? startRange;
        private string label;
        private double maxOpacity;
        private double minOpacity;
        private bool showLegend;
        private double? endRange;
        private string levelValue;

        /// <summary>
        /// Represents the parent component of the current component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLevelColorMappings Parent { get; set; }

        /// <summary>
        /// Specifies the render fragment of the child content.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Specifies the data point value of the treemap level.
        /// </summary>
        [Parameter]
        public string LevelValue { get; set; }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This mapping is added to the list that the enclosing level already holds by
            // reference.
            Parent.UpdateChildProperty(this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            // Color is an array, so it is compared through SfBaseUtils.Equals instead of !=, which
            // would only compare references.
            if (!SfBaseUtils.Equals(Color, color)
                || StartRange != startRange
                || Label != label
                || MaxOpacity != maxOpacity
                || MinOpacity != minOpacity
                || ShowLegend != showLegend
                || EndRange != endRange
                || LevelValue != levelValue)
            {
                List<string> changedPropertyCollection = new List<string>();
                // Only the array reference is stored. Changing its elements in place and passing
                // the same array back goes through the same comparison.
                if (!SfBaseUtils.Equals(Color, color))
                {
                    changedPropertyCollection.Add("Color");
                    color = Color;
                }

                if (StartRange != startRange)
                {
                    changedPropertyCollection.Add("StartRange");
                    startRange = StartRange;
                }

                if (Label != label)
                {
                    changedPropertyCollection.Add("Label");
                    label = Label;
                }

                if (MaxOpacity != maxOpacity)
                {
                    changedPropertyCollection.Add("MaxOpacity");
                    maxOpacity = MaxOpacity;
                }

                if (MinOpacity != minOpacity)
                {
                    changedPropertyCollection.Add("MinOpacity");
                    minOpacity = MinOpacity;
                }

                if (ShowLegend != showLegend)
                {
                    changedPropertyCollection.Add("ShowLegend");
                    showLegend = ShowLegend;
                }

                if (EndRange != endRange)
                {
                    changedPropertyCollection.Add("EndRange");
                    endRange = EndRange;
                }
                if (LevelValue != levelValue)
                {
                    changedPropertyCollection.Add("LevelValue");
                    levelValue = LevelValue;
                }

                // Mapping changes go to the chart through BaseParent, which is declared in the
                // base class.
                await BaseParent.PropertyChanged("TreeMapLevelColorMapping", changedPropertyCollection).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Dispose the internal resources.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // A mapping taken out of the markup leaves the list the TreeMap colours by.
                Parent?.Parent?.ColorMapping?.Remove(this);
                Parent = null;
                BaseParent = null;
                // Both the parameter and the stored copy are cleared together, so they still
                // compare equal afterwards.
                Color = color = null;
                ChildContent = null;
            }
        }
    }
}
