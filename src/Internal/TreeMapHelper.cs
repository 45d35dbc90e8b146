/*
 * Supplies the geometry, measurement, color and SVG path helpers that a treemap renderer calls
 * while laying out items, labels, titles and the legend. Rectangles appear in two forms: a
 * container form with true Width and Height, and an edge form whose Width and Height hold the
 * right and bottom coordinates. GetArea, GetShortestEdge and CutArea take the edge form and
 * convert through ConvertToContainer and ConvertToRect, while AspectRatio tells whether an item
 * may join the current row. Text size is estimated from per-character widths held in a static
 * cache on TreeMapRenderer, and TrimText, WordWrap, TextWrap and Hide all build on
 * MeasureTextSize. Color mapping flows from GetMappingColor into ColorMap, which may call
 * GetColorValue and GetGradientColor for interpolated colors and DeSaturationColor for opacity;
 * instance methods read the ITreeMap given to the constructor, and GetLegendAlignment also
 * rewrites the renderer's TotalRect.
 */
using Syncfusion.Blazor.Internal;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// It contains the helper methods.
    /// </summary>
    internal class TreeMapHelper
    {
        /// <summary>
        /// It holds the current TreeMap instance.
        /// </summary>
        private ITreeMap? parent;

        /// <summary>
        /// It holds the space string
        /// </summary>
        private const string SPACE = " ";

        /// <summary>
        /// It holds the string comparison.
        /// </summary>
        private StringComparison comparison = StringComparison.InvariantCulture;

        /// <summary>
        /// It holds the invariant culture.
        /// </summary>
        private CultureInfo culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Constructor for the TreeMapHelper class.
        /// </summary>
        /// <param name="treeMap">The TreeMap instance</param>
        internal TreeMapHelper(ITreeMap treeMap)
        {
            // Instance methods dereference this reference with the null-forgiving operator and no
            // check, so a null treeMap surfaces later as a NullReferenceException rather than
            // here.
            this.parent = treeMap;
        }

        /// <summary>
        /// Gets the percentage.
        /// </summary>
        /// <param name="percent">The percent value.</param>
        /// <param name="previous">The previous color value.</param>
        /// <param name="next">The next color value.</param>
        private static int GetPercentage(double percent, int previous, int next)
        {
            // Linear interpolation of one 0-255 channel: previous plus the given fraction of the
            // gap. For percent 0.25, previous 40 and next 200 the result is 40 + 160 * 0.25 = 80.
            // Math.Round uses banker's rounding by default, so an exact 12.5 becomes 12.
            return (int)Math.Round(previous + ((next - previous) * percent));
        }

        /// <summary>
        /// Conversion of RGB color to HEX color.
        /// </summary>
        /// <param name="r">The r.</param>
        /// <param name="g">The g.</param>
        /// <param name="b">The b.</param>
        private static string RgbToHex(int r, int g, int b)
        {
            // Produces a lowercase "#rrggbb" string, so (255, 128, 0) gives "#ff8000";
            // HexConverter, by contrast, writes uppercase digits.
            return "#" + ComponentToHex(r) + ComponentToHex(g) + ComponentToHex(b);
        }
        
        /// <summary>
        /// Conversion of RGB color hexadecimal.
        /// </summary>
        /// <param name="r">The r.</param>
        private static string ComponentToHex(int r)
        {
            // Convert.ToString with base 16 emits lowercase digits with no padding, so a single
            // digit is left-padded: 10 becomes "a" and then "0a", while 255 stays "ff".
            string hex = Convert.ToString(r, 16);
            return hex.Length == 1 ? "0" + hex : hex;
        }

        /// <summary>
        /// Calculate rect area
        /// </summary>
        /// <param name="rect">The rect value.</param>
        internal static double GetArea(Rect rect)
        {
            // Expects the edge form, where Width and Height are the right and bottom coordinates:
            // X=10, Y=20, Width=110, Height=70 gives 100 * 50 = 5000.
            return (rect.Width - rect.X) * (rect.Height - rect.Y);
        }

        /// <summary>
        /// Gets the final aspect ratio.
        /// </summary>
        /// <param name="currentData">The data collections.</param>
        /// <param name="nextData">The next data.</param>
        /// <param name="width">The width.</param>
        internal static bool AspectRatio(List<DataInfo> currentData, DataInfo nextData, double width)
        {
            // An empty row has no ratio to compare against, so the first item is always accepted.
            if (currentData.Count == 0)
            {
                return true;
            }

            // Builds a trial row of the current items plus nextData in a new list, leaving
            // currentData itself unchanged.
            List<DataInfo> dataSource = currentData.Concat(new List<DataInfo>() { nextData }).ToList();
            // True when adding nextData does not make the worst aspect ratio larger. With areas
            // {4} and width 3 the worst ratio is max(9*4/16, 16/36) = 2.25; adding an item of area
            // 2 gives sum 6 and max(9*4/36, 36/18) = 2, so the item is accepted.
            return FindMaxAspectRatio(currentData, width) >= FindMaxAspectRatio(dataSource, width);
        }

        /// <summary>
        /// Gets the RGB color value.
        /// </summary>
        /// <param name="percent">The percent value.</param>
        /// <param name="prevColor">The previous color value.</param>
        /// <param name="nextColor">The next color value.</param>
        private static Color GetRgbColor(double percent, string prevColor, string nextColor)
        {
            // Takes the text after the first '#', so each color must start with '#' (otherwise
            // indexing [1] throws IndexOutOfRangeException) and needs at least six hex digits
            // after it; anything past the sixth digit is ignored.
            string b = nextColor.Split("#")[1];
            string a = prevColor.Split("#")[1];
            int prevRed = int.Parse(a.AsSpan(0, 2), NumberStyles.AllowHexSpecifier);
            int prevGreen = int.Parse(a.AsSpan(2, 2), NumberStyles.AllowHexSpecifier);
            int prevBlue = int.Parse(a.AsSpan(4, 2), NumberStyles.AllowHexSpecifier);
            int nextRed = int.Parse(b.AsSpan(0, 2), NumberStyles.AllowHexSpecifier);
            int nextGreen = int.Parse(b.AsSpan(2, 2), NumberStyles.AllowHexSpecifier);
            int nextBlue = int.Parse(b.AsSpan(4, 2), NumberStyles.AllowHexSpecifier);

            // Each channel is interpolated on its own; for percent 0.5 from #000000 to #FF8000,
            // red is Math.Round(127.5) = 128, green 64 and blue 0.
            int red = GetPercentage(percent, prevRed, nextRed);
            int green = GetPercentage(percent, prevGreen, nextGreen);
            int blue = GetPercentage(percent, prevBlue, nextBlue);

            // FromArgb with three arguments makes the color fully opaque, and it throws
            // ArgumentException when a channel falls outside 0-255, which happens if percent lies
            // outside 0-1.
            return Color.FromArgb(red, green, blue);
        }
        
        /// <summary>
        /// Convert the hex color.
        /// </summary>
        /// <param name="hexValue">The hex value.</param>
        private static Color ConvertHexToColor(string hexValue)
        {
            // Same parsing rules as GetRgbColor: a leading '#' and six hex digits are required,
            // extra digits are ignored, and the result is always opaque.
            string hex = hexValue.Split("#")[1];
            int a = int.Parse(hex.AsSpan(0, 2), NumberStyles.AllowHexSpecifier);
            int b = int.Parse(hex.AsSpan(2, 2), NumberStyles.AllowHexSpecifier);
            int c = int.Parse(hex.AsSpan(4, 2), NumberStyles.AllowHexSpecifier);
            return Color.FromArgb(a, b, c);
        }

        /// <summary>
        /// Gets the element id.
        /// </summary>
        /// <param name="id">The id.</param>
        internal static string GetElementId(string id)
        {
            // Removes the last underscore-separated segment: "map_Level_1_Item_3" gives
            // "map_Level_1_Item". An id with no underscore yields an empty string, because
            // SkipLast removes its only part.
            string[] str = id.Split('_');
            return str.Length == 0 ? str.FirstOrDefault() : string.Join("_", str.SkipLast(1).ToArray());
        }
                /// <summary>
        /// Calculate the maximum aspect ratio.
        /// </summary>
        /// <param name="currentData">The data collections.</param>
        /// <param name="width">The width.</param>
        private static double FindMaxAspectRatio(List<DataInfo> currentData, double width)
        {
            // Worst aspect ratio of a row laid along a side of length width, computed from the
            // row's smallest, largest and total item areas. Starting from the infinities lets the
            // first item set both bounds.
            double minArea = double.PositiveInfinity;
            double maxArea = double.NegativeInfinity;
            double sumArea = 0;
            for (int i = 0; i < currentData.Count; i++)
            {
                double item = currentData[i].ItemArea;
                if (item < minArea)
                {
                    minArea = item;
                }

                if (item > maxArea)
                {
                    maxArea = item;
                }

                sumArea = sumArea + item;
            }

            // Returns max(w² · max / s², s² / (w² · min)). For areas 4 and 2 with width 3, s = 6,
            // giving max(1, 2) = 2. A zero-area item makes the second term infinite.
            return Math.Max(Math.Pow(width, 2) * maxArea / Math.Pow(sumArea, 2), Math.Pow(sumArea, 2) / (Math.Pow(width, 2) * minArea));
        }

        /// <summary>
        /// Convert from to container.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        internal static Rect ConvertToContainer(Rect rect)
        {
            // Turns the edge form into the container form by subtracting the origin: X=10,
            // Width=110 becomes Width=100.
            return new Rect()
            {
                X = rect.X,
                Y = rect.Y,
                Width = rect.Width - rect.X,
                Height = rect.Height - rect.Y
            };
        }

        /// <summary>
        /// Convert from to rect.
        /// </summary>
        /// <param name="container">The rect value.</param>
        internal static Rect ConvertToRect(Rect container)
        {
            // Inverse of ConvertToContainer: adds the origin back so Width and Height hold the
            // right and bottom edges; a round trip returns the same coordinates.
            return new Rect()
            {
                X = container.X,
                Y = container.Y,
                Width = container.X + container.Width,
                Height = container.Y + container.Height
            };
        }

        /// <summary>
        /// Gets shorted edges.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        internal static double GetShortestEdge(Rect rect)
        {
            // The input is in edge form, so it is converted before the shorter side is taken; edge
            // form X=0, Y=0, Width=300, Height=120 gives 120.
            Rect container = ConvertToContainer(rect);

            return Math.Min(container.Width, container.Height);
        }

        /// <summary>
        /// Cut the area.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        /// <param name="sumVal">The sum values.</param>
        internal static Rect CutArea(Rect rect, double sumVal)
        {
            // Removes a strip of area sumVal and returns the space left over, again in edge form.
            Rect container = ConvertToContainer(rect);

            double stripWidth = 0;
            double rowWidth;

            // The strip is cut from the left when the area is at least as wide as it is tall, so a
            // square is cut vertically; otherwise it is cut from the top.
            if (container.Width >= container.Height)
            {
                // The strip spans the full height, so its width is area over height: container 200
                // x 100 at (0, 0) with sumVal 5000 gives a 50-wide strip and a remainder at X=50,
                // which ConvertToRect returns as X=50, Width=200, Height=100.
                stripWidth = sumVal / container.Height;
                rowWidth = container.Width - stripWidth;
                return ConvertToRect(new Rect()
                {
                    X = container.X + stripWidth,
                    Y = container.Y,
                    Width = rowWidth,
                    Height = container.Height
                });
            }
            else
            {
                // For a taller area the strip spans the full width and its height is area over
                // width; 100 x 200 with sumVal 5000 leaves a remainder starting at Y=50.
                double stripHeight = sumVal / container.Width;
                double rowHeight = container.Height - stripHeight;
                return ConvertToRect(new Rect()
                {
                    X = container.X,
                    Y = container.Y + stripHeight,
                    Width = container.Width,
                    Height = rowHeight
                });
            }
        }


        /// <summary>
        /// Measures the character size.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <param name="style">The style.</param>
        private static SizeInfo GetCharSize(char character, FontSetting style)
        {
            // FontInfo supplies the per-character width table read on a cache miss; a new one is
            // built on every call, even when the cache answers.
            FontInfo fontInfo = new FontInfo();
            // The per-character size cache is shared through a static on the renderer by every
            // instance, so it is a concurrent dictionary, and is created lazily on first use.
            if (TreeMapRenderer.SizePerCharacter == null)
            {
                TreeMapRenderer.SizePerCharacter = new System.Collections.Concurrent.ConcurrentDictionary<string, SizeInfo>();
            }

            // To find the size of a text, every letter in the text is separated and it's size is calculated.Lengthand height is found by iteration.

            string key = character.ToString() + "_" + style.FontWeight + "_" + style.FontStyle + "_" + style.FontFamily;
            // The key holds the character, weight, style and family but not the size, because
            // entries are stored at a reference scale that MeasureTextSize multiplies by fontSize
            // / 100.
            if (!TreeMapRenderer.SizePerCharacter.TryGetValue(key, out SizeInfo charObject))
            {
                // A character missing from the table leaves charSize at 0, so it adds no width.
                fontInfo.Chars.TryGetValue(character, out double charSize);
                // Every character gets the same stored height of 130, which MeasureTextSize turns
                // into 1.3 times the font size.
                TreeMapRenderer.SizePerCharacter[key] = new SizeInfo { Width = charSize * 6.25, Height = 13 * 10d };
                // Reads the entry back so charObject holds what the dictionary now stores.
                TreeMapRenderer.SizePerCharacter.TryGetValue(key, out charObject);
            }

            return charObject;
        }

        /// <summary>
        /// Gets the theme style.
        /// </summary>
        /// <param name="theme">The theme.</param>
        internal static ThemeStyle GetThemeStyle(Syncfusion.Blazor.TreeMap.Theme theme)
        {
            ThemeStyle themeStyle;
            string backGround = string.Empty;
            // Only the dark group in the second switch reads backGround, and of these three values
            // only Bootstrap4Dark's reaches a result, because the TailwindDark and Tailwind3Dark
            // cases set their own background; BootstrapDark, FabricDark and MaterialDark in that
            // group receive the initial value.
            switch (theme)
            {
                case Theme.Bootstrap4Dark:
                    backGround = "#303030";
                    break;

                case Theme.TailwindDark:
                    backGround = "#201F1F";
                    break;
                case Theme.Tailwind3Dark:
                    backGround = "#1A1A1A";
                    break;
            }

            // Matches on the enum member's name through ToString and nameof, so each case label
            // corresponds to exactly one Theme member. Properties that a case does not set keep
            // the values ThemeStyle gives them.
            switch (theme.ToString())
            {
                case nameof(Theme.BootstrapDark):
                case nameof(Theme.FabricDark):
                case nameof(Theme.MaterialDark):
                case nameof(Theme.Bootstrap4Dark):
                    themeStyle = new ThemeStyle() { BackgroundColor = backGround, TitleFontColor = "#FFFFFF", SubTitleFontColor = "#FFFFFF", TooltipFillColor = "#363F4C", TooltipFontColor = "#ffffff", TooltipFontSize = "13px", LegendTitleColor = "#DADADA", LegendTextColor = "#DADADA", FontFamily = "Roboto, Noto, Sans-serif" };
                    break;
                case nameof(Theme.HighContrast):
                    themeStyle = new ThemeStyle() { BackgroundColor = "#000000", TitleFontColor = "#FFFFFF", SubTitleFontColor = "#FFFFFF", TooltipFillColor = "#363F4C", TooltipFontColor = "#ffffff", TooltipFontSize = "13px", LegendTitleColor = "#FFFFFF", LegendTextColor = "#FFFFFF", FontFamily = "Roboto, Noto, Sans-serif" };
                    break;
                case nameof(Theme.Bootstrap4):
                    themeStyle = new ThemeStyle() { BackgroundColor = "#FFFFFF", TitleFontColor = "#212529", SubTitleFontColor = "#212529", TooltipFillColor = "#000000", TooltipFontColor = "#FFFFFF", TooltipFontSize = "13px", TooltipFillOpacity = 1, TooltipTextOpacity = 0.9, LegendTitleColor = "#212529", LegendTextColor = "#212529", FontFamily = "HelveticaNeue-Medium", FontSize = "16", LegendFontSize = "14", LabelFontFamily = "HelveticaNeue" };
                    break;
                case nameof(Theme.Tailwind):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#374151", SubTitleFontColor = "#374151", TooltipFillColor = "#111827", TooltipFontColor = "#F9FAFB", TooltipFontSize = "13px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#374151", LegendTextColor = "#374151", FontFamily = "Inter", FontSize = "14px", LegendFontSize = "12px", LabelFontFamily = "Inter" };
                    break;
                case nameof(Theme.TailwindDark):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#D1D5DB", SubTitleFontColor = "#D1D5DB", TooltipFillColor = "#F9FAFB", TooltipFontColor = "#1F2937", TooltipFontSize = "13px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#D1D5DB", LegendTextColor = "#D1D5DB", FontFamily = "Inter", FontSize = "14px", LegendFontSize = "12px", LabelFontFamily = "Inter" };
                    break;
                case nameof(Theme.Tailwind3):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#111827", SubTitleFontColor = "#111827", TooltipFillColor = "#111827", TooltipFontColor = "#F9FAFB", TooltipFontSize = "12px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#111827", LegendTextColor = "#111827", FontFamily = "Inter", FontSize = "14px", TitleFontWeight = "600", FontWeight = "400", SubTitleFontSize = "12px", LegendFontSize = "12px", LabelFontFamily = "Inter" };
                    break;
                case nameof(Theme.Tailwind3Dark):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#FFFFFF", SubTitleFontColor = "#FFFFFF", TooltipFillColor = "#F9FAFB", TooltipFontColor = "#1F2937", TooltipFontSize = "12px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#FFFFFF", LegendTextColor = "#FFFFFF", FontFamily = "Inter", FontSize = "14px", TitleFontWeight = "600", FontWeight = "400", SubTitleFontSize = "12px", LegendFontSize = "12px", LabelFontFamily = "Inter" };
                    break;
                case nameof(Theme.Bootstrap5):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#212529", SubTitleFontColor = "#212529", TooltipFillColor = "#000000", TooltipFontColor = "#FFFFFF", TooltipFontSize = "12px", TooltipFillOpacity = 0.9, TooltipTextOpacity = 1, LegendTitleColor = "#212529", LegendTextColor = "#212529", FontFamily = "Segoe UI", FontSize = "14px", SubTitleFontSize = "12px", TitleFontWeight = "400", FontWeight = "400", LegendFontSize = "10px", LabelFontFamily = "Segoe UI", LabelFontSize = "10px" };
                    break;
                case nameof(Theme.Bootstrap5Dark):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#DEE2E6", SubTitleFontColor = "#DEE2E6", TooltipFillColor = "#FFFFFF", TooltipFontColor = "#212529", TooltipFontSize = "12px", TooltipFillOpacity = 0.9, TooltipTextOpacity = 1, LegendTitleColor = "#DEE2E6", LegendTextColor = "#DEE2E6", FontFamily = "Segoe UI", FontSize = "14px", SubTitleFontSize = "12px", TitleFontWeight = "400", FontWeight = "400", LegendFontSize = "10px", LabelFontFamily = "Segoe UI", LabelFontSize = "10px" };
                    break;
                case nameof(Theme.Fluent):
                    themeStyle = new ThemeStyle() { BackgroundColor = "rgba(255,255,255, 0.0)", TitleFontColor = "#201F1E", SubTitleFontColor = "#201F1E", TooltipFillColor = "#FFFFFF", TooltipFontColor = "#323130", TooltipFontSize = "13px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#201F1E", LegendTextColor = "#201F1E", FontFamily = "Segoe UI", FontSize = "14px", LegendFontSize = "12px", LabelFontFamily = "Segoe UI" };
                    break;
                case nameof(Theme.FluentDark):
                    themeStyle = new ThemeStyle() { BackgroundColor = "rgba(255,255,255, 0.0)", TitleFontColor = "#F3F2F1", SubTitleFontColor = "#F3F2F1", TooltipFillColor = "#252423", TooltipFontColor = "#F3F2F1", TooltipFontSize = "13px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#F3F2F1", LegendTextColor = "#F3F2F1", FontFamily = "Segoe UI", FontSize = "14px", LegendFontSize = "12px", LabelFontFamily = "Segoe UI" };
                    break;
                case nameof(Theme.Fluent2):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#242424", SubTitleFontColor = "#242424", TooltipFillColor = "#FFFFFF", TooltipFontColor = "#242424", TooltipFontSize = "12px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#242424", LegendTextColor = "#242424", FontFamily = "Segoe UI", FontSize = "14px", SubTitleFontSize = "12px", TitleFontWeight = "600", FontWeight = "400", LegendFontSize = "12px", LabelFontFamily = "Segoe UI", LabelFontSize = "10px" };
                    break;
                case nameof(Theme.Fluent2Dark):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#FFFFFF", SubTitleFontColor = "#FFFFFF", TooltipFillColor = "#292929", TooltipFontColor = "#FFFFFF", TooltipFontSize = "12px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#FFFFFF", LegendTextColor = "#FFFFFF", FontFamily = "Segoe UI", FontSize = "14px", SubTitleFontSize = "12px", TitleFontWeight = "600", FontWeight = "400", LegendFontSize = "12px", LabelFontFamily = "Segoe UI", LabelFontSize = "10px" };
                    break;
                case nameof(Theme.Fluent2HighContrast):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#FFFFFF", SubTitleFontColor = "#FFFFFF", TooltipFillColor = "#000", TooltipFontColor = "#FFFFFF", TooltipFontSize = "12px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#FFFFFF", LegendTextColor = "#FFFFFF", FontFamily = "Segoe UI", FontSize = "14px", SubTitleFontSize = "12px", TitleFontWeight = "600", FontWeight = "400", LegendFontSize = "12px", LabelFontFamily = "Segoe UI", LabelFontSize = "10px", LegendBorderColor = "#FFF", LegendBorderWidth = 1, TooltipBorderColor = "#FFF", TooltipBorderWidth = 1 };
                    break;
                case nameof(Theme.Material3):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#1C1B1F", SubTitleFontColor = "#1C1B1F", TooltipFillColor = "#313033", TooltipFontColor = "#F4EFF4", TooltipFontSize = "14px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#1C1B1F", LegendTextColor = "#49454E", FontFamily = "Roboto", FontSize = "16px", SubTitleFontSize = "14px", LegendFontSize = "12px", TitleFontWeight = "500", FontWeight = "400", LabelFontFamily = "Roboto" };
                    break;
                case nameof(Theme.Material3Dark):
                    themeStyle = new ThemeStyle() { BackgroundColor = "transparent", TitleFontColor = "#E6E1E5", SubTitleFontColor = "#E6E1E5", TooltipFillColor = "#E6E1E5", TooltipFontColor = "#313033", TooltipFontSize = "14px", TooltipFillOpacity = 1, TooltipTextOpacity = 1, LegendTitleColor = "#E6E1E5", LegendTextColor = "#CAC4D0", FontFamily = "Roboto", SubTitleFontSize = "14px", FontSize = "16px", LegendFontSize = "12px", TitleFontWeight = "500", FontWeight = "400", LabelFontFamily = "Roboto" };
                    break;
                default:
                    // Default palette for every theme not named in the cases above.
                    themeStyle = new ThemeStyle() { BackgroundColor = "#FFFFFF", TitleFontColor = "#424242", SubTitleFontColor = "#424242", TooltipFillColor = "#363F4C", TooltipFontColor = "#ffffff", TooltipFontSize = "13px", LegendTitleColor = "#353535", LegendTextColor = "#353535", FontFamily = "Roboto, Noto, Sans-serif" };
                    break;
            }

            return themeStyle;
        }

        /// <summary>
        /// To remaining text.
        /// </summary>
        /// <param name="width">width of the measure text size.</param>
        /// <param name="text">Collections of text.</param>
        /// <param name="textStyle">The style of the text.</param>
        internal string TrimText(double width, string text, FontSetting textStyle)
        {
            // Returns the text unchanged when it already fits; otherwise it drops characters from
            // the end one at a time, appending "..." until the result fits.
            if (this.MeasureTextSize(text, textStyle).Width > width)
            {
                for (int x = text.Length - 1; x >= 0; x--)
                {
                    string measuredValue = text.Substring(0, x) + "...";
                    // At x = 0 the candidate is just "..." (length 3), so the length test ends the
                    // loop there at the latest, and a label with no room for even one character
                    // plus the ellipsis becomes a single space. For "Canada" the candidates are
                    // "Canad...", "Cana..." and so on.
                    if (this.MeasureTextSize(measuredValue, textStyle).Width <= width || measuredValue.Length < 4)
                    {
                        if (measuredValue.Length < 4)
                        {
                            measuredValue = " ";
                        }

                        return measuredValue;
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Measures the size of the text and gives the Width and Height of a text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="style">The text style</param>
        internal SizeInfo MeasureTextSize(string text, FontSetting style)
        {
            // Width is the sum of the cached character widths and height is the tallest character,
            // both scaled by fontSize / 100. Two characters of stored width 50 at size 12 give
            // width 12 and height 15.6.
            double width = 0, height = 0;
            // SizeConverter strips "px" or "%", and double.Parse then uses the current culture; an
            // empty Size produces an empty string, which throws FormatException.
            double fontSize = double.Parse(this.SizeConverter(style.Size));

            // The null-conditional length makes the test false for a null text, so null measures
            // as zero width and height.
            for (int i = 0; i < text?.Length; i++)
            {
                SizeInfo charSize = GetCharSize(text[i], style);
                width += charSize.Width;
                height = Math.Max(charSize.Height, height);
            }

            return new SizeInfo
            {
                Width = width * fontSize / 100,
                Height = height * fontSize / 100
            };
        }

        /// <summary>
        /// Used to wrap the word based upon their width and returns the wrapped collection.
        /// </summary>
        /// <param name="maxWidth">The size of the width.</param>
        /// <param name="text">The text value.</param>
        /// <param name="textStyle">The style of the text.</param>
        private List<string> WordWrap(double maxWidth, string text, FontSetting textStyle)
        {
            // Greedy word wrap: words split on single spaces collect into a line while the line
            // measures narrower than maxWidth, and each finished line is passed through TrimText.
            // "North America Region" with room for two words gives "North America" and "Region".
            string[] words = text.Split(SPACE);
            string appendedWords = string.Empty;
            string currentWord = string.Empty;
            List<string> wrappedText = new List<string>();
            for (int i = 0; i < words.Length; i++)
            {
                currentWord = words[i];
                // The fit test uses a strict less-than and measures the buffer and the next word
                // joined without the separating space, which is inserted between them only after
                // the test passes.
                if (this.MeasureTextSize(appendedWords + currentWord, textStyle).Width < maxWidth)
                {
                    appendedWords += (string.IsNullOrEmpty(appendedWords) ? string.Empty : SPACE) + currentWord;
                    // The last word is emitted here because nothing after the loop flushes the
                    // buffer.
                    if (i == words.Length - 1)
                    {
                        wrappedText.Add(this.TrimText(maxWidth, appendedWords, textStyle));
                    }
                }
                else if (!string.IsNullOrEmpty(appendedWords))
                {
                    // The word does not fit after a non-empty buffer, so the buffer is emitted as
                    // a line and the word starts the next one; if it is the last word it is
                    // emitted too.
                    wrappedText.Add(this.TrimText(maxWidth, appendedWords, textStyle));
                    appendedWords = currentWord;
                    if (i == words.Length - 1)
                    {
                        wrappedText.Add(this.TrimText(maxWidth, appendedWords, textStyle));
                    }
                }
                else
                {
                    // A single word too wide for an empty line is emitted on its own, trimmed, and
                    // the buffer stays empty.
                    wrappedText.Add(this.TrimText(maxWidth, currentWord, textStyle));
                    appendedWords = string.Empty;
                    if (i == words.Length - 1)
                    {
                        wrappedText.Add(this.TrimText(maxWidth, appendedWords, textStyle));
                    }
                }
            }

            return wrappedText;
        }

        /// <summary>
        /// To wrap the text easily in the Smart mode.
        /// </summary>
        /// <param name="maxWidth">The max width value.</param>
        /// <param name="text">The text collections.</param>
        /// <param name="textStyle">The text style.</param>
        private List<string> TextWrap(double maxWidth, string text, FontSetting textStyle)
        {
            // Text that fits is returned as one line; otherwise it is broken by characters, with
            // no regard for word boundaries.
            if (maxWidth >= this.MeasureTextSize(text, textStyle).Width)
            {
                return new List<string>() { text };
            }

            List<string> result = new List<string>();
            int start = 0, end = text.Length;

            // For each line, i shrinks from the end of the text until text[start..i) fits; that
            // piece is taken, and i is reset so that the next search starts from the full
            // remainder. With room for three characters, "ABCDEFG" becomes "ABC", "DEF", "G".
            for (int i = text.Length; i > start; i--)
            {
                string subString = text.Substring(start, i - start);
                if (this.MeasureTextSize(subString, textStyle).Width <= maxWidth)
                {
                    result.Add(subString);
                    start = start + subString.Length;
                    if (end == start)
                    {
                        return result;
                    }
                    else
                    {
                        // end + 1 becomes end after the loop's decrement, so the next search tries
                        // the whole rest of the text first.
                        i = end + 1;
                    }
                }
            }

            // Reached only when not even one character fits at start; the characters from that
            // point on are left out of the result.
            return result;
        }

        /// <summary>
        /// To hide the wrapped text.
        /// </summary>
        /// <param name="maxWidth">The max of the width.</param>
        /// <param name="height">The height.</param>
        /// <param name="text">The text value.</param>
        /// <param name="textStyle">The text style</param>
        private List<string> Hide(double maxWidth, double height, string text, FontSetting textStyle)
        {
            // All or nothing: the text is kept whole if it fits in both directions and otherwise
            // becomes a single space, and the list always has exactly one entry.
            SizeInfo textSize = this.MeasureTextSize(text, textStyle);
            return new List<string>() { textSize.Width > maxWidth || textSize.Height > height ? " " : text };
        }

        /// <summary>
        /// Used to wrap the text within treemap leaf nodes.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        /// <param name="text">The text collections.</param>
        /// <param name="alignment">The alignment</param>
        /// <param name="textStyle">The text style.</param>
        internal List<string> LabelInterSectAction(Rect rect, string text, LabelAlignment alignment, FontSetting textStyle)
        {
            // Every mode measures against rect.Width - 10, and Trim gets 3 more: a 100-wide rect
            // allows 90 for Hide and both wraps, and 93 for Trim. Only Hide also checks
            // rect.Height. Any alignment other than the three tested falls through to character
            // wrapping.
            if (alignment == LabelAlignment.Hide)
            {
                return this.Hide(rect.Width - 10, rect.Height, text, textStyle);
            }
            else if (alignment == LabelAlignment.Trim)
            {
                return new List<string>() { this.TrimText(rect.Width - 10 + 3, text, textStyle) };
            }
            else if (alignment == LabelAlignment.WrapByWord)
            {
                return this.WordWrap(rect.Width - 10, text, textStyle);
            }
            else
            {
                return this.TextWrap(rect.Width - 10, text, textStyle);
            }
        }

        /// <summary>
        /// To find the legend shapes.
        /// </summary>
        /// <param name="legendItem">The legend settings.</param>
        /// <param name="location">The rect value.</param>
        /// <param name="shapeWidth">The width value.</param>
        /// <param name="shapeHeight">The height.</param>
        /// <param name="shape">The shapes of the legend.</param>
        internal void DrawSymbol(LegendInfo legendItem, Rect location, double shapeWidth, double shapeHeight, LegendShape shape)
        {
            // location is the symbol's centre and x is its left edge. Coordinates are written with
            // the invariant culture, so every number uses '.' as the decimal separator whatever
            // the thread culture.
            double x = location.X + -shapeWidth / 2;
            switch (shape)
            {
                // A circle is described by its centre and radii rather than by a path.
                case LegendShape.Circle:
                    legendItem.RX = shapeWidth / 2;
                    legendItem.RY = shapeHeight / 2;
                    legendItem.CX = location.X;
                    legendItem.CY = location.Y;
                    break;

                case LegendShape.VerticalLine:
                    legendItem.Path = " M " + location.X.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture) + string.Empty;
                    break;

                case LegendShape.Diamond:
                    legendItem.Path = " M " + x.ToString(this.culture) + " " + location.Y.ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + location.Y.ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + x.ToString(this.culture) + " " + location.Y.ToString(this.culture) + " z";
                    break;

                case LegendShape.Rectangle:
                    // Traces the four corners clockwise from the top-left: centre (50, 20) with
                    // size 10 gives M 45 15, L 55 15, L 55 25, L 45 25, and back to 45 15.
                    legendItem.Path = " M " + x.ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + x.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + x.ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture) + " z";
                    break;

                case LegendShape.Triangle:
                    // Apex at the top centre, with the base along the bottom edge.
                    legendItem.Path = " M " + x.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + x.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " z";
                    break;

                case LegendShape.InvertedTriangle:
                    // Starts at the top-right, runs down to the bottom centre and then across to
                    // the top-left, so the apex points down.
                    legendItem.Path = " M " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + (location.Y - shapeHeight / 2).ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + (location.X - shapeWidth / 2).ToString(this.culture) + " " + (location.Y - shapeHeight / 2).ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + (location.Y - shapeHeight / 2).ToString(this.culture) + " z";
                    break;

                case LegendShape.Pentagon:
                    string element = string.Empty;
                    // Six iterations for five vertices: j = 5 is 360 degrees and repeats the first
                    // point. Multiplying by π/180 turns j * 72 degrees into radians. The radius is
                    // shapeWidth / 2 in both directions, so shapeHeight is not used, and the first
                    // vertex lies to the right of the centre.
                    for (int j = 0; j <= 5; j++)
                    {
                        double pentX = shapeWidth / 2 * Math.Cos(0.017453292519943295 * (j * 72));
                        double pentY = shapeWidth / 2 * Math.Sin(0.017453292519943295 * (j * 72));
                        if (j == 0)
                        {
                            element = " M " + (location.X + pentX).ToString(this.culture) + " " + (location.Y + pentY).ToString(this.culture) + " ";
                        }
                        else
                        {
                            element = element + " L " + (location.X + pentX).ToString(this.culture) + " " + (location.Y + pentY).ToString(this.culture) + " ";
                        }
                    }

                    legendItem.Path = element + "Z";
                    break;

                case LegendShape.Star:
                    // Five points are joined in one stroke order that returns to the first, so the
                    // path crosses itself to draw the star.
                    legendItem.Path = " M " + (location.X + (shapeWidth / 3)).ToString(this.culture) + " " + (location.Y - shapeHeight / 2).ToString(this.culture) + " L " + (location.X - shapeWidth / 2).ToString(this.culture) + " " + (location.Y + shapeHeight / 6).ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + (location.Y + shapeHeight / 6).ToString(this.culture) + " L " + (location.X - (shapeWidth / 3)).ToString(this.culture) + " " + (location.Y - shapeHeight / 2).ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + (location.X + (shapeWidth / 3)).ToString(this.culture) + " " + (location.Y - shapeHeight / 2).ToString(this.culture) + " Z";
                    break;

                case LegendShape.Cross:
                    // Two separate subpaths, each starting with M, draw the horizontal and
                    // vertical bars, and the path is left open.
                    legendItem.Path = " M " + x.ToString(this.culture) + " " + location.Y.ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + location.Y.ToString(this.culture) + " M " + location.X.ToString(this.culture) + " " + (location.Y + shapeHeight / 2).ToString(this.culture) + " L " + location.X.ToString(this.culture) + " " + (location.Y + -shapeHeight / 2).ToString(this.culture);
                    break;

                case LegendShape.HorizontalLine:
                    legendItem.Path = " M " + x.ToString(this.culture) + " " + location.Y.ToString(this.culture) + " L " + (location.X + shapeWidth / 2).ToString(this.culture) + " " + location.Y.ToString(this.culture);
                    break;

                case LegendShape.Image:
                    // The image box is placed with its top-left corner half a size up and to the
                    // left of the centre.
                    legendItem.ShapeLocation = new Rect
                    {
                        X = location.X - shapeWidth / 2,
                        Y = location.Y - shapeHeight / 2,
                        Height = shapeHeight,
                        Width = shapeWidth,
                    };

                    // Unlike the other shapes this reads the TreeMap, so LegendSettings must be
                    // set whenever Image is used.
                    legendItem.ImageUrl = parent!.LegendSettings!.ImageUrl;
                    break;
            }
        }

        /// <summary>
        /// To draw the interactive pointer.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        internal string DrawInteractivePointer(Rect rect)
        {
            // Auto orientation becomes horizontal for Top, Bottom or Auto positions and vertical
            // for all others.
            var orientation = parent!.LegendSettings!.Orientation == LegendOrientation.Auto ? (parent!.LegendSettings.Position == LegendPosition.Top || parent!.LegendSettings.Position == LegendPosition.Bottom || parent!.LegendSettings.Position == LegendPosition.Auto ? LegendOrientation.Horizontal : LegendOrientation.Vertical) : parent!.LegendSettings.Orientation;
            // When the legend position has been changed automatically, the pointer is drawn
            // horizontally regardless of the configured orientation.
            orientation = parent.TreeMapLegend!.IsPositionAutoChanged ? LegendOrientation.Horizontal : orientation;
            double xValue = 0, yValue = 0; string element = string.Empty;

            // Each pointer is a triangle 20 wide and 10 deep with its tip on an edge of the rect.
            // Horizontal without inversion puts the tip at the top centre and the base above it,
            // so X=100, Y=40, Width=20 gives the points (110, 40), (100, 30) and (120, 30).
            if (orientation == LegendOrientation.Horizontal)
            {
                if (!parent.LegendSettings!.InvertedPointer)
                {
                    xValue = rect.X + rect.Width / 2;
                    yValue = rect.Y;
                    element = " M " + xValue.ToString(this.culture) + " " + yValue.ToString(this.culture) + " L " + (xValue - 10).ToString(this.culture) + " " + (yValue - 10).ToString(this.culture) + " L " + (xValue + 10).ToString(this.culture) + " " + (yValue - 10).ToString(this.culture) + " Z ";
                }
                else
                {
                    // Inverted: the tip is on the bottom edge and the base lies below it.
                    xValue = rect.X + rect.Width / 2;
                    yValue = rect.Y + rect.Height;
                    element = " M " + xValue.ToString(this.culture) + " " + yValue.ToString(this.culture) + " L " + (xValue - 10).ToString(this.culture) + " " + (yValue + 10).ToString(this.culture) + " L " + (xValue + 10).ToString(this.culture) + " " + (yValue + 10).ToString(this.culture) + " Z ";
                }
            }
            else
            {
                if (!parent.LegendSettings!.InvertedPointer)
                {
                    // Vertical: the tip is on the right edge with the base 10 to the right; when
                    // inverted, the tip is on the left edge with the base to the left.
                    xValue = rect.X + rect.Width;
                    yValue = rect.Y + rect.Height / 2;
                    element = " M " + xValue.ToString(this.culture) + " " + yValue.ToString(this.culture) + " L " + (xValue + 10).ToString(this.culture) + " " + (yValue - 10).ToString(this.culture) + " L " + (xValue + 10).ToString(this.culture) + " " + (yValue + 10).ToString(this.culture) + " z ";
                }
                else
                {
                    xValue = rect.X;
                    yValue = rect.Y + rect.Height / 2;
                    element = " M " + xValue.ToString(this.culture) + " " + yValue.ToString(this.culture) + " L " + (xValue - 10).ToString(this.culture) + " " + (yValue - 10).ToString(this.culture) + " L " + (xValue - 10).ToString(this.culture) + " " + (yValue + 10).ToString(this.culture) + " z ";
                }
            }

            return element;
        }

        /// <summary>
        /// To get the legend location.
        /// </summary>
        /// <param name="width">The width of the legend.</param>
        /// <param name="height">The height of the legend.</param>
        internal Rect GetLegendAlignment(double width, double height)
        {
            TreeMapRenderer? renderer = parent!.Renderer;
            // Auto resolves to Right when the available size is wider than it is tall, and to
            // Bottom otherwise, so legendPos is never Auto after this line.
            LegendPosition legendPos = parent.LegendSettings!.Position.Equals(LegendPosition.Auto) ? renderer!.AvailableSize.Width > renderer.AvailableSize.Height ? LegendPosition.Right : LegendPosition.Bottom : parent.LegendSettings.Position;
            double x = 0;
            double y = 0;
            // TotalRect starts each call as a copy of AreaRect and is then shrunk to make room for
            // the legend, so calling again does not shrink it twice.
            renderer!.TotalRect = new Rect
            {
                X = renderer.AreaRect!.X,
                Y = renderer.AreaRect.Y,
                Height = renderer.AreaRect.Height,
                Width = renderer.AreaRect.Width
            };
            if (legendPos == LegendPosition.Float)
            {
                // A floating legend uses its configured location, or (0, 0) when none is set, and
                // leaves TotalRect equal to the area.
                return parent.LegendSettings.Location != null ? new Rect() { X = parent.LegendSettings.Location.X, Y = parent.LegendSettings.Location.Y } : new Rect();
            }
            else
            {
                if (legendPos == LegendPosition.Auto || legendPos == LegendPosition.Top || legendPos == LegendPosition.Bottom)
                {
                    // Top and Bottom take the legend height from the area and centre the legend
                    // horizontally. With area Y=50, Height=400 and legend height 40, Bottom puts
                    // the legend at y = 50 + 360 + 10 = 420; Top puts it at 50 and moves the area
                    // down to Y=100, and both leave an area height of 360.
                    renderer.TotalRect.Height = renderer.AreaRect.Height - height;
                    x = (renderer.AvailableSize.Width / 2) - (width / 2);
                    y = legendPos.Equals(LegendPosition.Top) ? renderer.AreaRect.Y : renderer.AreaRect.Y + renderer.TotalRect.Height + 10;
                    renderer.TotalRect.Y = legendPos.Equals(LegendPosition.Top) ? renderer.AreaRect.Y + height + 10 : renderer.AreaRect.Y;
                }
                else if (legendPos == LegendPosition.Left || legendPos == LegendPosition.Right)
                {
                    // Left and Right take the legend width from the area and centre the legend
                    // vertically. Left moves the area right by width + 10, while Right places the
                    // legend at the area's new right edge and shifts the area 10 to the left.
                    renderer.TotalRect.Width = renderer.AreaRect.Width - width;
                    x = legendPos.Equals(LegendPosition.Left) ? renderer.AreaRect.X : renderer.AreaRect.X + renderer.TotalRect.Width;
                    y = (renderer.AvailableSize.Height / 2) - (height / 2);
                    renderer.TotalRect.X = legendPos.Equals(LegendPosition.Left) ? renderer.AreaRect.X + 10 + width : renderer.AreaRect.X - 10;
                }

                // Near aligns to the start of the remaining area. Far aligns to the far side of
                // the available size, less the right or bottom margin, or less 10 when no margin
                // is set. Any other alignment keeps the centred value.
                switch (parent.LegendSettings.Alignment)
                {
                    case Alignment.Near:
                        if (legendPos.Equals(LegendPosition.Top) || legendPos.Equals(LegendPosition.Bottom))
                        {
                            x = renderer.TotalRect.X;
                        }
                        else
                        {
                            y = renderer.TotalRect.Y;
                        }

                        break;
                    case Alignment.Far:
                        if (legendPos.Equals(LegendPosition.Top) || legendPos.Equals(LegendPosition.Bottom))
                        {
                            x = renderer.AvailableSize.Width - width - (parent.Margin != null ? parent.Margin.Right : 10);
                        }
                        else
                        {
                            y = renderer.AvailableSize.Height - height - (parent.Margin != null ? parent.Margin.Bottom : 10);
                        }

                        break;
                }

                // Only X and Y are set in the returned rect.
                return new Rect() { X = x, Y = y };
            }
        }

        internal string TextFormatter(string format, IDictionary<string, object> data)
        {
            // Replaces every "${key}" in the format with that key's value, formatted with the
            // invariant culture; splitting on the placeholder and joining with the value
            // substitutes all occurrences at once. "${Country}: ${Value}" with Country = "India"
            // and Value = 5 gives "India: 5".
            if (!string.IsNullOrEmpty(format))
            {
                foreach (var key in data.Keys)
                {
                    // A format without this placeholder splits into one piece and is skipped. Keys
                    // are processed in dictionary order, so text inserted for one key can be
                    // matched by a later key's placeholder.
                    string[] a = format.Split("${" + key + "}");
                    if (a.Length > 1)
                    {
                        // When the TreeMap has a number format, each value goes through
                        // FormatValue, which changes only values that parse as numbers.
                        format = string.IsNullOrEmpty(parent!.Format) ? string.Join(string.Format(this.culture, "{0}", data[key]), a) : string.Join(this.FormatValue(string.Format(this.culture, "{0}", data[key])), a);
                    }
                }
            }

            return format;
        }

        internal string FormatValue(string keyValue)
        {
            string value = string.Empty;
            double result;
            // double.TryParse here takes no format provider, so it parses with the current
            // culture.
            if (double.TryParse(keyValue, out result) && !string.IsNullOrEmpty(parent!.Format))
            {
                try
                {
                    // Any exception from the formatter falls back to the raw text instead of
                    // propagating.
                    value = Intl.GetNumericFormat(result, parent.Format, null);
                }
                catch
                {
                    value = keyValue;
                }
            }
            else
            {
                value = keyValue;
            }

            return value;
        }
							
        /// <summary>
        /// To find the data contained in the selected level.
        /// </summary>
        /// <param name="split">The split value.</param>
        /// <param name="levelOrderName">The level order name.</param>
        /// <param name="dataInfo">the data source.</param>
        internal bool IsContainsData(string[] split, string levelOrderName, IDictionary<string, object> dataInfo)
        {
            // Walks the path segments in split, reading at each depth i the field named by level
            // i's GroupPath; past the configured levels it reads the leaf LabelPath, or
            // WeightValuePath when no label path is set. Matching values are joined with '#' after
            // every matched segment except the one at the last index, and the method succeeds as
            // soon as the join equals levelOrderName. For split ["Asia", "India"] with matching
            // data the join goes "Asia#" and then "Asia#India".
            string innerLevel = string.Empty;
            for (int i = 0; i < split.Length; i++)
            {
                string levelPath = parent!.Levels != null && (parent.Levels.Count - 1) >= i ? parent.Levels[i].GroupPath : parent!.LeafItemSettings!= null && !string.IsNullOrEmpty(parent.LeafItemSettings.LabelPath) ? parent!.LeafItemSettings!.LabelPath : parent!.WeightValuePath;
                // A missing field leaves levelValue null, which formats as an empty string for the
                // comparison.
                dataInfo.TryGetValue(levelPath!, out object? levelValue);
                // A segment that does not match is skipped without clearing what has been joined
                // so far.
                if (split[i].Equals(string.Format(this.culture, "{0}", levelValue), comparison))
                {
                    innerLevel = innerLevel + string.Format(this.culture, "{0}", levelValue) + (i == split.Length - 1 ? string.Empty : "#");
                    if (innerLevel == levelOrderName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
																
        /// <summary>
        ///  To find the label location.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        /// <param name="position">The position of the text.</param>
        /// <param name="labelSize">The size of the text.</param>
        /// <param name="type">The type of the text.</param>
        /// <param name="trim">The text value.</param>
        internal Rect FindLabelLocation(Rect rect, string position, SizeInfo labelSize, string type, bool trim)
        {
            // X depends on position. Text containing "Left" sits 5 in from the left edge, text
            // containing neither "Left" nor "Right" is centred, and otherwise the label's right
            // side sits 1 from the right edge when trim is set and 5 when it is not. Left is
            // tested first, so a position naming both counts as Left. Template labels treat Width
            // as the right edge and are offset by AreaRect.X before Math.Abs is applied. Rect (10,
            // 20, 100, 60) with a 40-wide centred label gives X = 10 + 50 - 20 = 40.
            Rect alignment = new Rect();
            alignment.X = Math.Abs(((type == "Template") ? parent!.Renderer!.AreaRect!.X : 0) - (
                position.Contains("Left", comparison) ? (rect.X + 5) :
                !position.Contains("Right", comparison) ? type == "Template" ? rect.X + (rect.Width - rect.X) / 2 : rect.X + (rect.Width / 2 - labelSize.Width / 2) :
                (type == "Template") ? (rect.X + (rect.Width - rect.X)) : (rect.X + rect.Width - labelSize.Width - ((position.Contains("Right", comparison) && (trim != false)) ? 1 : 5)))
            );


            // With drill-down enabled and a bottom-first rendering direction, the label is placed
            // near the rect's bottom regardless of position.
            if (parent!.EnableDrillDown && ((parent.RenderDirection == RenderingMode.BottomLeftTopRight) || (parent.RenderDirection == RenderingMode.BottomRightTopLeft)))
            {
                alignment.Y = Math.Abs(rect.Y + rect.Height - labelSize.Height + 5);
            }
            else
            {
                // Otherwise "Top" gives rect.Y plus the label height, "Bottom" gives the bottom
                // less half the label height, and anything else gives the middle plus a quarter of
                // the label height; templates use rect.Y, the midpoint, and Height as an edge.
                // Continuing the example with a 16-high centred label, Y = 20 + 30 + 4 = 54.
                alignment.Y = Math.Abs(((type == "Template") ? parent!.Renderer!.AreaRect!.Y : 0) - (
                    position.Contains("Top", comparison) ? (
                        (type == "Template") ? rect.Y : (rect.Y + labelSize.Height)) :
                        !position.Contains("Bottom", comparison) ? (
                            (type == "Template") ? rect.Y + (rect.Height - rect.Y) / 2 : (rect.Y + (rect.Height / 2) + (labelSize.Height / 4))) :
                            (type == "Template") ? (rect.Y + (rect.Height - rect.Y)) : (rect.Y + rect.Height - (labelSize.Height / 2))
                ));
            }

            return alignment;
        }

        /// <summary>
        /// To find the color map value.
        /// </summary>
        /// <param name="colorMapping">The colorMapping setting.</param>
        /// <param name="equalValue">The equal value.</param>
        /// <param name="mapValue">The map value.</param>
        internal ItemColor ColorMap(List<ColorMappingSetting> colorMapping, string? equalValue, string? mapValue)
        {
            var fillColor = new List<string>();
            string fill = string.Empty;
            // A mapValue that is not a number, including null, is compared against the ranges as
            // 0.
            double value = double.TryParse(mapValue, out value) ? value : 0;
            double opacity = 1;

            // To find color map
            if (string.IsNullOrEmpty(equalValue) && string.IsNullOrEmpty(mapValue) && value.Equals(double.NaN))
            {
                return null!;
            }

            // Each mapping is one of three kinds: range plus value, range or value alone, or a
            // default with neither and both opacities at -1. fill is not cleared between mappings,
            // so a mapping that does not match keeps the earlier color, and a later match
            // overwrites an earlier one: with [0-50 red, 50-100 blue] and value 50 the result is
            // blue. colorMapping must not be null.
            for (int j = 0; j < colorMapping!.Count; j++)
            {
                bool isEquals = false;
                double? end = colorMapping[j].EndRange;
                double? start = colorMapping[j].StartRange;

                // To find fill color based on the range of leaf node value.
                if (start != null && end != null && !string.IsNullOrEmpty(colorMapping[j].MapValue))
                {
                    // This kind needs both the range and the value to match. isEquals is then
                    // always true, so the first color is used and no gradient is computed.
                    // equalValue is dereferenced once the range test passes, so a null equalValue
                    // throws NullReferenceException.
                    if (value >= start && end >= value && equalValue!.Equals(colorMapping[j].MapValue, comparison))
                    {
                        isEquals = true;
                        if (colorMapping[j].Color.Count > 1)
                        {
                            fill = !isEquals ? this.ColorCollections(colorMapping[j], value) : colorMapping[j].Color.FirstOrDefault();
                        }
                        else
                        {
                            fill = colorMapping[j].Color.FirstOrDefault();
                        }
                    }
                }
                else if ((start != null && end != null) || !string.IsNullOrEmpty(colorMapping[j].MapValue))
                {
                    // A range-only mapping matches on the value alone, because comparisons with
                    // null bounds are false. When the range test fails, equalValue is dereferenced
                    // and a null throws here. A match on the value picks the first color, while a
                    // range match with several colors interpolates through ColorCollections.
                    if ((value >= start && end >= value) || (equalValue!.Equals(colorMapping[j].MapValue, comparison)))
                    {
                        if (equalValue!.Equals(colorMapping[j].MapValue, comparison))
                        {
                            isEquals = true;
                        }

                        if (colorMapping[j].Color.Count > 1)
                        {
                            fill = !isEquals ? this.ColorCollections(colorMapping[j], value) : colorMapping[j].Color.FirstOrDefault();
                        }
                        else
                        {
                            fill = colorMapping[j].Color.FirstOrDefault();
                        }
                    }
                }

                // Opacity is recomputed on a range or equal-value hit only after some color has
                // been found and both opacity bounds are set, so the last such mapping decides it;
                // otherwise it stays 1.
                if ((value >= start && value <= end) || mapValue == equalValue)
                {
                    if (!string.IsNullOrEmpty(fill) && colorMapping[j].MinOpacity != -1 && colorMapping[j].MaxOpacity != -1)
                    {
                        opacity = DeSaturationColor(colorMapping[j], value);
                    }
                }

                // A default mapping applies only while no earlier mapping has produced a color.
                if (string.IsNullOrEmpty(fill) && colorMapping[j].StartRange == null && colorMapping[j].EndRange == null && string.IsNullOrEmpty(colorMapping[j].MapValue) && colorMapping[j].MinOpacity == -1 && colorMapping[j].MaxOpacity == -1)
                {
                    fill = colorMapping[j].Color.FirstOrDefault();
                }

                fillColor.Add(fill);
            }

            // Scans from the end and stops at the first non-empty entry by setting k to -1. If
            // every entry is empty, the loop leaves fill as the first entry; with no mappings,
            // fill stays string.Empty.
            for (int k = fillColor.Count - 1; k >= 0; k--)
            {
                fill = fillColor[k];
                k = !string.IsNullOrEmpty(fill) ? -1 : k;
            }

            return new ItemColor
            {
                Fill = fill,
                Opacity = opacity,
            };
        }

        /// <summary>
        /// To find the color collection.
        /// </summary>
        /// <param name="colorMapping">The color mapping setting.</param>
        /// <param name="rangeValue">The range value.</param>
        private string ColorCollections(ColorMappingSetting colorMapping, double rangeValue)
        {
            // Delegates directly to GetColorValue.
            return this.GetColorValue(colorMapping, rangeValue);
        }

        /// <summary>
        /// To get the color value.
        /// </summary>
        /// <param name="colorMapping">The color range.</param>
        /// <param name="rangeValue">The range value.</param>
        private string GetColorValue(ColorMappingSetting colorMapping, double rangeValue)
        {
            string fillColor = string.Empty;

            // Checks any one of start or end range is equal to the value
            if (rangeValue == colorMapping.StartRange)
            {
                // A value exactly at StartRange takes the first color and one exactly at EndRange
                // takes the last, with no interpolation.
                fillColor = colorMapping.Color.FirstOrDefault();
            }
            else if (rangeValue == colorMapping.EndRange)
            {
                fillColor = colorMapping.Color.LastOrDefault();
            }
            else
            {
                // Values between the bounds are interpolated and come back as a lowercase hex
                // string from RgbToHex.
                var gradientColor = this.GetGradientColor(colorMapping, rangeValue);
                fillColor = RgbToHex(gradientColor.R, gradientColor.G, gradientColor.B);
            }

            return fillColor;
        }

        /// <summary>
        /// To get the gradient color for colorRange mapping
        /// </summary>
        /// <param name="colorMap">The color map setting.</param>
        /// <param name="rangeValue">The range value.</param>
        private Color GetGradientColor(ColorMappingSetting colorMap, double rangeValue)
        {
            // Both bounds must be set, because casting a null nullable double throws
            // InvalidOperationException.
            double start = (double)colorMap.StartRange!;
            double end = (double)colorMap.EndRange!;
            double diff = end - start;
            // middlePer starts as the value's fraction of the whole range and is used unchanged
            // when there are only two colors: range 0-100 with value 25 gives 0.25.
            double middlePer = (rangeValue - start) / diff;
            // Colors not written as '#' hex are resolved by name with Color.FromName and converted
            // through HexConverter, so names and hex strings can be mixed in one list.
            string startColorValue = colorMap.Color.FirstOrDefault()!.StartsWith("#", comparison) ? colorMap.Color.FirstOrDefault()! : HexConverter(Color.FromName(colorMap.Color.FirstOrDefault()!));
            string endColorValue = colorMap.Color.LastOrDefault()!.StartsWith("#", comparison) ? colorMap.Color.LastOrDefault()! : HexConverter(Color.FromName(colorMap.Color.LastOrDefault()!));
            if (colorMap.Color.Count > 2)
            {
                // With more than two colors, the inner colors become stops spaced evenly across
                // the range: colors [A, B, C] over 0-100 give divide 50 and one stop, B, at 50.
                double divide = diff / (colorMap.Color.Count - 1);
                List<ColorInfo> colorRange = new List<ColorInfo>();
                for (int k = 1; k < colorMap.Color.Count - 1; k++)
                {
                    double rangeValues;
                    double changedRange = k * divide;
                    rangeValues = start + changedRange;
                    colorRange.Add(new ColorInfo { Range = rangeValues, Color = colorMap.Color[k] });
                }

                for (int a = 0; a < colorRange.Count; a++)
                {
                    string gradColor = colorRange[a].Color.StartsWith("#", comparison) ? colorRange[a].Color : HexConverter(Color.FromName(colorRange[a].Color));
                    // middlePer is recomputed as the value's position relative to this stop, in
                    // units of divide.
                    middlePer = rangeValue < colorRange[a].Range ? 1 - Math.Abs((rangeValue - colorRange[a].Range) / divide) : (rangeValue - colorRange[a].Range) / divide;
                    // The loop stops at the segment that holds the value, so a later stop does not
                    // overwrite its colours.
                    if (start < rangeValue && rangeValue <= colorRange[a].Range && a == 0)
                    {
                        // A value between start and the first stop blends from the first color to
                        // that stop. For [A, B, C] over 0-100 and value 25, middlePer is 1 - 25/50
                        // = 0.5 between A and B.
                        endColorValue = gradColor;
                        break;
                    }
                    else if (colorRange[a].Range <= rangeValue && rangeValue <= end && a == colorRange.Count - 1)
                    {
                        // A value at or past the last stop blends from that stop to the last
                        // color, so value 75 gives (75 - 50) / 50 = 0.5 between B and C. No break
                        // is needed because this is the final stop.
                        startColorValue = gradColor;
                    }
                    else if (rangeValue < colorRange[a + 1].Range)
                    {
                        // A value below the next stop blends between this stop and the next one.
                        // For [A, B, C, D] over 0-90 the stops sit at 30 and 60, and value 45
                        // gives 1 - 15/30 = 0.5 between B and C.
                        startColorValue = gradColor;
                        endColorValue = colorRange[a + 1].Color.StartsWith("#", comparison) ? colorRange[a + 1].Color : HexConverter(Color.FromName(colorRange[a + 1].Color));
                        middlePer = 1 - Math.Abs((rangeValue - colorRange[a + 1].Range) / divide);
                        break;
                    }
                }
            }

            return GetRgbColor(middlePer, startColorValue, endColorValue);
        }

        /// <summary>
        /// To get the saturated color for the given text color.
        /// </summary>
        /// <param name="textColor">The text color.</param>
        internal string GetSaturatedColor(string? textColor)
        {
            // Named colors are converted to hex first. Brightness (R·299 + G·587 + B·114) / 1000
            // is computed with integer division, so Math.Round does not change it. A score of 128
            // or more picks black text and less picks white: yellow #FFFF00 scores 225 and gets
            // black, and blue #0000FF scores 29 and gets white.
            Color colorObj = ConvertHexToColor(!string.IsNullOrEmpty(textColor) && textColor.StartsWith("#", comparison) ? textColor : HexConverter(Color.FromName(textColor!)));
            return Math.Round((double)(((colorObj.R * 299) + (colorObj.G * 587) + (colorObj.B * 114)) / 1000)) >= 128 ? "black" : "white";
        }

        /// <summary>
        /// To find the position of the title and sub title positioning.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        /// <param name="titleAlignment">The alignment of the title.</param>
        /// <param name="elementSize">The size of the element.</param>
        /// <param name="type">The type of the title.</param>
        internal Rect FindPosition(Rect rect, Alignment titleAlignment, SizeInfo elementSize, string type)
        {
            double x = 0;
            // Near uses the rect's left edge. A Title and other text are placed differently: for a
            // Title, Center uses rect.X / 2 and Far measures from rect.Width - rect.Y, while other
            // text uses rect.X + rect.Width. With X=20, Width=400 and a 100-wide element, Center
            // gives 160 for a Title and 170 otherwise. An alignment outside the three cases leaves
            // x at 0.
            switch (titleAlignment)
            {
                case Alignment.Near:
                    x = rect.X;
                    break;
                case Alignment.Center:
                    x = type.Equals("Title", comparison) ? rect.X / 2 + rect.Width / 2 - elementSize.Width / 2 : rect.X + rect.Width / 2 - elementSize.Width / 2;
                    break;
                case Alignment.Far:
                    x = type.Equals("Title", comparison) ? rect.Width - rect.Y - elementSize.Width : rect.X + rect.Width - elementSize.Width;
                    break;
            }

            // Y is half the element height below rect.Y for a Title and a full element height
            // below it for other text.
            return new Rect()
            {
                X = x,
                Y = type.Equals("Title", comparison) ? rect.Y + elementSize.Height / 2 : rect.Y + elementSize.Height / 2 + (elementSize.Height / 2),
            };
        }

        /// <summary>
        /// To convert the given string size value to numeric.
        /// </summary>
        /// <param name="sizeValue">The size value.</param>
        /// <param name="containerSize">The container size.</param>
        /// <param name="isCDNScript">To check isCDNScript.</param>
        internal double StringToNumber(string sizeValue, double containerSize, bool isCDNScript)
        {
            if (!string.IsNullOrEmpty(sizeValue))
            {
                // A percentage becomes that share of containerSize only when isCDNScript is set;
                // otherwise the whole containerSize is returned, so "50%" of 600 gives 300 with
                // isCDNScript and 600 without. "px" values and bare numbers must be integers,
                // because int.Parse throws FormatException on "12.5px".
                double result = sizeValue.Contains('%', comparison) ? isCDNScript ? containerSize / 100 * int.Parse(sizeValue.Replace("%", string.Empty, comparison), CultureInfo.InvariantCulture) : containerSize : sizeValue.Contains("px", comparison) ? int.Parse(sizeValue.Replace("px", string.Empty, comparison), CultureInfo.InvariantCulture) : int.Parse(sizeValue, CultureInfo.InvariantCulture);
                // Zero and empty input both report NaN.
                return result == 0 ? double.NaN : result;
            }

            return double.NaN;
        }

        /// <summary>
        /// To get the path of treemap rect.
        /// </summary>
        /// <param name="rect">The rect value.</param>
        internal string GetPath(Rect rect)
        {
            // Closed rectangle path through the rect's four corners, treating Width and Height as
            // sizes rather than edges.
            return " M " + rect.X.ToString(this.culture) + " " + rect.Y.ToString(this.culture) + " L " + (rect.X + rect.Width).ToString(this.culture) + " " + rect.Y.ToString(this.culture) + " L " + (rect.X + rect.Width).ToString(this.culture) + " " + (rect.Y + rect.Height).ToString(this.culture) + " L " + rect.X.ToString(this.culture) + " " + (rect.Y + rect.Height).ToString(this.culture) + "z";
        }

        /// <summary>
        /// To remove the px and % symbol from string size value.
        /// </summary>
        /// <param name="sizeValue">The size value.</param>
        internal string SizeConverter(string sizeValue)
        {
            if (!string.IsNullOrEmpty(sizeValue))
            {
                // Removes every "px" if present, and otherwise every '%', so "14px" gives "14";
                // other units pass through unchanged.
                return (sizeValue.Contains("px", comparison) ? sizeValue.Replace("px", string.Empty, comparison) : sizeValue.Contains('%', comparison) ? sizeValue.Replace("%", string.Empty, comparison) : sizeValue);
            }

            return string.Empty;
        }

        /// <summary>
        /// To convert the RGB Color to equivalent Hex color.
        /// </summary>
        /// <param name="c">The color value.</param>
        private static string HexConverter(Color c)
        {
            // Uppercase two-digit hex with the alpha channel dropped, so Color.FromName("Red")
            // gives "#FF0000".
            return "#" + c.R.ToString("X2", null) + c.G.ToString("X2", null) + c.B.ToString("X2", null);
        }

        /// <summary>
        /// To calculate the opacity if map color is not available.
        /// </summary>
        /// <param name="colorMapping">The color mapping settings.</param>
        /// <param name="rangeValue">The range value.</param>
        private static double DeSaturationColor(ColorMappingSetting colorMapping, double rangeValue)
        {
            double opacity = 1;
            // Opacity grows linearly from MinOpacity at StartRange to MaxOpacity at EndRange:
            // range 0-100 with opacities 0.2 and 1 gives 0.25 * 0.8 + 0.2 = 0.4 for value 25. A
            // null bound makes the comparisons false, so opacity stays 1.
            if (rangeValue >= colorMapping.StartRange && rangeValue <= colorMapping.EndRange)
            {
                double? percentage = (rangeValue - colorMapping.StartRange) / (colorMapping.EndRange - colorMapping.StartRange)!;
                // When StartRange equals EndRange the value can only be that bound, so the
                // division is 0 / 0 and the NaN check keeps opacity at 1.
                if (!percentage!.Equals(double.NaN))
                {
                    opacity = (percentage.Value) * (colorMapping.MaxOpacity - colorMapping.MinOpacity) + colorMapping.MinOpacity;
                }
            }

            return opacity;
        }

        /// <summary>
        /// To add the color in the Text class.
        /// </summary>
        /// <param name="color">The collection of color.</param>
        /// <param name="rangeFrom">The start value of the range.</param>
        /// <param name="label">The text of the label.</param>
        /// <param name="maxOpacity">The maximum opacity value.</param>
        /// <param name="minOpacity">The minimum opacity value.</param>
        /// <param name="rangeTo">The end value of the range.</param>
        /// <param name="rangeValue">The range value</param>
        /// <param name="legend">The legend text.</param>
        private static ColorMappingSetting ColorMapValue(string[]? color, double? rangeFrom, string label, double maxOpacity, double minOpacity, double? rangeTo, string? rangeValue, bool legend)
        {
            ColorMappingSetting colorMap = new ColorMappingSetting();
            // A null color array leaves the Color list as the new setting created it.
            if (color != null)
            {
                foreach (var item in color)
                {
                    colorMap.Color.Add(item);
                }
            }

            // rangeValue becomes MapValue, the field that ColorMap compares with equalValue.
            colorMap.StartRange = rangeFrom;
            colorMap.Label = label;
            colorMap.MaxOpacity = maxOpacity;
            colorMap.MinOpacity = minOpacity;
            colorMap.EndRange = rangeTo;
            colorMap.MapValue = rangeValue;
            colorMap.Label = label;
            colorMap.ShowLegend = legend;

            return colorMap;
        }
												 
		/// <summary>
        /// To get the color mapping value based on the level.
        /// </summary>
        /// <param name="isLeafItem">Specifies whether it is a leaf item or not.</param>
        /// <param name="index">The index value.</param>
        internal List<ColorMappingSetting> GetMappingColor(bool isLeafItem, int index)
        {
            // A new list is built on each call, so callers may change it without touching the
            // settings; it is empty when no mappings are configured.
            List<ColorMappingSetting> colorMappingSetting = new List<ColorMappingSetting>();
            // To select the colormap option based on item
            if (isLeafItem)
            {
                if (parent!.LeafItemSettings != null && parent.LeafItemSettings.ColorMapping != null)
                {
                    for (int i = 0; i < parent.LeafItemSettings.ColorMapping.Count; i++)
                    {
                        TreeMapLeafColorMapping colormapping = parent.LeafItemSettings.ColorMapping[i];
                        // Leaf mappings supply LeafValue as the value to match.
                        colorMappingSetting.Add(ColorMapValue(colormapping.Color, colormapping.StartRange, colormapping.Label, colormapping.MaxOpacity, colormapping.MinOpacity, colormapping.EndRange, colormapping.LeafValue, colormapping.ShowLegend));
                    }
                }
            }
            else
            {
                // index must be a valid position in Levels, because the level is read before its
                // mappings are checked.
                if (parent!.Levels != null && parent.Levels[index].ColorMapping != null)
                {
                    for (int i = 0; i < parent.Levels[index].ColorMapping!.Count; i++)
                    {
                        TreeMapLevelColorMapping colormapping = parent.Levels[index].ColorMapping![i];
                        // Level mappings supply LevelValue as the value to match.
                        colorMappingSetting.Add(ColorMapValue(colormapping.Color, colormapping.StartRange, colormapping.Label, colormapping.MaxOpacity, colormapping.MinOpacity, colormapping.EndRange, colormapping.LevelValue, colormapping.ShowLegend));
                    }
                }
            }

            return colorMappingSetting;
        }

        /// <summary>
        /// Used to find the initial drill down item on load.
        /// </summary>
        /// <param name="data">The data collection.</param>
        /// <param name="drilledData">The drilled data</param>
        /// <param name="initialDrill">To check the whether the initial drill down is set or not.</param>
        internal List<DataInfo> GetDrillDownData(List<DataInfo> data, List<DataInfo> drilledData, bool initialDrill)
        {
            // Depth-first search for the item named by InitialDrillDown: each level is scanned for
            // the first item with a matching GroupIndex and Name, and then every item's children
            // are searched. The entry check requires drilledData to be empty, so the search stops
            // descending after the first hit and at most one item is added. InitialDrillDown must
            // be set, and each item's GroupIndex and Name must not be null.
            if (data != null && data.Count > 0 && drilledData.Count == 0)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i].GroupIndex!.Equals(parent!.InitialDrillDown!.GroupIndex) && data[i].Name!.Equals(parent!.InitialDrillDown.GroupName, comparison))
                    {
                        if (initialDrill)
                        {
                            // The found item is flagged as drilled only when initialDrill is set,
                            // but it is added to the result either way.
                            data[i].IsDrilled = true;
                        }

                        drilledData.Add(data[i]);
                        break;
                    }
                }

                for (int j = 0; j < data.Count; j++)
                {
                    // A null Children list is handled by the null check at the top of the
                    // recursive call.
                    this.GetDrillDownData(data[j].Children!, drilledData, initialDrill);
                }
            }

            return drilledData;
        }
    }
}
