using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.Internal.Enum;
using Syncfusion.Blazor.TreeMap;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures events to the control
    /// </summary>
    public class TreeMapEvents : ComponentBase
    {
        /// <summary>
        /// Gets or sets the internal reference to the parent.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Gets or sets the event, which move the treemap item.
        /// </summary>
        /// <remarks>
        /// This event will be triggered when the item is moved.
        /// Use "OnItemMove" event to get the details.
        /// Event type <see cref="ItemMoveEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<ItemMoveEventArgs> OnItemMove { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when a group item is selected.
        /// </summary>
        /// <remarks>
        /// This event will be triggered only when the DrillDown is enabled and LeafItemSelection is false.
        /// </remarks>
        [Parameter]
        public EventCallback<ItemSelectedEventArgs> ItemSelected { get; set; }

        /// <summary>
        /// Gets or sets the event, which will trigger before printing of the treemap.
        /// </summary>
        [Parameter]
        public EventCallback<PrintEventArgs> OnPrint { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when the treemap is clicked.
        /// </summary>
        [Parameter]
        public EventCallback<ClickEventArgs> OnClick { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when the treemap is double clicked.
        /// </summary>
        [Parameter]
        public EventCallback<DoubleClickEventArgs> OnDoubleClick { get; set; }

        /// <summary>
        /// Gets or sets the event triggered when drilling ends.
        /// </summary>
        /// <remarks>
        /// Use this to get the previous and current nodes while drilling action.
        /// Event type <see cref="DrillEndEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<DrillEndEventArgs> DrillCompleted { get; set; }

        /// <summary>
        /// Gets or sets the event trigger when drilling is started.
        /// </summary>
        /// <remarks>
        /// Use this to find whether the custom drill event has to be customized or not.
        /// Using this event, you can restrict the default zooming while drilling action.
        /// Event type <see cref="DrillStartEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<DrillStartEventArgs> OnDrillStart { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when tree map item is clicked.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="ItemClickEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<ItemClickEventArgs> OnItemClick { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when the item is highlighted, using this event.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="ItemHighlightEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<ItemHighlightEventArgs> ItemHighlighted { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when the item is rendered, using this event,
        /// for each leaf item in treemap.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="ItemRenderingEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<ItemRenderingEventArgs> ItemRendering { get; set; }

        /// <summary>
        /// Gets or sets the event to handle legend rendering
        /// </summary>
        /// <remarks>
        /// Event type <see cref="LegendRenderingEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<LegendRenderingEventArgs> LegendRendering { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered when the legend item is rendered, using this event,
        /// for each legend item in legend.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="LegendItemRenderingEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<LegendItemRenderingEventArgs> LegendItemRendering { get; set; }

        /// <summary>
        /// Gets or sets the event, which is triggered before rendering the TreeMap.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="LoadEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<LoadEventArgs> Load { get; set; }

        /// <summary>
        /// Gets or sets the event which is triggered when the TreeMap is gets rendered.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="LoadedEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<LoadedEventArgs> Loaded { get; set; }
        
        /// <summary>
        /// Gets or sets the event to handle treemap resizing.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="ResizeEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<ResizeEventArgs> Resizing { get; set; }

        /// <summary>
        /// Gets or sets the event, which handles item right click.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="RightClickEventArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<RightClickEventArgs> OnRightClick { get; set; }

        /// <summary>
        /// Gets or sets the event to handle tooltip rendering.
        /// </summary>
        /// <remarks>
        /// Event type <see cref="TreeMapTooltipArgs"/>.
        /// </remarks>
        [Parameter]
        public EventCallback<TreeMapTooltipArgs> TooltipRendering { get; set; }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapEvents component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            // This assigns rather than registers, so the parent holds one events component. A
            // second one declared later replaces the first.
            await base.OnInitializedAsync();
            Parent.Events = this;
        }
    }
}
