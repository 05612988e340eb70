/*
 * Saves a loaded word-processing-style document as PDF, either the whole document or a single
 * page. Its source types are the union of four loaders' lists, each paired with Pdf as the only
 * target.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ZenbeMex.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed partial class PdfConverter3 : ConverterBase<WordsDocumentWrapper, PdfConvertOptions>
{
    public PdfConverter3(ConversionRequest request) :
        base(request) { }

    /// <summary>
    /// Word, image, text-log and markdown source types are concatenated, and each one is paired
    /// with PdfFileType.Pdf.
    /// </summary>
    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<WordsDocumentWrapper, PdfConvertOptions>.CreateSourceTargetPairs(
            WordDocumentConverter2.CanLoad.Concat(ImageLoadFormats.CanLoad).Concat(TextLogConverter.CanLoad).Concat(MarkdownLoader.CanLoad),
            new FileType[] { PdfFileType.Pdf });
    
    protected override void WriteOutput(WordsDocumentWrapper versionedFile, Stream outStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        WordsDocumentWrapper doc = versionedFile;
        PdfSaveOptions saveOptions = CreatePdfSaveOptions(doc.GetDocument());
        // Whole-document output uses the save options exactly as CreatePdfSaveOptions builds them.
        doc.GetDocument().Save(outStream, saveOptions);
    }

    protected override void WritePage(WordsDocumentWrapper versionedFile, Stream outStream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        WordsDocumentWrapper doc = versionedFile;
        PdfSaveOptions saveOptions = CreatePdfSaveOptions(doc.GetDocument());
        // Subtracts one from pageNumber, so pageNumber 1 selects PageSet index 0.
        saveOptions.PageSet = new PageSet(pageNumber - 1);
        // Only single-page output forces every font to be embedded.
        saveOptions.FontEmbeddingMode = PdfFontEmbeddingMode.EmbedAll;
        doc.GetDocument().Save(outStream, saveOptions);
    }
}
