/*
 * Saves documents held in a WordsDocumentWrapper to eleven word-processing formats, including
 * those loaded as images, text logs or markdown. WriteOutput and WritePage both adjust the loaded
 * document to suit the chosen save options and then save it. WriteOutput saves the whole document,
 * and WritePage saves one extracted page. The adjustments edit the loaded document itself, so they
 * stay in effect for any later save from the same wrapper.
 */
using ZenbeMex;
using ZenbeMex.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

#region Aspose adapters

internal sealed partial class WordDocumentConverter : ConverterBase<WordsDocumentWrapper, WordProcessingConvertOptions>
{
    public WordDocumentConverter(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        WordDocumentConverter2.CanLoad.Concat(ImageLoadFormats.CanLoad).Concat(TextLogConverter.CanLoad).Concat(MarkdownLoader.CanLoad),
        new FileType[]
        {
            WordProcessingFileType.Doc, WordProcessingFileType.Docm, WordProcessingFileType.Docx, WordProcessingFileType.Dot,
            WordProcessingFileType.Dotm, WordProcessingFileType.Dotx, WordProcessingFileType.Rtf, WordProcessingFileType.Odt,
            WordProcessingFileType.Ott, WordProcessingFileType.Txt, WordProcessingFileType.Md
        });

    protected override void WriteOutput(WordsDocumentWrapper document, Stream output, CancellationToken cancellationToken = default)
    {
        Document nativeDocument = document.GetDocument();
        SaveOptions saveOptions = GetSaveOptions(nativeDocument);
        WordProcessingConvertOptions options = GetConvertOptions();
        // Macros are removed only for Docx and Dotx targets; every other target keeps them.
        if (nativeDocument.HasMacros)
            if (options.Format == WordProcessingFileType.Docx || options.Format == WordProcessingFileType.Dotx)
                nativeDocument.RemoveMacros();
        // For Markdown without base64 images, every Shape node is removed before saving, nested
        // ones included.
        if (saveOptions is MarkdownSaveOptions markdownSaveOptions && !markdownSaveOptions.ExportImagesAsBase64)
            nativeDocument.GetChildNodes(NodeType.Shape, true).Clear();
        // RTF targets first have their VML shapes turned into text boxes.
        if (saveOptions is RtfSaveOptions)
            document.ConvertVmlShapesToTextBoxes();
        nativeDocument.Save(output, saveOptions);
    }

    /// <summary>
    /// Unlike WriteOutput, this method removes no macros.
    /// </summary>
    protected override void WritePage(WordsDocumentWrapper document, Stream output, int pageNumber, CancellationToken cancellationToken = default)
    {
        Document nativeDocument = document.GetDocument();
        SaveOptions saveOptions = GetSaveOptions(nativeDocument);
        if (saveOptions is MarkdownSaveOptions markdownSaveOptions && !markdownSaveOptions.ExportImagesAsBase64)
            nativeDocument.GetChildNodes(NodeType.Shape, true).Clear();
        if (saveOptions is RtfSaveOptions)
            document.ConvertVmlShapesToTextBoxes();
        // pageNumber is 1-based: page 3 extracts one page starting at index 2.
        Document portion = nativeDocument.ExtractPages(pageNumber - 1, 1);
        portion.Save(output, saveOptions);
    }
}

#endregion Aspose adapters
