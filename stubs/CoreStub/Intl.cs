// Stand-in for the core library's number formatting, handed on to .NET's numeric format strings.
using System.Globalization;

namespace Syncfusion.Blazor.Internal
{
    /// <summary>
    /// Formats numbers.
    /// </summary>
    public static class Intl
    {
        /// <summary>
        /// Formats a number with a .NET numeric format string ("N2", "C", "P0", ...).
        /// </summary>
        /// <param name="value">The number.</param>
        /// <param name="format">The format string.</param>
        /// <param name="currencyCode">Not used: the current culture's currency is taken.</param>
        /// <returns>The formatted number.</returns>
        public static string GetNumericFormat(double value, string format, string? currencyCode)
        {
            return value.ToString(format, CultureInfo.CurrentCulture);
        }
    }
}
