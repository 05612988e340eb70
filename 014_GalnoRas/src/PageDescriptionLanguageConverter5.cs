/*
 * Converts documents to TeX by way of PDF. The word-processing document held by the wrapper is
 * saved as PDF into memory. That PDF is loaded again and saved to the output with TeX options.
 * Sources are the types loadable by the word, image, Markdown and text log loaders, and every one
 * of them has TeX as its only target.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DraneZo;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PageDescriptionLanguageConverter5 : ConverterBase<WordsDocumentWrapper, PageDescriptionLanguageConvertOptions>
{
    public PageDescriptionLanguageConverter5(ConversionRequest request)
        : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        CreateSourceTargetPairs(
            WordDocumentConverter2.CanLoad
                .Concat(ImageLoadFormats.CanLoad)
                .Concat(MarkdownLoader.CanLoad)
                .Concat(TextLogConverter.CanLoad),
            new FileType[] { PageDescriptionLanguageFileType.Tex });

    /// <summary>
    /// Convert file to TeX
    /// </summary>
    /// <param name="document">Instance of WordsDocumentWrapper</param>
    /// <param name="outputStream">Output Stream</param>
    /// <param name="cancellationToken">Cancellation Token</param>
    protected override void WriteOutput(WordsDocumentWrapper document, Stream outputStream, CancellationToken cancellationToken = default)
    {

        using (var pdfStream = new MemoryStream())
        {
            document.GetDocument().Save(pdfStream, ZenbeMex.SaveFormat.Pdf);
            // Rewinds after the save so the PDF loader reads from the first byte.
            pdfStream.Position = 0;

            // The loaded PDF is disposed once the TeX output is written, and the memory stream is
            // disposed after it.
            using (var texDocument = DocumentLoader2.LoadPdf(pdfStream, string.Empty))
                texDocument.Save(outputStream, new TeXSaveOptions());
        }
        
    }
    /// <summary>
    /// Convert a page in file to TeX
    /// </summary>
    /// <param name="document">Instance of WordsDocumentWrapper</param>
    /// <param name="outputStream">Output Stream</param>
    /// <param name="pageNumber">Page Number</param>
    /// <param name="cancellationToken">Cancellation Token</param>
    protected override void WritePage(WordsDocumentWrapper document, Stream outputStream, int pageNumber,CancellationToken cancellationToken = default)

    {
        using (var pdfStream = new MemoryStream())
        {
            // Page numbers arrive 1-based, while ExtractPages takes a 0-based start. Page 3
            // therefore extracts index 2 with a count of one, and only that page reaches the PDF.
            document.GetDocument().ExtractPages(pageNumber - 1, 1).Save(pdfStream, ZenbeMex.SaveFormat.Pdf);

            pdfStream.Position = 0;
            using (var texDocument = DocumentLoader2.LoadPdf(pdfStream, string.Empty))
                texDocument.Save(outputStream, new TeXSaveOptions());
        }
    }
}
