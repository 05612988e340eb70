using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ConvertOptionsApplier : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    public ConvertOptionsApplier(ConverterSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Returns the document unchanged unless the options are web options and the document is a
    /// spreadsheet.
    /// </summary>
    public IDocument ApplyWebOptions(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        WebConvertOptions webOptions = options as WebConvertOptions;
        if (webOptions == null)
        {
            return document;
        }
        ExcelDocumentLoader spreadsheet = document as ExcelDocumentLoader;
        if (spreadsheet == null)
        {
            return document;
        }
        // A single-page sheet or a single requested page needs no extra processing, unless UsePdf
        // forces it.
        if (spreadsheet.GetPageCount2() == 1 || ConvertOptionsReader.GetPagesCount(options) == 1)
        {
            if (!webOptions.UsePdf)
            {
                return document;
            }
        }
        // Only multi-page spreadsheets, or runs with UsePdf set, reach the conversion context.
        ConversionContext context = new ConversionContext(settings, false);
        return context.ApplyWebOptions(document, options, cancellationToken);
    }
}
