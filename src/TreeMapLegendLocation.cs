using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Sets the location of the legend when its position is Float.
    /// </summary>
    public class TreeMapLegendLocation : OwningComponentBase
    {
        private double x;
        private double y;

        /// <summary>
        /// Represents the legend settings the location belongs to.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLegendSettings DynamicParent { get; set; } = default!;

        /// <summary>
        /// Represents the TreeMap the location belongs to.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; } = default!;

        /// <summary>
        /// Specifies the x of the legend.
        /// </summary>
        [Parameter]
        public double X { get; set; }

        /// <summary>
        /// Specifies the y of the legend.
        /// </summary>
        [Parameter]
        public double Y { get; set; }

        /// <summary>
        /// Registers the location with the legend settings.
        /// </summary>
        /// <returns>Returns the async task.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            this.DynamicParent.UpdateChildProperties("Location", this);
        }

        /// <summary>
        /// Reports changed parameters to the TreeMap.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            List<string> changedPropertyCollection = new List<string>();
            if (this.X != this.x)
            {
                changedPropertyCollection.Add("X");
                this.x = this.X;
            }

            if (this.Y != this.y)
            {
                changedPropertyCollection.Add("Y");
                this.y = this.Y;
            }

            if (changedPropertyCollection.Count > 0)
            {
                await this.Parent.PropertyChanged("TreeMapLegendLocation", changedPropertyCollection).ConfigureAwait(true);
            }
        }
    }
}
