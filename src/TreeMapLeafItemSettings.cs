using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using Syncfusion.Blazor;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.Internal.Enum;
using Syncfusion.Blazor.TreeMap;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Configures the leaf items of the TreeMap(Onwards hierarchical level of TreeMap is considered as a leaf item)
    /// </summary>
    public class TreeMapLeafItemSettings : OwningComponentBase
    {
        /// <summary>
        /// Last reported values. Bools and enums start at false or 0, so a true ShowLabels or a
        /// Center TemplatePosition counts as changed on the first pass unless it equals the type
        /// default.
        /// </summary>
        private bool autoFill;
        private string fill;
        private double gap;
        private LabelAlignment interSectAction;
        private string labelFormat;
        private string labelPath;
        private LabelPosition labelPosition;
        private double opacity;
        private double padding;
        private bool showLabels;
        private LabelPosition templatePosition;

        /// <summary>
        /// Gets or sets the internal reference to the parent.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        /// Gets or sets the template for configuring the leaf items of Treemap.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the color is automatically filled for leaf items in TreeMap.
        /// </summary>
        /// <remarks>
        /// Default value of the AutoFill property is false.
        /// </remarks>
        [Parameter]
        public bool AutoFill { get; set; }

        /// <summary>
        /// Gets or set the background color of the leaf item in TreeMap.
        /// </summary>
        /// <remarks>
        /// Default value of the fill property is "null".
        /// </remarks>
        [Parameter]
        public string Fill { get; set; }

        /// <summary>
        /// Gets or sets the space between intermediate level children in TreeMap. This is applicable only when the visible level is greater than one.
        /// </summary>
        /// <remarks>
        /// Default value of the Gap property is 0.
        /// </remarks>
        [Parameter]
        public double Gap { get; set; }

        /// <summary>
        /// Gets or sets a value that specifies whether to trim, hide or show the label, when the leaf item's label was intersected.
        /// </summary>
        [Parameter]
        public LabelAlignment InterSectAction { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to format or not the labels for leaf items of the treemap.
        /// </summary>
        /// <remarks>
        /// Default value of the LabelFormat property is <c>null</c>.
        /// </remarks>
        [Parameter]
        public string LabelFormat { get; set; }

        /// <summary>
        ///  Gets or sets the path of the leaf item's label.
        /// </summary>
        [Parameter]
        public string LabelPath { get; set; }

        /// <summary>
        /// Gets or sets the position of leaf item's label.
        /// </summary>
        [Parameter]
        public LabelPosition LabelPosition { get; set; }

        /// <summary>
        /// Gets or sets the template for the leaf item.
        /// </summary>
        [Parameter]
        public RenderFragment<object> LabelTemplate { get; set; }

        /// <summary>
        /// Gets or sets the opacity for the leaf item in TreeMap.
        /// </summary>
        /// <remarks>
        /// Default value of the Opacity property is 1.
        /// </remarks>
        [Parameter]
        public double Opacity { get; set; } = 1;

        /// <summary>
        /// Gets or sets the space between the leaf item border and label, in pixels.
        /// </summary>
        /// <remarks>
        /// Default value of the Padding property is 10.
        /// </remarks>
        [Parameter]
        public double Padding { get; set; } = 10;

        /// <summary>
        /// Gets or sets a value indicating whether to display the label text for the
        /// leaf items in TreeMap.
        /// </summary>
        /// <remarks>
        /// Default value of the ShowLabels property is true.
        /// </remarks>
        [Parameter]
        public bool ShowLabels { get; set; } = true;

        /// <summary>
        /// Gets or sets the template position of the label for the leaf item in TreeMap.
        /// </summary>
        /// <remarks>
        /// Default value of the TemplatePosition property is LabelPosition.Center.
        /// </remarks>
        [Parameter]
        public LabelPosition TemplatePosition { get; set; } = Blazor.TreeMap.LabelPosition.Center;

        internal TreeMapLeafBorder Border { get; set; }

        internal List<TreeMapLeafColorMapping> ColorMapping { get; set; }

        internal TreeMapLeafLabelStyle LabelStyle { get; set; }

        /// <summary>
        /// Dispatch for nested child components. Unknown keys are ignored. A repeated key replaces
        /// the earlier child.
        /// </summary>
        internal void UpdateChildProperties(string key, object keyValue)
        {
            switch (key)
            {
                case "Border":
                    this.Border = (TreeMapLeafBorder)keyValue;
                    break;
                case "ColorMapping":
                    // Stores the container's live list by reference, not as a copy.
                    this.ColorMapping = (List<TreeMapLeafColorMapping>)keyValue;
                    break;
                case "LabelStyle":
                    this.LabelStyle = (TreeMapLeafLabelStyle)keyValue;
                    break;
            }
        }

        /// <summary>
        /// Initialize the properties and trigger the initialize action for the TreeMapLeafItemSettings component
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers with the chart before this component renders, so its own child components
            // register afterwards.
            Parent.UpdateChildProperties("LeafItemSettings", this);
        }

        /// <summary>
        /// Updates the TreeMap properties at run-time changes on TreeMapLeafItemSettings.
        /// </summary>
        /// <returns>A <see cref="Task" /> representing the asynchronous operation.</returns>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // LabelTemplate and ChildContent are left out of the comparison, so changes to them
            // are not reported from here.
            if ((this.TemplatePosition != templatePosition) || (this.ShowLabels != showLabels) || (this.LabelPath != labelPath)
                || (this.LabelPosition != labelPosition) || (this.Opacity != opacity) || (this.Padding != padding)
                || (this.AutoFill != autoFill) || (this.Fill != fill) || (this.Gap != gap)
                || (this.InterSectAction != interSectAction) || (this.LabelFormat != labelFormat))
            {
                List<string> properties = new List<string>();

                if (this.AutoFill != autoFill)
                {
                    properties.Add("AutoFill");
                    autoFill = this.AutoFill;
                }

                if (this.Fill != fill)
                {
                    properties.Add("Fill");
                    fill = this.Fill;
                }

                if (this.Gap != gap)
                {
                    properties.Add("Gap");
                    gap = this.Gap;
                }

                if (this.InterSectAction != interSectAction)
                {
                    properties.Add("InterSectAction");
                    interSectAction = this.InterSectAction;
                }

                if (this.LabelFormat != labelFormat)
                {
                    properties.Add("LabelFormat");
                    labelFormat = this.LabelFormat;
                }

                if (this.LabelPath != labelPath)
                {
                    properties.Add("LabelPath");
                    labelPath = this.LabelPath;
                }

                if (this.LabelPosition != labelPosition)
                {
                    properties.Add("LabelPosition");
                    labelPosition = this.LabelPosition;
                }

                if (this.Opacity != opacity)
                {
                    properties.Add("Opacity");
                    opacity = this.Opacity;
                }

                if (this.Padding != padding)
                {
                    properties.Add("Padding");
                    padding = this.Padding;
                }

                if (this.ShowLabels != showLabels)
                {
                    properties.Add("ShowLabels");
                    showLabels = this.ShowLabels;
                }

                if (this.TemplatePosition != templatePosition)
                {
                    properties.Add("TemplatePosition");
                    templatePosition = this.TemplatePosition;
                }

                // Sent unconditionally, including on the first pass, whether or not the chart has
                // rendered yet.
                await this.Parent.PropertyChanged("TreeMapLeafItemSettings", properties);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Parent = null;
                ChildContent = null;
                Border = null;
                ColorMapping = null;
                LabelStyle = null;
                LabelTemplate = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance so the border, label style and color mappings can register
            // with it.
            builder.OpenComponent<CascadingValue<TreeMapLeafItemSettings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, this.ChildContent)));
            builder.CloseComponent();
        }
    }
}
