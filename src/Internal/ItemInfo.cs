/*
 * Plain record of one item's drawing state: its ID, fill color, opacity, and border color and
 * width, with no behavior.
 */
#region Namespace
#endregion
namespace Syncfusion.Blazor.TreeMap.Internal
{
    /// <summary>
    /// Shape specific calculations.
    /// </summary>
    /// <ignore></ignore>
    internal class ItemInfo
    {
        internal string ID { get; set; }
        internal string Fill { get; set; }
        internal double Opacity { get; set; }
        internal string BorderColor { get; set; }
        internal double BorderWidth { get; set; }
    }
}
