/*
 * Saves word-processing, Markdown, text-log and image-loadable documents as PCL, either as a whole
 * document or one page at a time.
 */
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PclConverter : ConverterBase<WordsDocumentWrapper, PageDescriptionLanguageConvertOptions>
{
    /// <summary>
    /// The source list is the union of four CanLoad sets, and each source is paired with the single
    /// Pcl target.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>>
        CanSaveTo = CreateSourceTargetPairs(Enumerable.Concat(Enumerable.Concat(Enumerable.Concat(WordDocumentConverter2.CanLoad, MarkdownLoader.CanLoad), TextLogConverter.CanLoad), ImageLoadFormats.CanLoad), new FileType[] { PageDescriptionLanguageFileType.Pcl });
    public PclConverter(ConversionRequest prerequisites) : base(prerequisites) { }

    protected override void WriteOutput(WordsDocumentWrapper document, Stream result, CancellationToken token = new CancellationToken())
        => document.GetDocument().Save(result, new ZenbeMex.Saving.PclSaveOptions());

    /// <summary>
    /// page is 1-based while PageSet takes a zero-based index, so a request for page 1 prints
    /// PageSet(0).
    /// </summary>
    protected override void WritePage(WordsDocumentWrapper document, Stream result, int page, CancellationToken token = new CancellationToken())
        => document.GetDocument().Save(result, new ZenbeMex.Saving.PclSaveOptions { PageSet = new ZenbeMex.Saving.PageSet(page - 1) });
}
