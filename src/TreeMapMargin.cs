using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Represents the margin of the TreeMap
    /// </summary>
    public class TreeMapMargin : OwningComponentBase
    {
        /// <summary>
        /// Every parameter defaults to 10 while these start at 0, so the first pass reports all
        /// four sides.
        /// </summary>
        private double bottom;
        private double left;
        private double right;
        private double top;

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Specifies the bottom margin in pixels.
        /// </summary>
        [Parameter]
        public double Bottom { get; set; } = 10;

        /// <summary>
        /// Specifies the left margin in pixels.
        /// </summary>
        [Parameter]
        public double Left { get; set; } = 10;

        /// <summary>
        /// Specifies the right margin in pixels.
        /// </summary>
        [Parameter]
        public double Right { get; set; } = 10;

        /// <summary>
        /// Specifies the top margin in pixels.
        /// </summary>
        [Parameter]
        public double Top { get; set; } = 10;

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task of set properties in static parent</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This registers the margin instance under the Margin key of the chart. Outside a
            // chart, Parent is null and this throws.
            Parent.UpdateChildProperties("Margin", this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            // The guard must name the same four sides as the checks below.
            if (Top != top
                || Bottom != bottom
                || Left != left
                || Right != right)
            {
                List<string> changedPropertyCollection = new List<string>();
                if (Bottom != bottom)
                {
                    changedPropertyCollection.Add("Bottom");
                    bottom = Bottom;
                }

                if (Left != left)
                {
                    changedPropertyCollection.Add("Left");
                    left = Left;
                }

                if (Right != right)
                {
                    changedPropertyCollection.Add("Right");
                    right = Right;
                }

                if (Top != top)
                {
                    changedPropertyCollection.Add("Top");
                    top = Top;
                }

                // All changed sides are sent in a single notification.
                await Parent.PropertyChanged("TreeMapMargin", changedPropertyCollection);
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
                Parent = null;
            }
        }
    }
}
