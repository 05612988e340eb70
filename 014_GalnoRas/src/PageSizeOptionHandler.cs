/*
 * Applies the width and height from page-description convert options to an SVG document and
 * returns that document; anything else passes through unchanged.
 */
using System.Threading;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PageSizeOptionHandler : ConversionHandler, IDocumentProcessor
{
    public PageSizeOptionHandler()
    {
    }

    public IDocument ApplyPageSize(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken = default)
    {
        var options = convertOptions as PageDescriptionLanguageConvertOptions;
        if (options == null)
        {
            return document;
        }

        var svgDocument = document as SvgDocumentLoader;
        if (svgDocument == null)
        {
            return document;
        }

        // Both sizes must be non-zero, so a width of 800 with a height of 0 leaves the document as
        // it was.
        if (options.Width == 0 || options.Height == 0)
        {
            return document;
        }

        svgDocument.SetSize(options.Width, options.Height);
        return svgDocument;
    }
}
