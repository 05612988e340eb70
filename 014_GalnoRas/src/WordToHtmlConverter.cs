/*
 * Saves word-processing documents as HTML, either whole or one page at a time, using save options
 * built by gaq. The sources can be word, Markdown, text-log or image formats.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed partial class WordToHtmlConverter : ConverterBase<WordsDocumentWrapper, GalnoRas.Conversion.Options.Convert.WebConvertOptions>
{
    public WordToHtmlConverter(ConversionRequest converterCommon) : base(converterCommon)
    {
    }

    public static readonly IEnumerable<KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = 
        CreateSourceTargetPairs(
             WordDocumentConverter2.CanLoad
            .Concat(MarkdownLoader.CanLoad)
            .Concat(TextLogConverter.CanLoad)
            .Concat(ImageLoadFormats.CanLoad),
        new GalnoRas.Conversion.FileTypes.FileType[]
        {
            GalnoRas.Conversion.FileTypes.WebFileType.Htm,
            GalnoRas.Conversion.FileTypes.WebFileType.Html
        });

    protected override void WriteOutput(WordsDocumentWrapper document, System.IO.Stream output, System.Threading.CancellationToken cancellation = default(CancellationToken))
    {
        var saveOptions = gaq(document.GetDocument());
        document.GetDocument().Save(output, saveOptions);
    }

    protected override void WritePage(WordsDocumentWrapper document, System.IO.Stream output, int page, System.Threading.CancellationToken cancellation = default(CancellationToken))
    {
        var saveOptions = gaq(document.GetDocument());
        var webOptions = GetConvertOptions();
        // When FixedLayout is set, gaq must have returned HtmlFixedSaveOptions for this cast to
        // succeed. PageSet then limits output to the one 0-based page, so page 1 becomes index 0.
        if (webOptions != null && webOptions.FixedLayout)
        {
            ((ZenbeMex.Saving.HtmlFixedSaveOptions)saveOptions).PageSet = new ZenbeMex.Saving.PageSet(page - 1);
            document.GetDocument().Save(output, saveOptions);
        }
        else
        {
            // With null options, or without FixedLayout, one page is copied out with ExtractPages
            // and only that copy is saved.
            document.GetDocument().ExtractPages(page - 1, 1).Save(output, saveOptions);
        }
    }
}
