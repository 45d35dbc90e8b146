/*
 * Builds the treemap's markup by hand with a RenderTreeBuilder. The outer div captures the element
 * reference and double clicks, and holds a cascading value that hands this component to its
 * ChildContent. Inside sit an absolutely placed secondary div for the tooltip and any label or
 * header templates, and an svg with the border rectangle, the title and subtitle, one group per
 * visible layout item, and the legend. All geometry, colours and text come from Renderer, which
 * ComponentRender fills. While Renderer is null, only the containers, the conditional tooltip and
 * the legend component are emitted.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Syncfusion.Blazor.Data;
using Syncfusion.Blazor.Internal;
using Syncfusion.Blazor.TreeMap.Internal;
using static Syncfusion.Blazor.Internal.SfBaseUtils;
using Microsoft.AspNetCore.Components.Rendering;
using Syncfusion.PdfExport;
using System.IO;
using System.Linq;

namespace Syncfusion.Blazor.TreeMap
{
    /// <summary>
    /// Represents the Syncfusion Blazor TreeMap component.
    /// </summary>
    /// <example>
    /// <code>
    /// <![CDATA[
    /// <SfTreeMap TValue="Product" AllowPdfExport="true" AllowPrint="true" AllowImageExport="true">
    ///     <TreeMapEvents TValue="Product" Click="@Click"></TreeMapEvents>
    ///     <TreeMapLeafItemSettings LabelPath="Name"  LabelPosition="LabelPosition.Middle"
    ///         Template="@Template">
    ///         <TreeMapLeafColorMappings From="5192.44" To="24990.57" Color="#77D1E0"></TreeMapLeafColorMappings>
    ///         <TreeMapLeafColorMappings From="24990.58" To="37895.78" Color="#F9C49A"></TreeMapLeafColorMappings>
    ///         <TreeMapLeafColorMappings From="37895.79" To="84095.57" Color="#B2A8DE"></TreeMapLeafColorMappings>
    ///     </TreeMapLeafItemSettings>
    ///     <TreeMapTooltipSettings Visible="true" Template="@TooltipTemplate"></TreeMapTooltipSettings>
    ///     <TreeMapTitleSettings Text="Product Sales Information" Alignment="TextAlignment.Center"></TreeMapTitleSettings>
    ///     <TreeMapLevels>
    ///         <TreeMapLevel GroupPath="Category" Border="@Border">
    ///             <TreeMapHeaderStyle Color="#E6E6E6" Size="12">
    ///                 <TreeMapHeaderFont FontFamily="Arial" FontWeight="Medium" Opacity="0.7" FontStyle="Normal"></TreeMapHeaderFont>
    ///             </TreeMapHeaderStyle>
    ///         </TreeMapLevel>
    ///     </TreeMapLevels>
    /// </SfTreeMap>
    /// ]]>
    /// </code>
    /// </example>
    public partial class SfTreeMap<TValue> : SfDataBoundComponent, ITreeMap
    {
        /// <summary>Build the render tree for the component.</summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The shared service counter grows by one per render only while it is between 0 and 5.
            // From 5 it reaches 6 and then stays there, and a negative value is never changed.
            this.SyncfusionService.ComponentCount += this.SyncfusionService.ComponentCount >= 0 && this.SyncfusionService.ComponentCount <= 5 ? 1 : 0;
            // The module init component is emitted only by the first component that renders with
            // this service. The flag is set before the component is opened, so later components
            // and later renders skip it.
            if (!this.SyncfusionService.IsModuleInitComponentInitialized)
            {
                this.SyncfusionService.IsModuleInitComponentInitialized = true;
                __builder.OpenComponent<ModuleInitComponent>(0);
                __builder.CloseComponent();
            }

            // Sequence numbers in this method are fixed literals, and Blazor's diff matches frames
            // by them. The loops below therefore reuse the same numbers for each item, and any new
            // element needs its own unused number.
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "id", this.ID);
            // TabIndex defaults to 0, which puts the outer div in the normal tab order.
            __builder.AddAttribute(3, "tabindex", this.TabIndex);
            // ariaLabel is computed once in OnInitializedAsync from Description, with a fixed
            // fallback label.
            __builder.AddAttribute(4, "aria-label", this.ariaLabel);
            __builder.AddAttribute(5, "ondblclick", EventCallback.Factory.Create<MouseEventArgs>(this, DoubleClick));
            __builder.AddAttribute(6, "role", "region");
            // The captured reference is passed to the client script by OnAfterScriptRendered and
            // PrintAsync, and Blazor fills it only after this render completes.
            __builder.AddElementReferenceCapture(7, __value => { this.element = __value; });
            // Everything inside, ChildContent included, receives this instance as a cascading
            // SfTreeMap<TValue> value.
            __builder.OpenComponent<CascadingValue<SfTreeMap<TValue>>>(8);
            __builder.AddAttribute(9, "Value", this);
            __builder.AddAttribute(10, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(11, ChildContent);
                // Only static server rendering gets an extra StaticRenderer component here;
                // interactive renders never include it.
                if (this.IsStaticServerRendering())
                {
                    __builder2.OpenComponent<StaticRenderer<TValue>>(12);
                    __builder2.CloseComponent();
                }

                // The secondary div is positioned absolutely with z-index 1 and holds overlays
                // that are HTML rather than svg: the tooltip component and the template layer.
                __builder2.OpenElement(13, "div");
                __builder2.AddAttribute(14, "id", ID + "_Secondary_Element");
                __builder2.AddAttribute(15, "style", "position:absolute;z-index:1");
                // TooltipType starts as an empty string. So the tooltip component is also rendered
                // when TooltipSettings is missing or hidden, as long as TooltipType has no value.
                if ((this.TooltipSettings != null && this.TooltipSettings.Visible) || this.TooltipType == string.Empty)
                {
                    __builder2.OpenComponent<TooltipRender<TValue>>(16);
                    __builder2.CloseComponent();
                }

                if (this.Renderer != null)
                {
                    // The template layer is built only when a leaf label template exists or the
                    // renderer reports a header template, and only once the panel has render
                    // items.
                    if (this.LeafItemSettings?.LabelTemplate != null || this.Renderer.IsHeaderTemplateAvailable)
                    {
                        var panel = this.Renderer.PanelRender;
                        if (panel.RenderItems != null)
                        {
                            __builder2.OpenElement(17, "div");
                            __builder2.AddAttribute(18, "class", "template");
                            __builder2.AddAttribute(19, "id", ID + "_Label_Template_Group");
                            // The layer is clipped to the renderer's AreaRect, so template boxes
                            // that overflow the area are cut off. pointer-events none lets the
                            // pointer through to the svg, except where each template div turns it
                            // back on. All four numbers use the invariant culture, so 12.5 is
                            // written as 12.5 on any server.
                            __builder2.AddAttribute(20, "style", "overflow: hidden; position: absolute;pointer-events: none;top:" + this.Renderer!.AreaRect.Y.ToString(this.culture) + "px;left:" + this.Renderer!.AreaRect.X.ToString(this.culture) + "px;width:" + this.Renderer!.AreaRect.Width.ToString(this.culture) + "px;height:" + this.Renderer!.AreaRect.Height.ToString(this.culture) + "px;");
                            // An item gets a template only in two cases: it is a leaf and a leaf
                            // LabelTemplate exists, or it is not a leaf, its GroupIndex is inside
                            // Levels and that level has a HeaderTemplate. The bounds check stops a
                            // GroupIndex past the last level from throwing.
                            for (int i = 0; i < panel.RenderItems.Count; i++)
                            {
                                if (this.LeafItemSettings?.LabelTemplate != null && panel.RenderItems[i].IsLeafItem)
                                {
                                    __builder2.AddContent(21, this.RenderLabelTemplateSecondaryElements(this.ID, panel.RenderItems[i]));
                                }
                                else if (this.Levels != null && this.Levels.Count > panel.RenderItems[i].GroupIndex && this.Levels[panel.RenderItems[i].GroupIndex].HeaderTemplate != null && !panel.RenderItems[i].IsLeafItem)
                                {
                                    __builder2.AddContent(22, this.RenderLabelTemplateSecondaryElements(this.ID, panel.RenderItems[i]));
                                }
                            }

                            __builder2.CloseElement();
                        }
                    }
                }

                __builder2.CloseElement();
                __builder2.AddMarkupContent(23, "\r\n        ");
                // svgHeight and svgWidth come from GetSvgStyle. They carry a px suffix only when
                // both the Height and Width parameters were given in px.
                __builder2.OpenElement(24, "svg");
                __builder2.AddAttribute(25, "id", ID + "_svg");
                __builder2.AddAttribute(26, "height", this.svgHeight);
                __builder2.AddAttribute(27, "width", this.svgWidth);
                if (this.Renderer != null)
                {
                    var border = this.Renderer.TreeMapBorder;
                    // The border rectangle's id joins the component ID with the id the renderer
                    // gave the border.
                    if (border != null)
                    {
                        __builder2.OpenElement(28, "rect");
                        __builder2.AddAttribute(29, "id", this.ID + border.ID);
                        __builder2.AddAttribute(30, "x", border.X.ToString(this.culture));
                        __builder2.AddAttribute(31, "y", border.Y.ToString(this.culture));
                        __builder2.AddAttribute(32, "height", border.Height.ToString(this.culture));
                        __builder2.AddAttribute(33, "width", border.Width.ToString(this.culture));
                        __builder2.AddAttribute(34, "fill", border.Fill);
                        __builder2.AddAttribute(35, "stroke", border.Stroke);
                        __builder2.AddAttribute(36, "stroke-width", border.StrokeWidth.ToString(this.culture));
                        __builder2.AddAttribute(37, "opacity", "1");
                        __builder2.AddAttribute(38, "role");
                        __builder2.CloseElement();
                    }

                    // The title group is skipped when TitleSettings has no text, even if the
                    // renderer built a title. The subtitle also needs its own text, and it sits
                    // inside the same group.
                    if (this.Renderer.TreeMapTitle != null && !string.IsNullOrEmpty(this.TitleSettings.Text))
                    {
                        var title = this.Renderer.TreeMapTitle;
                        var subTitle = this.Renderer.TreeMapSubTitle;
                        __builder2.OpenElement(39, "g");
                        __builder2.AddAttribute(40, "id", this.ID + "_Title_Group");
                        __builder2.OpenElement(41, "text");
                        __builder2.AddAttribute(42, "id", this.ID + title.ID);
                        __builder2.AddAttribute(43, "x", title.X.ToString(this.culture));
                        __builder2.AddAttribute(44, "y", title.Y.ToString(this.culture));
                        __builder2.AddAttribute(45, "fill", title.Font.Color);
                        __builder2.AddAttribute(46, "font-size", title.Font.Size.ToString(this.culture));
                        __builder2.AddAttribute(47, "font-style", title.Font.FontStyle);
                        __builder2.AddAttribute(48, "aria-label", title.Description);
                        __builder2.AddAttribute(49, "role", "region");
                        __builder2.AddAttribute(50, "font-family", title.Font.FontFamily);
                        __builder2.AddAttribute(51, "font-weight", title.Font.FontWeight);
                        __builder2.AddAttribute(52, "opacity", title.Font.Opacity.ToString(this.culture));
                        __builder2.AddAttribute(53, "text-anchor", "start");
                        __builder2.AddAttribute(54, "style", "user-select: none;");
                        __builder2.AddContent(55, title.Text);
                        __builder2.CloseElement();
                        if (subTitle != null && !string.IsNullOrEmpty(this.TitleSettings.SubtitleSettings.Text))
                        {
                            __builder2.OpenElement(56, "text");
                            __builder2.AddAttribute(57, "id", this.ID + subTitle.ID);
                            __builder2.AddAttribute(58, "x", subTitle.X.ToString(this.culture));
                            __builder2.AddAttribute(59, "y", subTitle.Y.ToString(this.culture));
                            __builder2.AddAttribute(60, "fill", subTitle.Font.Color);
                            __builder2.AddAttribute(61, "font-size", subTitle.Font.Size.ToString(this.culture));
                            __builder2.AddAttribute(62, "font-style", subTitle.Font.FontStyle);
                            __builder2.AddAttribute(63, "aria-label", subTitle.Description);
                            __builder2.AddAttribute(64, "role", "region");
                            __builder2.AddAttribute(65, "font-family", subTitle.Font.FontFamily);
                            __builder2.AddAttribute(66, "font-weight", subTitle.Font.FontWeight);
                            __builder2.AddAttribute(67, "text-anchor", "start");
                            __builder2.AddAttribute(68, "opacity", subTitle.Font.Opacity.ToString(this.culture));
                            __builder2.AddAttribute(69, "style", "user-select: none;");
                            __builder2.AddContent(70, subTitle.Text);
                            __builder2.CloseElement();
                        }

                        __builder2.CloseElement();
                    }

                    // Layout items are emitted only when the panel has at least one item. The
                    // group id names the current LayoutType, for example ending in
                    // _TreeMap_Squarified_Layout.
                    if (this.Renderer.PanelRender != null && this.Renderer.PanelRender.RenderItems != null && this.Renderer.PanelRender.RenderItems.Count > 0)
                    {
                        var panel = this.Renderer.PanelRender;
                        __builder2.OpenElement(71, "g");
                        __builder2.AddAttribute(72, "id", ID + "_TreeMap_" + this.LayoutType.ToString() + "_Layout");
                        foreach (DataInfo item in panel.RenderItems)
                        {
                            // Items with IsVisible false are left out entirely, leaving no empty
                            // group behind.
                            if (item.IsVisible)
                            {
                                __builder2.OpenElement(73, "g");
                                __builder2.AddAttribute(74, "id", ID + item.ID + "_Group");
                                __builder2.AddAttribute(75, "tabindex", item.TabIndex);
                                __builder2.AddAttribute(76, "aria-label", item.Name);
                                __builder2.AddAttribute(77, "style", "outline:none;");
                                // Static rendering always gets role region. Otherwise the group is
                                // a button when drill down is on and the item is not a leaf, or
                                // when highlight or selection is enabled. Every other case gets
                                // region.
                                __builder2.AddAttribute(78, "role", this.IsStaticServerRendering() ? "region" : (this.Renderer.Parent.EnableDrillDown && !item.IsLeafItem) || (this.Renderer.Parent.HighlightSettings != null && this.Renderer.Parent.HighlightSettings.Enable) || (this.Renderer.Parent.SelectionSettings != null && this.Renderer.Parent.SelectionSettings.Enable) ? "button" : "region");
                                __builder2.OpenElement(79, "path");
                                __builder2.AddAttribute(80, "id", this.ID + item.ID + "_RectPath");
                                // The path data, fill and border of each rectangle are precomputed
                                // by the renderer; only their string form is written here.
                                __builder2.AddAttribute(81, "d", item.Path);
                                __builder2.AddAttribute(82, "fill", item.Fill);
                                __builder2.AddAttribute(83, "stroke", item.Border.Color);
                                __builder2.AddAttribute(84, "stroke-dasharray", "null");
                                __builder2.AddAttribute(85, "opacity", item.Opacity.ToString(this.culture));
                                __builder2.AddAttribute(86, "stroke-width", item.Border.Width.ToString(this.culture));
                                __builder2.CloseElement();
                                // Each label line becomes its own text element, taking its id,
                                // position and font from its Title entry.
                                if (item.TextVisible && item.ItemText != null)
                                {
                                    for (int i = 0; i < item.ItemText.Count; i++)
                                    {
                                        Title? textpath = item.ItemText[i];
                                        string? style = "user-select:none;";
                                        double xValue = textpath.X;
                                        // Only a text entry that exactly equals the breadcrumb
                                        // connector is shifted right, by the index where its
                                        // trimmed text starts times 4.0625. The default connector
                                        // " - " trims to "-" at index 1, so it moves by 4.0625.
                                        if (this.EnableBreadcrumb && textpath.Text.Equals(this.BreadcrumbConnector, comparison))
                                        {
                                            string trimmedText = textpath.Text.Trim();
                                            int spaceIndex = textpath.Text.IndexOf(trimmedText);
                                            double space = spaceIndex * 4.0625;
                                            xValue = xValue + space;
                                        }

                                        // In static rendering a "[+] " or " [+]" marker is removed
                                        // from the label, with the first form checked first; "[+]
                                        // Asia" becomes "Asia". Interactive renders keep the text
                                        // unchanged.
                                        string text = this.IsStaticServerRendering() ? (item.ItemText[i].Text.Contains("[+]" + " ") ? item.ItemText[i].Text.Replace("[+]" + " ", string.Empty) : (item.ItemText[i].Text.Contains(" " + "[+]") ? item.ItemText[i].Text.Replace(" " + "[+]", string.Empty) : item.ItemText[i].Text)) : item.ItemText[i].Text;
                                        __builder2.OpenElement(87, "text");
                                        __builder2.AddAttribute(88, "id", this.ID + textpath.ID);
                                        __builder2.AddAttribute(89, "x", xValue.ToString(this.culture));
                                        __builder2.AddAttribute(90, "y", textpath.Y.ToString(this.culture));
                                        __builder2.AddAttribute(91, "fill", textpath.Font.Color);
                                        __builder2.AddAttribute(92, "font-size", textpath.Font.Size.ToString(this.culture));
                                        __builder2.AddAttribute(93, "font-style", textpath.Font.FontStyle);
                                        __builder2.AddAttribute(94, "font-family", textpath.Font.FontFamily);
                                        __builder2.AddAttribute(95, "font-weight", textpath.Font.FontWeight);
                                        __builder2.AddAttribute(96, "opacity", textpath.Font.Opacity.ToString(this.culture));
                                        __builder2.AddAttribute(97, "text-anchor", "start");
                                        __builder2.AddAttribute(98, "style", style);
                                        __builder2.AddContent(99, text);
                                        // Every non-empty entry of item.TextList is added as a
                                        // tspan inside each text element of this item, at its own
                                        // x and y.
                                        for (int j = 0; j < item.TextList.Count; j++)
                                        {
                                            Title? subTextPath = item.TextList[j];
                                            if (!string.IsNullOrEmpty(subTextPath.Text))
                                            {
                                                __builder2.OpenElement(100, "tspan");
                                                __builder2.AddAttribute(101, "id", this.ID + subTextPath.ID);
                                                __builder2.AddAttribute(102, "x", subTextPath.X.ToString(this.culture));
                                                __builder2.AddAttribute(103, "y", subTextPath.Y.ToString(this.culture));
                                                __builder2.AddContent(104, subTextPath.Text);
                                                __builder2.CloseElement();
                                            }
                                        }

                                        __builder2.CloseElement();
                                    }
                                }

                                __builder2.CloseElement();
                            }
                        }

                        __builder2.CloseElement();
                    }
                }

                // The legend component is always rendered inside the svg after the layout groups,
                // whether or not a renderer exists yet.
                __builder2.OpenComponent<TreeMapLegend>(105);
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
