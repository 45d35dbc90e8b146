using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Represents the TreeMap Levels Component
    /// </summary>
    public class TreeMapLevels : OwningComponentBase
    {
        /// <summary>
        /// This list instance is handed to the chart once, at initialization. Levels are added and
        /// removed in place so the chart keeps seeing the current set.
        /// </summary>
        private List<TreeMapLevel> levels = new List<TreeMapLevel>();

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Represents the child component.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Updates the child properties when a component has one or more properties and uses the same properties as parameter internally.
        /// </summary>
        /// <param name="value">It contains the level to add.</param>
        internal void UpdateChildProperty(TreeMapLevel value)
        {
            // Nothing prevents the same level from being added twice.
            levels.Add(value);
        }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This passes the list by reference. Levels that initialize after this call still
            // appear in it.
            Parent.UpdateChildProperties("Levels", levels);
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
                ChildContent = null;
                // After this the list is null. Removal then becomes a no-op through the
                // null-conditional below.
                levels = null;
            }
        }

        /// <summary>
        /// Remove the child element during un-render.
        /// </summary>
        /// <param name="levelValue">Represents the level value to be removed.</param>
        internal void RemoveChildProperty(TreeMapLevel levelValue)
        {
            // Removing a level that is not in the list has no effect. List.Remove only takes out
            // the first match.
            levels?.Remove(levelValue);
        }

        /// <summary>
        /// Returns the TreeMap Levels component
        /// </summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This cascades this instance so that each nested level registers with it.
            __builder.OpenComponent<CascadingValue<TreeMapLevels>>(0);
            __builder.AddComponentParameter(1, "Value", this);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
                __builder2.AddContent(3, ChildContent);
            }
            ));
            __builder.CloseComponent();
        }
    }
}
