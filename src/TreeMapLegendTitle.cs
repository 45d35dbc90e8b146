using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the legend title of the TreeMap.
    /// </summary>
    public class TreeMapLegendTitle : OwningComponentBase
    {
        /// <summary>
        /// Description and Text default to an empty string, while these start as null, so the first
        /// pass always reports both.
        /// </summary>
        private string description;
        private string text;

        /// <summary>
        /// Represents the dynamic parent of the current child component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLegendSettings DynamicParent { get; set; }

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Specifies the description of the legend item for accessibility.
        /// </summary>
        [Parameter]
        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// Specifies the title text for the treemap legend.
        /// </summary>
        [Parameter]
        public string Text { get; set; } = string.Empty;

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This registers the title under the Title key of the enclosing legend settings.
            DynamicParent.UpdateChildProperties("Title", this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            // Strings compare by value here, so reassigning an equal string is not reported.
            if (Description != description || Text != text)
            {
                List<string> changedPropertyCollection = new List<string>();
                if (Description != description)
                {
                    changedPropertyCollection.Add("Description");
                    description = Description;
                }

                if (Text != text)
                {
                    changedPropertyCollection.Add("Text");
                    text = Text;
                }

                // Unlike the style components, the title reports to the chart itself and not to
                // its legend.
                await Parent.PropertyChanged("TreeMapLegendTitle", changedPropertyCollection).ConfigureAwait(true);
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
                // Both cascaded references are cleared, since this component receives two of them.
                DynamicParent = null;
                Parent = null;
            }
        }
    }
}
