/*
 * Converts documents into EPUB by saving the wrapped document with HTML save options derived from
 * that same document. Sources are any type loadable by WordDocumentConverter2, MarkdownLoader,
 * TextLogConverter or ImageLoadFormats. The whole document can be written, or a single page
 * extracted from it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ZenbeMex.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class EpubConverter : ConverterBase<WordsDocumentWrapper, EBookConvertOptions>
{
    public EpubConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Each type from the concatenated load lists is paired with the single Epub target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        WordDocumentConverter2.CanLoad.Concat(MarkdownLoader.CanLoad).Concat(TextLogConverter.CanLoad).Concat(ImageLoadFormats.CanLoad),
        new FileType[] { EBookFileType.Epub });

    protected override void WriteOutput(WordsDocumentWrapper document, Stream output, CancellationToken cancellationToken = default)
    {
        HtmlSaveOptions saveOptions = CreateHtmlSaveOptions(document.GetDocument());
        document.GetDocument().Save(output, saveOptions);
    }

    protected override void WritePage(WordsDocumentWrapper document, Stream output, int pageNumber, CancellationToken cancellationToken = default)
    {
        HtmlSaveOptions saveOptions = CreateHtmlSaveOptions(document.GetDocument());
        // pageNumber is 1-based and ExtractPages takes a 0-based start, so page 3 extracts one
        // page starting at index 2.
        document.GetDocument().ExtractPages(pageNumber - 1, 1).Save(output, saveOptions);
    }
}
