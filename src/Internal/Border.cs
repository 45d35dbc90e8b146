/*
 * Plain holder for one rectangular border shape: its ID, fill, stroke color and width, and the X,
 * Y, Width and Height that place it.
 */
namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class Border
    {
        internal string Fill { get; set; }

        internal double Height { get; set; }

        internal string ID { get; set; }

        internal string Stroke { get; set; }

        internal double StrokeWidth { get; set; }

        internal double Width { get; set; }

        internal double X { get; set; }

        internal double Y { get; set; }
    }
}
