/*
 * Saves Pdf, Pcl, Ps, Cgm, Xps, Oxps and Tex sources to word-processing formats through DraneZo
 * DocSaveOptions. WriteOutput saves the whole loaded document. WritePage copies one page into a
 * new document and saves that. Both build their save options afresh through CreateSaveOptions,
 * which reads the current convert options.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Threading;

/// <summary>
/// Converts PDF documents to word processing formats.
/// </summary>
internal sealed class WordToPdfConverter2 : ConverterBase<PdfSourceDocument, WordProcessingConvertOptions>
{
    public WordToPdfConverter2(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        new FileType[]
        {
            PdfFileType.Pdf, PageDescriptionLanguageFileType.Pcl, PageDescriptionLanguageFileType.Ps, PageDescriptionLanguageFileType.Cgm,
            PageDescriptionLanguageFileType.Xps, PageDescriptionLanguageFileType.Oxps, PageDescriptionLanguageFileType.Tex
        },
        FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    protected override void WriteOutput(PdfSourceDocument document, Stream output, CancellationToken cancellationToken = default)
    {
        DraneZo.SaveOptions saveOptions = CreateSaveOptions();
        document.GetDocument().Save(output, saveOptions);
    }

    protected override void WritePage(PdfSourceDocument document, Stream output, int pageNumber, CancellationToken cancellationToken = default)
    {
        DraneZo.SaveOptions saveOptions = CreateSaveOptions();
        using (DraneZo.Document pageDocument = DocumentLoader2.CreatePdf())
        {
            // pageNumber goes to the Pages indexer with no offset. The new document is disposed
            // once it is saved.
            pageDocument.Pages.Add(document.GetDocument().Pages[pageNumber]);
            pageDocument.Save(output, saveOptions);
        }
    }

    private DraneZo.DocSaveOptions CreateSaveOptions()
    {
        DraneZo.DocSaveOptions saveOptions = new DraneZo.DocSaveOptions { AddReturnToLineEnd = false };
        // Only a Doc target gets Doc format. Every other target, Odt or Rtf included, is written
        // as DocX.
        saveOptions.Format = GetConvertOptions().Format == WordProcessingFileType.Doc
            ? DraneZo.DocSaveOptions.DocFormat.Doc
            : DraneZo.DocSaveOptions.DocFormat.DocX;
        saveOptions.RelativeHorizontalProximity = 2.5f;
        WordProcessingConvertOptions options = GetConvertOptions();
        // Flow recognition is used only when Flow is requested; any other mode falls back to
        // Textbox.
        saveOptions.Mode = options.PdfRecognitionMode == PdfRecognitionMode.Flow
            ? DraneZo.DocSaveOptions.RecognitionMode.Flow
            : DraneZo.DocSaveOptions.RecognitionMode.Textbox;
        // The requested Dpi sets the image resolution on both axes.
        saveOptions.ImageResolutionX = options.Dpi;
        saveOptions.ImageResolutionY = options.Dpi;
        return saveOptions;
    }
}
