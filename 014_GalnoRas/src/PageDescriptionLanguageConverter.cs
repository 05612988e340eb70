using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using ZenbeMex.Saving;

/// <summary>
/// Document converter for Svg.
/// </summary>
internal sealed partial class PageDescriptionLanguageConverter : ConverterBase<WordsDocumentWrapper, PageDescriptionLanguageConvertOptions>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PageDescriptionLanguageConverter" /> class.
    /// </summary>
    /// <param name="request">The request.</param>
    public PageDescriptionLanguageConverter(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// The sources are Words documents, images, Markdown and text logs, and the only targets are
    /// SVG and SVGZ.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        WordDocumentConverter2.CanLoad.Concat(ImageLoadFormats.CanLoad)
            .Concat(MarkdownLoader.CanLoad)
            .Concat(TextLogConverter.CanLoad)
        , new FileType[] {PageDescriptionLanguageFileType.Svg, PageDescriptionLanguageFileType.Svgz}
    );

    /// <summary>
    /// Convert into SVG based on options.
    /// </summary>
   /// <param name="wrappedDocument">The wrapped document in internal file type.</param>
    /// <param name="stream">The output stream.</param>
    /// <param name="cancel">Flag for cancelation action.</param>
    protected override void WriteOutput(WordsDocumentWrapper wrappedDocument, Stream stream, CancellationToken cancel = default(CancellationToken))
    {
        var doc = wrappedDocument;
        var svgSaveOptions = TransformSaveOptions(doc.GetDocument());
        doc.GetDocument().Save(stream, svgSaveOptions);
       // SVGZ is produced by saving plain SVG and then gzip-compressing the stream in place.
       if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
       {
            GzipExtensions.CompressGzip(stream);
        }
    }

    /// <summary>
    /// Convert page to a svg based on options.
    /// </summary>
    /// <param name="wrappedDocument">The wrapped document in internal file type.</param>
    /// <param name="stream">The output stream.</param>
    /// <param name="form">The specific page index.</param>
    /// <param name="cancel">Flag for cancelation action.</param>
    protected override void WritePage(WordsDocumentWrapper wrappedDocument, Stream stream, int form, CancellationToken cancel = default(CancellationToken))
   {
       var doc = wrappedDocument;
        var svgSaveOptions = TransformSaveOptions(doc.GetDocument());
        // The incoming page number is 1-based, while PageSet uses 0-based page indexes, so page 1
        // renders index 0.
        svgSaveOptions.PageSet = new PageSet(form - 1);
        doc.GetDocument().Save( stream, svgSaveOptions);
        if (GetConvertOptions().Format == PageDescriptionLanguageFileType.Svgz)
        {
           GzipExtensions.CompressGzip(stream);
        }
    }
}
