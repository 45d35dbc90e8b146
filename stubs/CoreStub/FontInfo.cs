// Stand-in for the core library's text metrics: character widths of a common sans-serif font.
using System.Collections.Generic;

namespace Syncfusion.Blazor.Internal
{
    /// <summary>
    /// Widths, in px at a 16px font size, of the printable ASCII characters in Helvetica/Arial
    /// (the published Helvetica font metrics, 1/1000 em, times 16/1000).
    /// </summary>
    public class FontInfo
    {
        private const string Characters = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";

        private static readonly int[] Widths =
        {
            278, 278, 355, 556, 556, 889, 667, 191, 333, 333, 389, 584, 278, 333, 278, 278,
            556, 556, 556, 556, 556, 556, 556, 556, 556, 556, 278, 278, 584, 584, 584, 556,
            1015, 667, 667, 722, 722, 667, 611, 778, 722, 278, 500, 667, 556, 833, 722, 778,
            667, 778, 722, 667, 611, 722, 667, 944, 667, 667, 611, 278, 278, 278, 469, 556,
            333, 556, 556, 500, 556, 556, 278, 556, 556, 222, 222, 500, 222, 833, 556, 556,
            556, 556, 333, 500, 278, 556, 500, 722, 500, 500, 500, 334, 260, 334, 584,
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="FontInfo"/> class.
        /// </summary>
        public FontInfo()
        {
            for (int i = 0; i < Characters.Length; i++)
            {
                this.Chars[Characters[i]] = Widths[i] * 16 / 1000d;
            }
        }

        /// <summary>
        /// Gets the width of each character in px at a 16px font size.
        /// </summary>
        public Dictionary<char, double> Chars { get; } = new Dictionary<char, double>();
    }
}
