/*
 * Converts Word, image, Markdown and text-log sources to MOBI eBooks by saving the wrapped Words
 * document with options from GetHtmlSaveOptions. WriteOutput saves the whole document. WritePage
 * first extracts a single page and saves only that.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// Represents a converter for converting documents to eBooks.
/// </summary>
internal sealed class EBookHtmlConverter2 : ConverterBase<WordsDocumentWrapper, EBookConvertOptions>
{
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        WordDocumentConverter2.CanLoad
            .Concat(ImageLoadFormats.CanLoad)
            .Concat(MarkdownLoader.CanLoad)
            .Concat(TextLogConverter.CanLoad),
        new[]
        {
            EBookFileType.Mobi
        });
    public EBookHtmlConverter2(ConversionRequest settings) : base(settings)
    {
    }

    protected override void WriteOutput(WordsDocumentWrapper document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;
        var options = GetHtmlSaveOptions(info.GetDocument());
        info.GetDocument().Save(stream, options);
    }

    protected override void WritePage(WordsDocumentWrapper document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        var info = document;
        var options = GetHtmlSaveOptions(info.GetDocument());
        // Page numbers are 1-based while ExtractPages takes a zero-based index, so page 1 extracts
        // index 0 with a count of 1.
        info.GetDocument().ExtractPages(pageNumber - 1, 1).Save(stream, options);
    }
}
