using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the text style of the treemap legend title.
    /// </summary>
    public class TreeMapLegendTitleStyle : TreeMapFontSettings
    {
        /// <summary>
        /// These hold the last reported values and start at type defaults.
        /// </summary>
        private string color;
        private string fontFamily;
        private string fontStyle;
        private string fontWeight;
        private double opacity;
        private string size;

        /// <summary>
        /// Defines the child content for the TreeMapLegendTitleStyle.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLegendSettings DynamicParent { get; set; }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This registers under the TitleStyle key of the enclosing legend settings.
            DynamicParent.UpdateChildProperties("TitleStyle", this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            // The guard must list the same properties as the checks below.
            if (Color != color || FontFamily != fontFamily
                || FontStyle != fontStyle
                || FontWeight != fontWeight
                || Opacity != opacity
                || Size != size)
            {
                List<string> changedPropertyCollection = new List<string>();
                if (Color != color)
                {
                    changedPropertyCollection.Add("Color");
                    color = Color;
                }

                if (FontFamily != fontFamily)
                {
                    changedPropertyCollection.Add("FontFamily");
                    fontFamily = FontFamily;
                }

                if (FontStyle != fontStyle)
                {
                    changedPropertyCollection.Add("FontStyle");
                    fontStyle = FontStyle;
                }

                if (FontWeight != fontWeight)
                {
                    changedPropertyCollection.Add("FontWeight");
                    fontWeight = FontWeight;
                }

                if (Opacity != opacity)
                {
                    changedPropertyCollection.Add("Opacity");
                    opacity = Opacity;
                }

                if (Size != size)
                {
                    changedPropertyCollection.Add("Size");
                    size = Size;
                }

                // Stored values are updated even when no renderer exists yet. A change made before
                // that point is therefore absorbed and never sent to the legend later.
                if (Parent.Renderer != null)
                {
                    await Parent.TreeMapLegend.UpdateLegend("TreeMapLegendTitleStyle", changedPropertyCollection).ConfigureAwait(true);
                }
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
                DynamicParent = null;
                ChildContent = null;
            }
        }
    }
}
