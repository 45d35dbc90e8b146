// Stand-in for the core library's PDF export types; the PDF is written by the PDFsharp package.
using System;
using System.IO;
using PdfSharp.Drawing;

namespace Syncfusion.PdfExport
{
    /// <summary>
    /// Page orientation of a PDF document.
    /// </summary>
    public enum PdfPageOrientation
    {
        /// <summary>Taller than wide.</summary>
        Portrait,

        /// <summary>Wider than tall.</summary>
        Landscape,
    }

    /// <summary>
    /// A PDF document.
    /// </summary>
    public sealed class PdfDocument : IDisposable
    {
        private readonly PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfDocument"/> class.
        /// </summary>
        public PdfDocument()
        {
            this.Pages = new PdfPageCollection(this);
        }

        /// <summary>Gets the settings of the pages added next.</summary>
        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();

        /// <summary>Gets the pages.</summary>
        public PdfPageCollection Pages { get; }

        /// <summary>
        /// Writes the document.
        /// </summary>
        /// <param name="stream">Where to write.</param>
        public void Save(Stream stream)
        {
            this.document.Save(stream, false);
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            this.document.Dispose();
        }

        /// <summary>
        /// Adds a page with the current page settings.
        /// </summary>
        /// <returns>The page.</returns>
        internal PdfPage AddPage()
        {
            PdfSharp.Pdf.PdfPage page = this.document.AddPage();
            page.Orientation = this.PageSettings.Orientation == PdfPageOrientation.Landscape ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
            return new PdfPage(new PdfGraphics(XGraphics.FromPdfPage(page)));
        }
    }

    /// <summary>
    /// Settings of a document's pages.
    /// </summary>
    public class PdfPageSettings
    {
        /// <summary>Gets or sets the orientation.</summary>
        public PdfPageOrientation Orientation { get; set; }
    }

    /// <summary>
    /// The pages of a document.
    /// </summary>
    public class PdfPageCollection
    {
        private readonly PdfDocument document;

        internal PdfPageCollection(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>
        /// Adds a page.
        /// </summary>
        /// <returns>The page.</returns>
        public PdfPage Add()
        {
            return this.document.AddPage();
        }
    }

    /// <summary>
    /// A page of a document.
    /// </summary>
    public class PdfPage
    {
        internal PdfPage(PdfGraphics graphics)
        {
            this.Graphics = graphics;
        }

        /// <summary>Gets what draws on the page.</summary>
        public PdfGraphics Graphics { get; }
    }

    /// <summary>
    /// Draws on a page.
    /// </summary>
    public class PdfGraphics
    {
        private readonly XGraphics graphics;

        internal PdfGraphics(XGraphics graphics)
        {
            this.graphics = graphics;
        }

        /// <summary>
        /// Draws an image at its own size.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="x">Left, in points.</param>
        /// <param name="y">Top, in points.</param>
        public void DrawImage(PdfBitmap image, float x, float y)
        {
            this.graphics.DrawImage(image.Image, x, y);
        }
    }

    /// <summary>
    /// An image read from a PNG, JPEG or BMP stream.
    /// </summary>
    public sealed class PdfBitmap : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfBitmap"/> class.
        /// </summary>
        /// <param name="stream">The image data.</param>
        public PdfBitmap(Stream stream)
        {
            this.Image = XImage.FromStream(stream);
        }

        internal XImage Image { get; }

        /// <inheritdoc/>
        public void Dispose()
        {
            this.Image.Dispose();
        }
    }
}
