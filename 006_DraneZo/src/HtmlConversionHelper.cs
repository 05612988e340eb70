/*
 * Converts a Document into HTML or XHTML written to a stream. SaveAsHtml maps the public
 * HtmlConversionOptions onto internal HtmlSaveOptions through ToHtmlSaveOptions and its enum
 * converters, applies font sources and font encoding to the document, runs the layout pass in
 * PdfConversionHelper.ProcessDocument, then hands the layout to DocumentExporter3 with a
 * ProgressNotifier chosen by document type and split mode. Font substitution and font cache
 * cleanup sit in a finally block so they run even when layout or export throws. CreatePageBlock
 * and ToHtmlLoadOptions separately turn load options into a sized page block and copy MHT load
 * options into HTML load options.
 */
using System;
using System.IO;
using System.Linq;
using DraneZo;
using DraneZo.Text;

internal sealed class HtmlConversionHelper : HtmlSaveHelper
{
    /// <summary>
    /// Copies the page width and height, and the margins when present, into the footer box of a new
    /// block, each narrowed from double to float before Measurement.CreateHzmSixth.
    /// </summary>
    private static EnabledFlag CreatePageBlock(HtmlLoadOptions deqhtml)
    {
        EnabledFlag block = new EnabledFlag();
        // Margins are optional; when absent the block's margins are left untouched and only the
        // size is set.
        if (deqhtml.PageInfo.Margin != null)
        {
            block.GetFooter().GetBox().GetMargins().GetTop()
                .SetValue(Measurement.CreateHzmSixth((float)deqhtml.PageInfo.Margin.Top));

            block.GetFooter().GetBox().GetMargins().GetLeft()
                .SetValue(Measurement.CreateHzmSixth((float)deqhtml.PageInfo.Margin.Left));

            block.GetFooter().GetBox().GetMargins().GetRight()
                .SetValue(Measurement.CreateHzmSixth((float)deqhtml.PageInfo.Margin.Right));

            block.GetFooter().GetBox().GetMargins().GetBottom()
                .SetValue(Measurement.CreateHzmSixth((float)deqhtml.PageInfo.Margin.Bottom));
        }

        block.GetFooter().GetBox().SetSize(new LineSegment2(Measurement.CreateHzmSixth((float)deqhtml.PageInfo.Width),
            Measurement.CreateHzmSixth((float)deqhtml.PageInfo.Height)));

        return block;
    }

    /// <summary>
    /// Copies base path, legacy mode, encoding and media type directly, and takes PageInfo through
    /// Clone rather than sharing the MHT options' instance.
    /// </summary>
    private static HtmlLoadOptions ToHtmlLoadOptions(MhtLoadOptions mht)
    {
        var result = new HtmlLoadOptions();
        result.SetBasePath(mht.GetBasePath());

        result.IsLegacyMode = mht.IsLegacyMode;
        result.InputEncoding = mht.InputEncoding;
        result.MediaType = mht.MediaType;
        result.PageInfo = mht.PageInfo.Clone() as PageInfo;

        return result;
    }

    internal static void SaveAsHtml(Document document, Stream outputStream, HtmlConversionOptions options)
    {
        HtmlSaveOptions deqhsop = ToHtmlSaveOptions(options);

        // XHTML output gets an Xhtml notifier; every other document type gets Html5.
        ProgressNotifier deqpop = options.GetDocumentType() == HtmlDocumentType.Xhtml ? new ProgressNotifier(Owner.Xhtml) : new ProgressNotifier(Owner.Html5);

        // None writes the full document and Single the body only; no other value gets this far,
        // because ToHtmlSaveOptions already threw for it.
        switch (options.SplitMode)
        {
            case HtmlConversionOptions.SplitModeValue.None:
                deqpop.Mode = ChangeMode.Full;
                break;
            case HtmlConversionOptions.SplitModeValue.Single:
                deqpop.Mode = ChangeMode.BodyOnly;
                break;
        }

        // Kept in a local so the finally block forces a garbage collection only when extra font
        // sources were added.
        var modifyFonts = deqhsop.FontSources != null && deqhsop.FontSources.Count > 0;

        if (modifyFonts)
        {
            AddFontSources(deqhsop.FontSources, document);
        }

        if (deqhsop.FontEncodingStrategy != HtmlSaveOptions.FontEncodingRules.Default)
            document.ApplyFontEncoding(deqhsop.FontEncodingStrategy);

        deqhsop.SetInternalFlag(false);

        // Progress is reported over document.Pages.Count pages, split into shares of 25, 65 and
        // 10, which sum to 100.
        deqhsop.ProgressTracker = new ConversionProgressTracker(options, document.Pages.Count, 25, 65, 10, deqhsop.CustomProgressHandler,
        SaveFormat.Html, document.GetConversionState());

        PageRenderer2 manifest = null;

        try
        {
            // manifest and pageOffset go in by ref; manifest may be set by ProcessDocument and is
            // then used by the finally block for font substitution.
            var pageOffset = 0;
            var layout = PdfConversionHelper.ProcessDocument(document, ref manifest, deqhsop, ref pageOffset, false);

            // ConfigureLayout may hand back a different notifier, so the result is cast back to
            // ProgressNotifier before export.
            deqpop = ConfigureLayout(deqhsop, deqpop) as ProgressNotifier;
            DocumentExporter3.WriteDocument(new LayoutDocument(layout), outputStream, deqpop);
        }
        finally
        {
            // manifest stays null if ProcessDocument threw before assigning it, so the null check
            // guards the substitution step.
            if (manifest != null && manifest.IsMarked())
                manifest.SubstituteFonts();

            FontCacheCleaner.Cleanup();

            if (modifyFonts)
                GC.Collect();
        }
    }

