using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZenbeMex.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Linq;

/// <summary>
/// Converts word processing documents to <see cref = "EBookFileType.Azw3"/>
/// </summary>
internal sealed partial class EBookHtmlConverter : ConverterBase<WordsDocumentWrapper, EBookConvertOptions>
{
    /// <summary>
    /// Initializes a new instance of the <see cref = "EBookHtmlConverter"/> class.
    /// </summary>
    /// <param name = "request">The conversion request.</param>
    public EBookHtmlConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Gets the formats supported by this converter
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<WordsDocumentWrapper, EBookConvertOptions>.CreateSourceTargetPairs(WordDocumentConverter2.CanLoad.Concat<FileType>(ImageLoadFormats.CanLoad).Concat<FileType>(MarkdownLoader.CanLoad).Concat<FileType>(TextLogConverter.CanLoad), new FileType[]{EBookFileType.Azw3});

    /// <summary>
    /// Saves the whole document with the options built from that same document.
    /// </summary>
    protected override void WriteOutput(WordsDocumentWrapper source, Stream stream, CancellationToken cancellation = default(CancellationToken))
    {
        var pageInfo = source;
        var options = GetHtmlOptions(pageInfo.GetDocument());

        pageInfo.GetDocument().Save(stream, options);
    }

    protected override void WritePage(WordsDocumentWrapper source, Stream stream, int singlePage, CancellationToken cancellation = default(CancellationToken))
    {
        var pageInfo = source;
        var options = GetHtmlOptions(pageInfo.GetDocument());

        // singlePage is 1-based; ExtractPages takes a 0-based index.
        pageInfo.GetDocument().ExtractPages(singlePage - 1, 1).Save(stream, options);
    }
}
