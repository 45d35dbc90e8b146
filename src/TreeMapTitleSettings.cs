using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Syncfusion.Blazor.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.TreeMap.Internal;

#nullable disable

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Provides options to customize the title and subtitle in the TreeMap control.
    /// </summary>
    public class TreeMapTitleSettings : OwningComponentBase
    {
        /// <summary>
        /// Gets the child element.
        /// </summary>
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        /// <summary>
        /// Gets the alignment of title in TreeMap.
        /// </summary>
        [Parameter]
        public Alignment Alignment { get; set; } = Alignment.Center;

        /// <summary>
        /// Gets the description of title in TreeMap.
        /// </summary>
        [Parameter]
        public string Description { get; set; }

        /// <summary>
        /// Gets the Subtitle of title in TreeMap.
        /// </summary>
        internal TreeMapSubtitleSettings SubtitleSettings { get; set; }

        /// <summary>
        /// Gets the Text of title in TreeMap.
        /// </summary>
        [Parameter]
        public string Text { get; set; }

        /// <summary>
        /// Gets the text style of title in TreeMap.
        /// </summary>
        internal TreeMapTitleTextStyle TextStyle { get; set; }

        /// <summary>
        /// Gets the parent object from TreeMap.
        /// </summary>
        [CascadingParameter]
        internal ITreeMap Parent { get; set; }

        /// <summary>
        ///  Method used to update the properties from parent component.
        /// </summary>
        internal void UpdateChildProperties(string key, object keyValue)
        {
            // Dispatches on the key using ordinal, case-sensitive comparison. Unknown keys are
            // ignored, and a value of the wrong type makes the cast throw InvalidCastException. A
            // later call with the same key replaces the stored child.
            if (key.Equals("SubtitleSettings", StringComparison.Ordinal))
            {
                SubtitleSettings = (TreeMapSubtitleSettings)keyValue;
                // Returns early so the second comparison is skipped once a key matches.
                return;
            }

            if (key.Equals("TextStyle", StringComparison.Ordinal))
            {
                this.TextStyle = (TreeMapTitleTextStyle)keyValue;
            }
        }

        /// <inheritdoc/>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers with the enclosing TreeMap under "TitleSettings". Outside a TreeMap,
            // Parent is null and this throws.
            this.Parent.UpdateChildProperties("TitleSettings", this);
        }

        /// <summary>
        /// Last reported values. Because they start at null, a non-null Text or Description is
        /// reported on the first pass.
        /// </summary>
        string description;
        string text;
        Alignment alignment;

        /// <inheritdoc/>
        protected override async Task OnParametersSetAsync()
        {
            await base.OnParametersSetAsync();
            // Only a real change triggers a notification. Each cache is updated as its change is
            // recorded, so a single change is reported once.
            if (this.Alignment != alignment || this.Description != description || this.Text != text)
            {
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
                // Reported under the key "TreeMapTitleSettings". The list holds only the changed
                // names, in the order Description, Text, Alignment.
                await this.Parent.PropertyChanged("TreeMapTitleSettings", value);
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
                SubtitleSettings = null;
                TextStyle = null;
            }
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Cascades this instance so the subtitle settings and title text style nested inside
            // can register with it.
            builder.OpenComponent<CascadingValue<TreeMapTitleSettings>>(0);
            builder.AddAttribute(1, "Value", this);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(3, ChildContent)));
            builder.CloseComponent();
        }
    }
}