    /// <summary>
    /// SVG compression, CSS splitting and screen-dependent page flow are fixed off, markup is
    /// always full HTML and raster images always go into PNG page backgrounds; the rest comes from
    /// options, including RemoveEmptyAreasOnTopAndBottom taken from ExportImagesSeparately and
    /// FontSavingMode derived from ImageMode.
    /// </summary>
    private static HtmlSaveOptions ToHtmlSaveOptions(HtmlConversionOptions options)
    {
        var result = new HtmlSaveOptions
        {
            AdditionalMarginWidthInPoints = options.GetPageSpacing(),
            OutputPath = options.OutputPath,
            TempPath = options.TempPath,
            CloseResponse = options.CloseResponse,
            CompressSvgGraphicsIfAny = false,
            DocumentType = options.GetDocumentType(),
            ExplicitListOfSavedPages = options.PageBreaks,
            FixedLayout = options.GetIsSingleDocument(),
            FontSavingMode = ToFontSavingMode(options.ImageMode),
            HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml,
            LettersPositioningMethod = options.LetterPositioning,
            PageBorderIfAny = options.BorderStyle,
            PagesFlowTypeDependsOnViewersScreenSize = false,
            RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground,
            RemoveEmptyAreasOnTopAndBottom = options.ExportImagesSeparately,
            SplitCssIntoPages = false,
            PartsEmbeddingMode = ToPartsEmbeddingMode(options.SplitMode),
            CustomProgressHandler = options.ProgressHandler
        };

        return result;
    }

    /// <summary>
    /// Any value other than None or Single throws PdfException, which stops SaveAsHtml before the
    /// document is touched.
    /// </summary>
    private static HtmlSaveOptions.PartsEmbeddingModes ToPartsEmbeddingMode(HtmlConversionOptions.SplitModeValue mode)
    {
        switch (mode)
        {
            case HtmlConversionOptions.SplitModeValue.None:
                return HtmlSaveOptions.PartsEmbeddingModes.NoEmbedding;
            case HtmlConversionOptions.SplitModeValue.Single:
                return HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
            default:
                throw new PdfException(StringDecoder2.GetString(1580932023));
        }
    }

    /// <summary>
    /// Default maps to WOFF, the TTF, EOT and all-formats values map one to one, and anything else
    /// throws PdfException.
    /// </summary>
    private static HtmlSaveOptions.FontSavingModes ToFontSavingMode(HtmlConversionOptions.ImageModeValue mode)
    {
        switch (mode)
        {
            case HtmlConversionOptions.ImageModeValue.Default:
                return HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
            case HtmlConversionOptions.ImageModeValue.AlwaysSaveAsTtf:
                return HtmlSaveOptions.FontSavingModes.AlwaysSaveAsTTF;
            case HtmlConversionOptions.ImageModeValue.AlwaysSaveAsEot:
                return HtmlSaveOptions.FontSavingModes.AlwaysSaveAsEOT;
            case HtmlConversionOptions.ImageModeValue.SaveInAllFormats:
                return HtmlSaveOptions.FontSavingModes.SaveInAllFormats;
            default:
                throw new PdfException(StringDecoder2.GetString(1580931709));
        }
    }
}
