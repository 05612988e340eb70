/*
 * Converts documents accepted by the word, markdown, text-log and image loaders to Eps one page at
 * a time. Whole-document output throws, so callers must use WritePage, which saves a single page
 * in Eps image format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ZenbeMex.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PageDescriptionLanguageConverter2 : ConverterBase<WordsDocumentWrapper, PageDescriptionLanguageConvertOptions>
{
    public PageDescriptionLanguageConverter2(ConversionRequest request) : base(request)
    {
    }

    /// <summary>
    /// Pairs every type in the four loaders' concatenated lists with Eps as the only target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        WordDocumentConverter2.CanLoad.Concat(MarkdownLoader.CanLoad).Concat(TextLogConverter.CanLoad).Concat(ImageLoadFormats.CanLoad),
        new FileType[] { PageDescriptionLanguageFileType.Eps }
    );

    protected override void WriteOutput(WordsDocumentWrapper document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061107790));
    }

    protected override void WritePage(WordsDocumentWrapper document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        var options = new ImageSaveOptions(ZenbeMex.SaveFormat.Eps)
        {
            PageSet = new PageSet(pageNumber - 1)
        };
        document.GetDocument().Save(stream, options);
    }
}
