using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the level data of the TreeMap.
    /// </summary>
    public class TreeMapLevel : OwningComponentBase
    {
        /// <summary>
        /// These hold the values last reported. ShowHeader, GroupPadding, HeaderHeight and Opacity
        /// have non-default parameter values, so they are always reported on the first pass.
        /// </summary>
        private bool autoFill;
        private string fill;
        private double groupGap;
        private double groupPadding;
        private string groupPath;
        private Alignment headerAlignment;
        private string headerFormat;
        private double headerHeight;
        private double opacity;
        private bool showHeader;
        private LabelPosition templatePosition;

        /// <summary>
        /// Specifies the child content of the TreeMap level.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Specifies the collection of the border of the TreeMap level.
        /// </summary>
        internal TreeMapLevelBorder Border { get; set; }

        /// <summary>
        /// Specifies the collection of the colormapping of the TreeMap level.
        /// </summary>
        internal List<TreeMapLevelColorMapping> ColorMapping { get; set; }

        /// <summary>
        /// Specifies the header style options of the tree map level.
        /// </summary>
        internal TreeMapHeaderStyle HeaderStyle { get; set; }

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal TreeMapLevels Parent { get; set; }

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap BaseParent { get; set; }

        /// <summary>
        /// Specifies whether to auto-fill the remaining space of the group with the last child node.
        /// </summary>
        [Parameter]
        public bool AutoFill { get; set; }

        /// <summary>
        /// Specifies the fill color of the group.
        /// </summary>
        [Parameter]
        public string Fill { get; set; }

        /// <summary>
        /// Specifies the gap level between nodes.
        /// </summary>
        [Parameter]
        public double GroupGap { get; set; }

        /// <summary>
        /// Specifies the group path for the group data.
        /// </summary>
        [Parameter]
        public string GroupPath { get; set; }

        /// <summary>
        /// Specifies the alignment of the group header.
        /// </summary>
        [Parameter]
        public Alignment HeaderAlignment { get; set; }

        /// <summary>
        /// Specifies the format to display the group header.
        /// </summary>
        [Parameter]
        public string HeaderFormat { get; set; }

        /// <summary>
        /// Specifies the header template to be renders in the tree map header.
        /// </summary>
        [Parameter]
        public RenderFragment<object> HeaderTemplate { get; set; }

        /// <summary>
        /// Specifies the position of the template.
        /// </summary>
        [Parameter]
        public LabelPosition TemplatePosition { get; set; }

        /// <summary>
        /// Specifies the padding on each child.
        /// </summary>
        [Parameter]
        public double GroupPadding { get; set; } = 10;

        /// <summary>
        /// Specifies the height of the group header.
        /// </summary>
        [Parameter]
        public double HeaderHeight { get; set; } = 20;

        /// <summary>
        /// Specifies the opacity for the level.
        /// </summary>
        [Parameter]
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// Specifies whether to show the header for each group.
        /// </summary>
        [Parameter]
        public bool ShowHeader { get; set; } = true;

        /// <summary>
        /// Updates the child properties when a component has one or more properties and uses the same properties as parameter internally.
        /// </summary>
        /// <param name="key">It contains the key name of the property</param>
        /// <param name="value">It contains the value to update for the corresponding key</param>
        internal void UpdateChildProperties(string key, object value)
        {
            // Keys that match no case are ignored. A value of the wrong type for its key throws
            // InvalidCastException.
            switch (key)
            {
                case "ColorMapping":
                    // This stores the list instance owned by the color mappings component.
                    // Mappings added to that list later are seen through this reference.
                    ColorMapping = (List<TreeMapLevelColorMapping>)value;
                    break;
                case "Border":
                    Border = (TreeMapLevelBorder)value;
                    break;
                case "HeaderStyle":
                    HeaderStyle = (TreeMapHeaderStyle)value;
                    break;
            }
        }

        /// <summary>
        /// Method invoked when the component is ready to start, having received its initial parameters from its parent in the render tree.
        /// Override this method if you will perform an asynchronous operation and want the component to refresh when that operation is completed.
        /// </summary>
        /// <returns>Returns the async task.</returns>
        protected override async Task OnInitializedAsync()
        {
            // Levels are added in the order they initialize, and that order is the order of the
            // list the chart receives.
            await base.OnInitializedAsync().ConfigureAwait(true);
            // Parent is the enclosing levels component. Outside it this throws.
            Parent.UpdateChildProperty(this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);
            // This guard must name every property checked below. HeaderTemplate is not tracked, so
            // a change to it alone sends no notification.
            if (ShowHeader != showHeader ||
                TemplatePosition != templatePosition ||
                HeaderAlignment != headerAlignment ||
                HeaderFormat != headerFormat ||
                HeaderHeight != headerHeight ||
                Opacity != opacity ||
                AutoFill != autoFill ||
                Fill != fill ||
                GroupGap != groupGap ||
                GroupPadding != groupPadding ||
                GroupPath != groupPath)
            {
                // This holds the changed names. Each stored copy is updated right after its name
                // is added.
                List<string> changedPropertyCollection = new List<string>();
                if (AutoFill != autoFill)
                {
                    changedPropertyCollection.Add("AutoFill");
                    autoFill = AutoFill;
                }

                if (Fill != fill)
                {
                    changedPropertyCollection.Add("Fill");
                    fill = Fill;
                }

                if (GroupPadding != groupPadding)
                {
                    changedPropertyCollection.Add("GroupPadding");
                    groupPadding = GroupPadding;
                }

                if (GroupPath != groupPath)
                {
                    changedPropertyCollection.Add("GroupPath");
                    groupPath = GroupPath;
                }

                if (HeaderAlignment != headerAlignment)
                {
                    changedPropertyCollection.Add("HeaderAlignment");
                    headerAlignment = HeaderAlignment;
                }

                if (HeaderFormat != headerFormat)
                {
                    changedPropertyCollection.Add("HeaderFormat");
                    headerFormat = HeaderFormat;
                }

                if (HeaderHeight != headerHeight)
                {
                    changedPropertyCollection.Add("HeaderHeight");
                    headerHeight = HeaderHeight;
                }

                if (Opacity != opacity)
                {
                    changedPropertyCollection.Add("Opacity");
                    opacity = Opacity;
                }

                if (ShowHeader != showHeader)
                {
                    changedPropertyCollection.Add("ShowHeader");
                    showHeader = ShowHeader;
                }

                if (TemplatePosition != templatePosition)
                {
                    changedPropertyCollection.Add("TemplatePosition");
                    templatePosition = TemplatePosition;
                }

                if (GroupGap != groupGap)
                {
                    changedPropertyCollection.Add("GroupGap");
                    groupGap = GroupGap;
                }

                // Level changes are reported to the chart through BaseParent, not through the
                // levels component.
                await BaseParent.PropertyChanged("TreeMapLevel", changedPropertyCollection).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Dispose the internal resources.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // This level is removed from the shared list before Parent is cleared, because removal
            // needs that reference.
            if (disposing)
            {
                Parent.RemoveChildProperty(this);
                Parent = null;
                BaseParent = null;
                Border = null;
                ColorMapping = null;
                HeaderStyle = null;
                HeaderTemplate = null;
            }
        }

        /// <summary>
        /// Returns the TreeMap level component.
        /// </summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This cascades this level so that its border, header style and color mappings find it
            // as their parent.
            __builder.OpenComponent<CascadingValue<TreeMapLevel>>(0);
            __builder.AddComponentParameter(1, "Value", this);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
                    __builder2.AddContent(3, ChildContent);
                    }
            ));
            __builder.CloseComponent();
        }
    }
}
