/*
 * Shows the treemap's hover tooltip in one of four forms: a data item tooltip (an SVG box or a
 * user template), the chart title, the legend title, or a legend item's text. RenderTooltip takes
 * the hovered element's id, the pointer position and a type, and stores the position, width,
 * content and styles in fields. It sets Parent.TooltipType and asks for a re-render.
 * BuildRenderTree then reads those fields and TooltipType to pick the output, using
 * RenderTooltipTemplate for the inner div. Nothing is drawn unless Parent.IsTooltipRender is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Blazor.Internal;

namespace Syncfusion.Blazor.TreeMap.Internal
{
    ///<summary>
    /// Represents the tooltip rendering of the treemap.
    ///</summary>
    public class TooltipRender<TValue> : OwningComponentBase
    {
        [CascadingParameter]
        internal SfTreeMap<TValue> Parent { get; set; }

        /// <summary>
        /// The fields below hold state from the last RenderTooltip call; BuildRenderTree and
        /// RenderTooltipTemplate read it on the next render.
        /// </summary>
        private string fillColor;
        private double opacity;
        private string fontFamily;
        private string fontStyle;
        private string fontWeight;
        private string fontColor;
        private string fontSize;
        private double fontOpacity;
        private string content;
        private double borderWidth;
        private string borderColor;
        private PointF location;
        private double width;
        /// <summary>
        /// Index into the data source for template tooltips, or into the legend items for legend
        /// text tooltips, depending on TooltipType.
        /// </summary>
        private int dataIndex;
        /// <summary>
        /// Invariant culture keeps the decimal point as '.' in CSS pixel values and formatted
        /// weights, whatever the thread culture.
        /// </summary>
        private CultureInfo culture = CultureInfo.InvariantCulture;

        ///<summary>
        /// To render tooltip template.
        ///</summary>
        internal RenderFragment RenderTooltipTemplate()
        {
            // Returns a fragment that builds one div; its attributes and text depend on
            // Parent.TooltipType, the same switch BuildRenderTree uses.
            return(__builder)=>
            {
                // Sequence numbers come from a running counter, which works because each branch
                // adds a fixed number of frames.
                int seq = 0;
                __builder.OpenElement(seq++, "div");
                __builder.AddAttribute(seq++, "id", Parent.Renderer.RenderID + "_Tooltip_TooltipTemplate");
                // An empty TooltipType means a data item tooltip; this branch is reached only when
                // a template is configured.
                if (string.IsNullOrEmpty(Parent.TooltipType))
                {
                    // DataSource is materialized with ToList on every render so it can be indexed
                    // by dataIndex.
                    __builder.AddContent(seq++, Parent.TooltipSettings.TooltipTemplate(Parent.DataSource.ToList()[dataIndex]));
                }
                else if (Parent.TooltipType == "Title")
                {
                    Dictionary<string, object> titleAttributes = new Dictionary<string, object>()
                    {
                        {
                            "ID", Parent.ID + "Title_Tooltip"
                        },
                        {
                            "Style", "border:1px solid rgb(112, 112, 112); width:" + width.ToString(culture) + "px; color: black; font-size: 12px; background-color: rgb(255, 255, 255); padding:2px; text-align: center;"
                        }
                    };
                    __builder.AddMultipleAttributes(seq++, titleAttributes);
                    __builder.AddContent(seq++, Parent.TitleSettings.Text);
                }
                else if (Parent.TooltipType == "LegendTitle")
                {
                    Dictionary<string, object> legendTitleAttribute = new Dictionary<string, object>()
                    {
                        {
                            "ID", Parent.ID + "Legend_Title_Tooltip"
                        },
                        {
                            "Style", "border:1px solid rgb(112, 112, 112); width:" + width.ToString(culture) + "px; color: black; font-size: 12px; background-color: rgb(255, 255, 255); padding:2px;"
                        }
                    };
                    __builder.AddMultipleAttributes(seq++, legendTitleAttribute);
                    __builder.AddContent(seq++, Parent.LegendSettings.Title.Text);
                }
                else
                {
                    Dictionary<string, object> legendTextAttribute = new Dictionary<string, object>()
                    {
                        {
                            "ID", Parent.ID + "Legend_Text_Tooltip"
                        },
                        {
                            "Style", "border:1px solid rgb(112, 112, 112); text-align: center; width:" + width.ToString(culture) + "px; color: black; font-size: 12px; background-color: rgb(255, 255, 255); padding:2px;"
                        }
                    };
                    __builder.AddMultipleAttributes(seq++, legendTextAttribute);
                    // dataIndex was set from the hovered legend text id in RenderTooltip.
                    __builder.AddContent(seq++, Parent.TreeMapLegend.LegendItems[dataIndex].Text);
                }
                __builder.CloseElement();
            };
        }

        /// <summary>
        /// To render tooltip.
        /// </summary>
        internal async Task RenderTooltip(string target, double x, double y, string type)
        {
            // Stays null for template tooltips, so the event args then carry no Data.
            IDictionary<string, object> tooltipData = null;
            location = new PointF
            {
                X = (float)x,
                Y = (float)y
            };

            // An empty type means the pointer is over a treemap item rather than the title or
            // legend.
            if (string.IsNullOrEmpty(type))
            {
                // This must be set before the re-render so BuildRenderTree picks the item branch.
                Parent.TooltipType = type;
                // The seventh underscore-separated segment of the hovered element's id is parsed
                // as the position of the item in RenderItems; a shorter id throws.
                DataInfo dataInfo = Parent.Renderer.PanelRender.RenderItems.ElementAt(int.Parse(target.Split("_")[6]));
                if (Parent.TooltipSettings.TooltipTemplate != null)
                {
                    // Template tooltips are moved 12 pixels below the pointer. Font and style
                    // fields are not recomputed on this path.
                    location.Y = (float)(y + 12);
                    dataIndex = dataInfo.Index;
                }
                else
                {
                    tooltipData = dataInfo.Data;
                    string sumtext;
                    try
                    {
                        // FormatValue may throw; the catch falls back to the raw weight in
                        // invariant form.
                        sumtext = Parent.Renderer.Helper.FormatValue(dataInfo.Weight.ToString(culture));
                        // A Format containing "${" is expanded from the item's data. Otherwise the
                        // text is "WeightValuePath : weight", reversed to "weight :
                        // WeightValuePath" in right-to-left mode.
                        content = !string.IsNullOrEmpty(Parent.TooltipSettings.Format) && Parent.TooltipSettings.Format.Contains("${", StringComparison.InvariantCulture) ? GetFormattedText(tooltipData) : (Parent.IsRtlEnabled() ? (sumtext + " : " + Parent.WeightValuePath) : (Parent.WeightValuePath + " : " + sumtext));
                        // With grouping separators disabled, every comma is stripped, including
                        // commas that come from the format text.
                        content = !Parent.EnableGroupingSeparator ? content.Replace(",", string.Empty, StringComparison.InvariantCulture) : content;
                    }
                    catch
                    {
                        sumtext = dataInfo.Weight.ToString(culture);
                        content = Parent.IsRtlEnabled() ? sumtext + " : " + Parent.WeightValuePath : Parent.WeightValuePath + " : " + sumtext;
                    }

                    // Styles are refreshed on each item hover, so changes to TooltipSettings or
                    // the theme take effect on the next hover.
                    SetStyle();
                    SetSvgStyle();
                }

                TreeMapTooltipArgs args = new TreeMapTooltipArgs()
                {
                    Location = location,
                    Text = content,
                    Data = tooltipData,
                    TextStyle = new TooltipTextStyle
                    {
                        FontFamily = fontFamily,
                        Color = fontColor,
                        FontStyle = fontStyle,
                        FontWeight = fontWeight,
                        Opacity = fontOpacity,
                        Size = fontSize
                    }
                };

                // Handlers of TooltipRendering may edit the args. The lines after this copy the
                // text and style back, so a handler's changes win over the computed values.
                await SfBaseUtils.InvokeEvent(Parent.Events?.TooltipRendering, args);

                content = args.Text;
                fontFamily = args.TextStyle.FontFamily;
                fontColor = args.TextStyle.Color;
                fontStyle = args.TextStyle.FontStyle;
                fontWeight = args.TextStyle.FontWeight;
                fontSize = args.TextStyle.Size;
                fontOpacity = args.TextStyle.Opacity;
            }
            else
            {
                if (type == "LegendTitle")
                {
                    // The legend title width is the measured title width, capped at the render
                    // area width.
                    width = Parent.TreeMapLegend.LegendTitleSize.Width > Parent.Renderer.AreaRect.Width ? Parent.Renderer.AreaRect.Width : Parent.TreeMapLegend.LegendTitleSize.Width;
                    if (Parent.LegendSettings.Position == LegendPosition.Left)
                    {
                        // For a left legend, the pointer's X is taken off the width. For example,
                        // width 200 and X 30 give width 170.
                        width -= location.X;
                    }
                    else if (Parent.LegendSettings.Position == LegendPosition.Right || Parent.LegendSettings.Position == LegendPosition.Auto)
                    {
                        // For a right or auto legend, X becomes width minus X and the width
                        // shrinks by the new X. For example, width 200 and X 50 give X 150 and
                        // width 50.
                        location.X = (float)width - location.X;
                        width -= location.X;
                    }
                    else
                    {
                        // Other positions place the tooltip at a fixed 20 pixels from the left.
                        location.X = 20f;
                    }
                }
                else if (type == "LegendText")
                {
                    // The legend item index is the text after "_Legend_Text_Index_" in the id. For
                    // example, "..._Legend_Text_Index_3" gives 3; an id without that marker
                    // throws.
                    dataIndex = Convert.ToInt32(target.Split("_Legend_Text_Index_")[1], CultureInfo.InvariantCulture);
                    // 20 pixels of room are added to the item's measured text width.
                    width = Parent.TreeMapLegend.LegendItems[dataIndex].Width + 20;
                    if (Parent.LegendSettings.Position == LegendPosition.Right || Parent.LegendSettings.Position == LegendPosition.Auto)
                    {
                        // For a right or auto legend, the tooltip opens to the left of the pointer
                        // by its full width.
                        location.X = location.X - (float)width;
                    }
                    else if ((Parent.LegendSettings.Position == LegendPosition.Top || Parent.LegendSettings.Position == LegendPosition.Auto) && location.X + width > Parent.Renderer.AreaRect.Width)
                    {
                        // This sets X to AreaRect.Width minus width, so the right edge meets the
                        // area's edge. For example, X 500, width 120 and area 560 overflow by 60,
                        // so X becomes 440.
                        location.X -= location.X + (float)width - (float)Parent.Renderer.AreaRect.Width;
                    }
                }
                else if (type == "Title")
                {
                    // The title is measured at 12px plus 10 pixels of padding, then capped at the
                    // render area width.
                    width = Parent.Renderer.Helper.MeasureTextSize(Parent.TitleSettings.Text, new FontSetting { Size = "12px", FontFamily = "inherit" }).Width + 10;
                    if (width > Parent.Renderer.AreaRect.Width)
                    {
                        width = Parent.Renderer.AreaRect.Width;
                    }
                }

                // This is set only after the width and location are ready, so the following render
                // sees consistent values.
                Parent.TooltipType = type;
            }

            // A render is requested on both paths; BuildRenderTree reads the fields set above.
            StateHasChanged();
        }

        /// <summary>
        /// To initialize component parameters.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Registers this instance on the parent, which holds the reference used to reach this
            // component.
            Parent.TooltipRenderer = this;
        }

        /// <summary>
        /// To format the text based on format.
        /// </summary>
        internal string GetFormattedText(IDictionary<string, object> data)
        {
            // Each "${key}" token in the format is replaced by the value of that key. For example,
            // "${Name}: ${Sales}" with Name "A" and Sales 10 gives "A: 10". Tokens with no
            // matching key stay as literal text.
            string dataText = Parent.TooltipSettings.Format;
            foreach (string key in data.Keys)
            {
                string value = string.Format(culture, "{0}", data[key]);
                // Values go through FormatValue only when the parent's Format is set.
                if (!string.IsNullOrEmpty(Parent.Format))
                {
                    value = Parent.Renderer.Helper.FormatValue(value);
                }

                // Splitting on the token and joining with the value replaces every occurrence,
                // with no pattern syntax involved.
                string[] tokenSplit = dataText.Split("${" + key + "}");
                dataText = String.Join(value, tokenSplit);
            }

            return dataText;
        }

        /// <summary>
        /// Method to set the style property like font color, font family, font weight, border, and so on.
        /// </summary>
        internal void SetStyle()
        {
            // A missing TextStyle object sends every font property to the theme or to a fixed
            // default.
            bool isTextStyle = Parent.TooltipSettings.TextStyle != null;
            TreeMapTooltipTextStyle textStyle = Parent.TooltipSettings.TextStyle;

            this.fontFamily = isTextStyle && !string.IsNullOrEmpty(textStyle.FontFamily) ? textStyle.FontFamily : Parent.Renderer.ThemeStyle.FontFamily;
            this.fontStyle = isTextStyle && !string.IsNullOrEmpty(textStyle.FontStyle) ? textStyle.FontStyle : "normal";
            this.fontWeight = isTextStyle && !string.IsNullOrEmpty(textStyle.FontWeight) ? textStyle.FontWeight : string.IsNullOrEmpty(Parent.Renderer.ThemeStyle.FontWeight) ? "normal" : Parent.Renderer.ThemeStyle.FontWeight;
            this.fontSize = isTextStyle && !string.IsNullOrEmpty(textStyle.Size) ? textStyle.Size : Parent.Renderer.ThemeStyle.TooltipFontSize;
            // When a TextStyle object exists, its Opacity is used as given, with no theme
            // fallback.
            this.fontOpacity = isTextStyle ? textStyle.Opacity : Parent.Renderer.ThemeStyle.TooltipTextOpacity;
            this.fontColor = isTextStyle && !string.IsNullOrEmpty(textStyle.Color) ? textStyle.Color : Parent.Renderer.ThemeStyle.TooltipFontColor;
            // Border color falls back to the user setting, then the theme, then "#cccccc". Border
            // width comes from the user border whenever a Border object exists.
            this.borderColor = Parent.TooltipSettings.Border != null && !string.IsNullOrEmpty(Parent.TooltipSettings.Border.Color) ? Parent.TooltipSettings.Border.Color : (string.IsNullOrEmpty(Parent.Renderer.ThemeStyle.TooltipBorderColor) ? "#cccccc" : Parent.Renderer.ThemeStyle.TooltipBorderColor);
            this.borderWidth = Parent.TooltipSettings.Border != null ? Parent.TooltipSettings.Border.Width : Parent.Renderer.ThemeStyle.TooltipBorderWidth;
        }

        /// <summary>
        /// Method to set the svg style property like fill and opacity.
        /// </summary>
        internal void SetSvgStyle()
        {
            fillColor = !string.IsNullOrEmpty(Parent.TooltipSettings.Fill) ? Parent.TooltipSettings.Fill : Parent.Renderer.ThemeStyle.TooltipFillColor;
            // A NaN opacity counts as unset and falls back to the theme's fill opacity.
            opacity = !double.IsNaN(Parent.TooltipSettings.Opacity) ? Parent.TooltipSettings.Opacity : Parent.Renderer.ThemeStyle.TooltipFillOpacity;
        }

        /// <summary>
        /// Method to remove tontent of the tooltip.
        /// </summary>
        internal void RemoveTooltip()
        {
            // Only the index is reset. Content and styles stay until the next RenderTooltip call,
            // and whether anything shows depends on the parent's flags on the re-render.
            dataIndex = 0;
            StateHasChanged();
        }

        /// <summary>
        /// To dispose the object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The parent reference is dropped after base disposal; later renders or tooltip
                // calls would then fail on Parent.
                Parent = null;
            }
        }

        /// <summary>
        /// To build the tooltip elements.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The parent flag decides whether anything renders, regardless of what the last
            // RenderTooltip call stored.
            if (!Parent.IsTooltipRender)
            {
                return;
            }

            // A configured template is used for items; the title and legend types keep their own
            // elements.
            if (Parent.TooltipSettings != null && Parent.TooltipSettings.TooltipTemplate != null && string.IsNullOrEmpty(Parent.TooltipType))
            {
                // The template host is hidden and ignores pointer events; it has no position from
                // location here.
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", Parent.Renderer.RenderID + "_Tooltip");
                builder.AddAttribute(2, "style", "pointer-events: none; position: absolute; visibility: hidden;");
                builder.AddContent(3, RenderTooltipTemplate());
                builder.CloseElement();
            }
            else if (Parent.TooltipType == "Title")
            {
                // The title tooltip is pinned to the top-left corner of the render area, not to
                // the pointer.
                var size = Parent.Renderer.AreaRect;
                string titleStyle = "position: absolute;top: " + size.Y.ToString(culture) + "px; left: " + size.X.ToString(culture) + "px; ";
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "id", Parent.Renderer.RenderID + "_Title_Tooltip");
                builder.AddAttribute(6, "style", titleStyle);
                builder.AddContent(7, RenderTooltipTemplate());
                builder.CloseElement();
            }
            else if (Parent.TooltipType == "LegendTitle")
            {
                // Legend tooltips sit 5 pixels below the location computed in RenderTooltip.
                string legendTitleStyle = "position: absolute; top: " + (location.Y + 5).ToString(culture) + "px; left: " + location.X.ToString(culture) + "px; ";
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "id", Parent.Renderer.RenderID + "_Legend_Title_Tooltip");
                builder.AddAttribute(10, "style", legendTitleStyle);
                builder.AddContent(11, RenderTooltipTemplate());
                builder.CloseElement();
            }
            else if (Parent.TooltipType == "LegendText")
            {
                string legendTextStyle = "position: absolute; top: " + (location.Y + 5).ToString(culture) + "px; left: " + location.X.ToString(culture) + "px; ";
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "id", Parent.Renderer.RenderID + "_Legend_Text_Tooltip");
                builder.AddAttribute(14, "style", legendTextStyle);
                builder.AddContent(15, RenderTooltipTemplate());
                builder.CloseElement();
            }
            else
            {
                // The default item tooltip is an SvgTooltip. It gets the stored content, fonts,
                // border and fill, plus the pointer location and the area bounds.
                var data = Parent.Renderer.AreaRect;
                builder.OpenComponent<SvgTooltip>(16);
                builder.AddComponentParameter(17, "ID", Parent.Renderer.RenderID + "_");
                builder.AddComponentParameter(18, "Content", content);
                builder.AddComponentParameter(19, "IsIE", Parent.ElementInfo.IsIE);
                builder.AddComponentParameter(20, "FontColor", fontColor);
                builder.AddComponentParameter(21, "FontFamily", fontFamily);
                builder.AddComponentParameter(22, "FontStyle", fontStyle);
                builder.AddComponentParameter(23, "FontWeight", fontWeight);
                builder.AddComponentParameter(24, "FontOpacity", fontOpacity);
                builder.AddComponentParameter(25, "BorderColor", borderColor);
                builder.AddComponentParameter(26, "BorderWidth", borderWidth);
                builder.AddComponentParameter(27, "LocationX", (double)location.X);
                builder.AddComponentParameter(28, "LocationY", (double)location.Y);
                builder.AddComponentParameter(29, "X", data.X);
                builder.AddComponentParameter(30, "Y", data.Y);
                builder.AddComponentParameter(31, "Height", data.Height);
                builder.AddComponentParameter(32, "Width", data.Width);
                builder.AddComponentParameter(33, "TextSize", fontSize);
                builder.AddComponentParameter(34, "Fill", fillColor);
                builder.AddComponentParameter(35, "Opacity", opacity);
                builder.AddComponentParameter(36, "Theme", Parent.Theme);
                builder.CloseComponent();
            }
        }
    }
}
