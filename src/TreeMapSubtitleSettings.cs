using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

#nullable disable

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Provides options to customize the subtitle in the TreeMap control.
    /// </summary>
    public class TreeMapSubtitleSettings : OwningComponentBase
    {
        /// <summary>
        /// Defines the description for the child element.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets the alignment of subtitle in TreeMap.
        /// </summary>
        [Parameter]
        public Alignment Alignment { get; set; } = Alignment.Center;

        /// <summary>
        /// Gets the description of subtitle in TreeMap.
        /// </summary>
        [Parameter]
        public string Description { get; set; }

        /// <summary>
        /// Gets the text of subtitle in TreeMap.
        /// </summary>
        [Parameter]
        public string Text { get; set; }

        /// <summary>
        /// Gets the Text Style of subtitle in TreeMap.
        /// </summary>
        internal TreeMapSubtitleTextStyle TextStyle { get; set; }

        /// <summary>
        /// Gets the parent object from TreeMapTitleSettings.
        /// </summary>
        [CascadingParameter]
        internal TreeMapTitleSettings Parent { get; set; }

        /// <summary>
        /// Get the SfTreeMap from parent object.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap BaseParent { get; set; }

        /// <summary>
        ///  Method used to update the properties from parent component.
        /// </summary>
        internal void UpdateChildProperties(TreeMapSubtitleTextStyle textStyle)
        {
            // Each call replaces the stored text style.
            this.TextStyle = textStyle;
        }

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers with the enclosing TreeMapTitleSettings, not with the TreeMap, so this
            // component must be nested inside title settings. Otherwise Parent is null and this
            // throws.
            this.Parent.UpdateChildProperties("SubtitleSettings", this);
        }
        /// <summary>
        /// Last values reported to the TreeMap. They start as null and the enum default, so the
        /// first parameter pass reports any non-null Text or Description.
        /// </summary>
        string description;
        string text;
        Alignment alignment;

        /// <inheritdoc/>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // Notifies only when something changed. String inequality compares values, so a new
            // but equal string is not reported.
            if (this.Alignment != alignment || this.Description != description || this.Text != text)
            {
                // Names are added in a fixed order: Description, Text, Alignment. Each cache is
                // updated as its change is found, so the next pass compares against the new value.
                List<string> value = new List<string>();
                if (this.Description != description)
                {
                    value.Add("Description");
                    description = this.Description;
                }

                if (this.Text != text)
                {
                    value.Add("Text");
                    text = this.Text;
                }

                if (this.Alignment != alignment)
                {
                    value.Add("Alignment");
                    alignment = Alignment;
                }
                // Changes go to the TreeMap itself, through the cascading BaseParent, under the
                // key "TreeMapSubtitleSettings".
                await this.BaseParent.PropertyChanged("TreeMapSubtitleSettings", value);
            }
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                this.Parent = null;
                this.BaseParent = null;
                this.ChildContent = null;
                this.TextStyle = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<TreeMapSubtitleSettings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, ChildContent)));
            builder.CloseComponent();
        }
    }
}
