/*
 * Decides whether a document headed for PDF output needs a preprocessing pass, and if so runs it
 * through a ConversionContext built from the stored settings. Preprocess is the entry point, and
 * each private check tests one group of PDF options or document properties. One true result is
 * enough to send the document through the context.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal sealed class PdfPreprocessor : ContentSegment, IDocumentProcessor
{
    public PdfPreprocessor(GalnoRas.Conversion.ConverterSettings settings)
    {
        this.settings = settings;
    }

    public IDocument Preprocess(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        PdfConvertOptions pdfConvertOptions = options as PdfConvertOptions;
        // Options that are not PDF options leave the document untouched, so this processor does
        // nothing for other targets.
        if (pdfConvertOptions == null)
        {
            return document;
        }
        // The checks are joined with &&, so evaluation stops at the first one that returns true.
        // The original document comes back only when every check reports nothing to do.
        if (!ExceedsTrialLimit(document) && !NeedsWatermarkRendering(document, pdfConvertOptions) && !this.HasPageNumbering(document) && !HasPageSetup(pdfConvertOptions) && !HasZoom(pdfConvertOptions.PdfOptions) && !IsGrayscale(pdfConvertOptions.PdfOptions) && !HasRotation(pdfConvertOptions) && !HasOptimization(pdfConvertOptions.PdfOptions) && !HasFormatting(pdfConvertOptions.PdfOptions.FormattingOptions) && !HasDocumentInfo(pdfConvertOptions.PdfOptions.DocumentInfo) && !HasPassword(pdfConvertOptions) && !HasPdfFormat(pdfConvertOptions.PdfOptions))
        {
            return document;
        }
        var context = new ConversionContext(this.settings);
        return context.Preprocess(document, options, cancellationToken);
    }

    /// <summary>
    /// Unlicensed use with more than three pages forces preprocessing: a 4-page document returns
    /// true and a 3-page one returns false.
    /// </summary>
    private static bool ExceedsTrialLimit(IDocument document)
    {
        return !GalnoRas.Conversion.License.HasValidLicense && document.GetPageCount2() > 3;
    }

    private bool HasPageNumbering(IDocument document)
    {
        // Load options that are null, or that lack IPageNumberingLoadOptions, count as no page
        // numbering.
        return (document.GetLoadOptions() as IPageNumberingLoadOptions)?.PageNumbering ?? false;
    }

    private static bool HasPageSetup(PdfConvertOptions options)
    {
        // Page setup counts as present for any non-zero width or height, any margin that is set, a
        // non-default orientation, or a page size other than Unset.
        return PageSizeExtensions.GetPageWidth((IPageSizeConvertOptions)options) != 0.0 || PageSizeExtensions.GetPageHeight((IPageSizeConvertOptions)options) != 0.0 || options.MarginTop != null || options.MarginBottom != null || options.MarginLeft != null || options.MarginRight != null || options.PageOrientation != PageOrientation.Default || options.PageSize != PageSize.Unset;
    }

    private static bool NeedsWatermarkRendering(IDocument document, PdfConvertOptions options)
    {
        // A watermark alone triggers preprocessing only for these three document types; for any
        // other type it is ignored here.
        return (document is NoteDocumentLoader || document is EldeTixSource || document is ProjectDocument) && options.Watermark != null;
    }

    private static bool HasZoom(PdfOptions options)
    {
        // Only exactly 100 means no zoom; 75 and 150 both return true.
        return options.Zoom != 100;
    }

    private static bool IsGrayscale(PdfOptions options)
    {
        return options.Grayscale;
    }

    private static bool HasRotation(PdfConvertOptions options)
    {
        return options.Rotate != Rotation.None;
    }

    private static bool HasOptimization(PdfOptions options)
    {
        return options.Linearize || options.OptimizationOptions.LinkDuplicateStreams || options.OptimizationOptions.RemoveUnusedObjects || options.OptimizationOptions.RemoveUnusedStreams || options.OptimizationOptions.UnembedFonts || options.OptimizationOptions.CompressImages || options.OptimizationOptions.FontSubsetStrategy != PdfFontSubsetStrategy.None;
    }

    private static bool HasFormatting(PdfFormattingOptions options)
    {
        return options.CenterWindow || options.Direction != PdfDirection.L2R || options.DisplayDocTitle || options.FitWindow || options.HideMenuBar || options.HideToolBar || options.HideWindowUI || options.NonFullScreenPageMode != PdfPageMode.UseNone || options.PageLayout != PdfPageLayout.Default || options.PageMode != PdfPageMode.UseNone;
    }

    private static bool HasDocumentInfo(PdfDocumentInfo info)
    {
        // Text fields that are null, empty or whitespace count as unset. Dates and time zones
        // count as soon as they are non-null.
        return !string.IsNullOrWhiteSpace(info.Author) || info.CreationDate != null || info.CreationTimeZone != null || !string.IsNullOrWhiteSpace(info.Creator) || !string.IsNullOrWhiteSpace(info.Keywords) || info.ModDate != null || info.ModTimeZone != null || !string.IsNullOrWhiteSpace(info.Producer) || !string.IsNullOrWhiteSpace(info.Subject) || !string.IsNullOrWhiteSpace(info.Title);
    }

    private static bool HasPassword(PdfConvertOptions options)
    {
        return !string.IsNullOrEmpty(options.Password);
    }

    private static bool HasPdfFormat(PdfOptions options)
    {
        return options.PdfFormat != PdfFormats.Default;
    }

    private readonly GalnoRas.Conversion.ConverterSettings settings;
}
