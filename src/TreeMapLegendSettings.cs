using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the legend options.
    /// </summary>
    public class TreeMapLegendSettings : OwningComponentBase
    {
        /// <summary>
        /// Each private field below holds the value last reported to the chart. The fields start at
        /// their type defaults, so the first parameter pass reports every property whose parameter
        /// default differs, for example ShapeWidth 15 against 0.
        /// </summary>
        private double shapePadding;
        private double shapeWidth;
        private string showLegendPath;
        private string valuePath;
        private bool visible;
        private string width;
        private double shapeHeight;
        private LegendShape shape;
        private Alignment alignment;
        private string background;
        private string fill;
        private string height;
        private string imageUrl;
        private bool invertedPointer;
        private LabelPlacement labelPosition;
        private double opacity;
        private LegendMode mode;
        private LegendOrientation orientation;
        private LegendPosition position;
        private bool removeDuplicateLegend;
        private LabelIntersectAction labelDisplayMode;

        /// <summary>
        /// Defines the child content for the TreeMapLegendSettings.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Specifies the border of the treemap legend.
        /// </summary>
        internal TreeMapLegendBorder Border { get; set; }

        /// <summary>
        /// Specifies the location of the legend.
        /// </summary>
        internal TreeMapLegendLocation Location { get; set; }

        /// <summary>
        /// Specifies the border of the legend shape.
        /// </summary>
        internal TreeMapLegendShapeBorder ShapeBorder { get; set; }

        /// <summary>
        /// Specifies the text style of the legend labels.
        /// </summary>
        internal TreeMapLegendTextStyle TextStyle { get; set; }

        /// <summary>
        /// Configures the legend title of the TreeMap.
        /// </summary>
        internal TreeMapLegendTitle Title { get; set; }

        /// <summary>
        /// Specifies the text style of the legend title.
        /// </summary>
        internal TreeMapLegendTitleStyle TitleStyle { get; set; }

        /// <summary>
        /// Represents the parent component of the current child component.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Specifies the alignment of the legend.
        /// </summary>
        [Parameter]
        public Alignment Alignment { get; set; } = Alignment.Center;

        /// <summary>
        /// Specifies the background of the legend.
        /// </summary>
        [Parameter]
        public string Background { get; set; } = "transparent";

        /// <summary>
        /// Specifies the fill color for the Shape.
        /// </summary>
        [Parameter]
        public string Fill { get; set; }

        /// <summary>
        /// Specifies the height of the legend.
        /// </summary>
        [Parameter]
        public string Height { get; set; } = string.Empty;

        /// <summary>
        /// Specifies the image URL for the image shape.
        /// </summary>
        [Parameter]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Specifies the pointer to render inverted.
        /// </summary>
        [Parameter]
        public bool InvertedPointer { get; set; }

        /// <summary>
        /// Determines the display mode of the legend labels when they intersect.
        /// </summary>
        [Parameter]
        public LabelIntersectAction LabelDisplayMode { get; set; }

        /// <summary>
        /// Defines the position of the legend label relative to the legend shape.
        /// </summary>
        [Parameter]
        public LabelPlacement LabelPosition { get; set; }

        /// <summary>
        /// Determines how the color is applied to the corresponding shape and text.
        /// </summary>
        [Parameter]
        public LegendMode Mode { get; set; }

        /// <summary>
        /// Determines how the legend items are positioned in the legend element.
        /// </summary>
        [Parameter]
        public LegendOrientation Orientation { get; set; }

        /// <summary>
        /// Specifies the position of the legend.
        /// </summary>
        [Parameter]
        public LegendPosition Position { get; set; }

        /// <summary>
        /// Determines whether duplicate legend items are removed.
        /// </summary>
        [Parameter]
        public bool RemoveDuplicateLegend { get; set; }

        /// <summary>
        /// Specifies the shape of the legend.
        /// </summary>
        [Parameter]
        public LegendShape Shape { get; set; }

        /// <summary>
        /// Represents the path of the show legend.
        /// </summary>
        [Parameter]
        public string ShowLegendPath { get; set; }

        /// <summary>
        /// Represents the path of the value.
        /// </summary>
        [Parameter]
        public string ValuePath { get; set; }

        /// <summary>
        /// Specifies the opacity of the legend.
        /// </summary>
        [Parameter]
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// Specifies the height of the shape.
        /// </summary>
        [Parameter]
        public double ShapeHeight { get; set; } = 15;

        /// <summary>
        /// Specifies the padding between the legend shape and the legend text.
        /// </summary>
        [Parameter]
        public double ShapePadding { get; set; } = 10;

        /// <summary>
        /// Specifies the width of the shape.
        /// </summary>
        [Parameter]
        public double ShapeWidth { get; set; } = 15;

        /// <summary>
        /// Determines whether the legend element is visible or not.
        /// </summary>
        [Parameter]
        public bool Visible { get; set; }

        /// <summary>
        /// Specifies the width of the legend.
        /// </summary>
        [Parameter]
        public string Width { get; set; } = string.Empty;

        /// <summary>
        /// Updates the child properties when a component has one or more properties and uses the same properties as parameter internally.
        /// </summary>
        /// <param name="key">It contains the key name of the property</param>
        /// <param name="keyValue">It contains the value to update for the corresponding key</param>
        internal void UpdateChildProperties(string key, object keyValue)
        {
            // Keys that match no case are ignored. A value of the wrong type for its key throws
            // InvalidCastException.
            switch (key)
            {
                // The nested setting components call this from their own initialization, so these
                // references are only set once those children have initialized.
                case "TextStyle":
                    TextStyle = (TreeMapLegendTextStyle)keyValue;
                    break;

                case "Border":
                    Border = (TreeMapLegendBorder)keyValue;
                    break;

                case "ShapeBorder":
                    ShapeBorder = (TreeMapLegendShapeBorder)keyValue;
                    break;

                case "Title":
                    Title = (TreeMapLegendTitle)keyValue;
                    break;

                case "TitleStyle":
                    TitleStyle = (TreeMapLegendTitleStyle)keyValue;
                    break;

                case "Location":
                    Location = (TreeMapLegendLocation)keyValue;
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
            // Parent is cascaded from the chart. Outside a chart it is null, and this registration
            // throws.
            await base.OnInitializedAsync().ConfigureAwait(true);
            // This registers the component itself, not a copy, so the chart reads later property
            // values straight from this instance.
            Parent.UpdateChildProperties("LegendSettings", this);
        }

        /// <summary>
        /// Method invoked when the component has received parameters from its parent in the render tree,and the incoming values have been assigned to properties.
        /// </summary>
        /// <returns>Returns the async task of update properties.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync().ConfigureAwait(true);

            // This guard must name every property that is checked below. A property left out here
            // is never reported on a pass where it alone changed.
            if (Width != width
                || Visible != visible
                || ValuePath != valuePath
                || ShapeWidth != shapeWidth
                || ShowLegendPath != showLegendPath
                || Shape != shape
                || ShapeHeight != shapeHeight
                || ShapePadding != shapePadding
                || Position != position
                || RemoveDuplicateLegend != removeDuplicateLegend
                || LabelDisplayMode != labelDisplayMode
                || Mode != mode
                || Opacity != opacity
                || Orientation != orientation
                || Alignment != alignment
                || Background != background
                || Fill != fill
                || Height != height
                || ImageUrl != imageUrl
                || InvertedPointer != invertedPointer
                || LabelPosition != labelPosition)
            {
                // This holds the names of the changed properties, added in the order of the checks
                // below.
                List<string> changedPropertyCollection = new List<string>();
                // Each check records the name and then updates the stored copy, so the next pass
                // reports only new changes.
                if (Alignment != alignment)
                {
                    changedPropertyCollection.Add("Alignment");
                    alignment = Alignment;
                }

                if (Background != background)
                {
                    changedPropertyCollection.Add("Background");
                    background = Background;
                }

                if (Fill != fill)
                {
                    changedPropertyCollection.Add("Fill");
                    fill = Fill;
                }

                if (Height != height)
                {
                    changedPropertyCollection.Add("Height");
                    height = Height;
                }

                if (ImageUrl != imageUrl)
                {
                    changedPropertyCollection.Add("ImageUrl");
                    imageUrl = ImageUrl;
                }

                if (InvertedPointer != invertedPointer)
                {
                    changedPropertyCollection.Add("InvertedPointer");
                    invertedPointer = InvertedPointer;
                }

                if (LabelDisplayMode != labelDisplayMode)
                {
                    changedPropertyCollection.Add("LabelDisplayMode");
                    labelDisplayMode = LabelDisplayMode;
                }

                if (LabelPosition != labelPosition)
                {
                    changedPropertyCollection.Add("LabelPosition");
                    labelPosition = LabelPosition;
                }

                if (Mode != mode)
                {
                    changedPropertyCollection.Add("Mode");
                    mode = Mode;
                }

                // For doubles, NaN never equals itself, so an Opacity of NaN would be reported as
                // changed on every pass.
                if (Opacity != opacity)
                {
                    changedPropertyCollection.Add("Opacity");
                    opacity = Opacity;
                }

                if (Orientation != orientation)
                {
                    changedPropertyCollection.Add("Orientation");
                    orientation = Orientation;
                }

                if (Position != position)
                {
                    changedPropertyCollection.Add("Position");
                    position = Position;
                }

                if (RemoveDuplicateLegend != removeDuplicateLegend)
                {
                    changedPropertyCollection.Add("RemoveDuplicateLegend");
                    removeDuplicateLegend = RemoveDuplicateLegend;
                }

                if (Shape != shape)
                {
                    changedPropertyCollection.Add("Shape");
                    shape = Shape;
                }

                if (ShapeHeight != shapeHeight)
                {
                    changedPropertyCollection.Add("ShapeHeight");
                    shapeHeight = ShapeHeight;
                }

                if (ShapePadding != shapePadding)
                {
                    changedPropertyCollection.Add("ShapePadding");
                    shapePadding = ShapePadding;
                }

                if (ShapeWidth != shapeWidth)
                {
                    changedPropertyCollection.Add("ShapeWidth");
                    shapeWidth = ShapeWidth;
                }

                if (ShowLegendPath != showLegendPath)
                {
                    changedPropertyCollection.Add("ShowLegendPath");
                    showLegendPath = ShowLegendPath;
                }

                if (ValuePath != valuePath)
                {
                    changedPropertyCollection.Add("ValuePath");
                    valuePath = ValuePath;
                }

                if (Visible != visible)
                {
                    changedPropertyCollection.Add("Visible");
                    visible = Visible;
                }

                if (Width != width)
                {
                    changedPropertyCollection.Add("Width");
                    width = Width;
                }

                // One notification is sent per pass, carrying all the changed names. Nothing is
                // sent when no property changed.
                await Parent.PropertyChanged("TreeMapLegendSettings", changedPropertyCollection).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Dispose the internal resources.
        /// </summary>
        /// <param name="disposing">Indicates whether managed resources are released.</param>
        protected override void Dispose(bool disposing)
        {
            // References are cleared only when disposing is true, after the base class has
            // released its own resources.
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
                ChildContent = null;
                Border = null;
                ShapeBorder = null;
                TextStyle = null;
                Title = null;
                TitleStyle = null;
                Location = null;
            }
        }

        /// <summary>
        /// Returns the legend settings.
        /// </summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // This cascades this instance to the nested content, which is how the border, text and
            // title components receive it as DynamicParent.
            __builder.OpenComponent<CascadingValue<TreeMapLegendSettings>>(0);
            __builder.AddComponentParameter(1, "Value", this);
            __builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(__builder2 => {
                    __builder2.AddContent(3, ChildContent);
                    }
            ));
            __builder.CloseComponent();
        }
    }
}
