/*
 * Converts PDF and page-description documents to TeX. The whole document is saved directly. A
 * single page is copied into a new empty document, which is then saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class TexConverter :
    ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>
{
    public TexConverter(ConversionRequest request) : base(request) { }

    /// <summary>
    /// Seven source types, from Pdf to Tex itself, all map to the single Tex target.
    /// </summary>
    public new static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo =
        ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(
            new FileType[] {
                PdfFileType.Pdf,
                PageDescriptionLanguageFileType.Pcl,
                PageDescriptionLanguageFileType.Ps,
                PageDescriptionLanguageFileType.Cgm,
                PageDescriptionLanguageFileType.Xps,
                PageDescriptionLanguageFileType.Oxps,
                PageDescriptionLanguageFileType.Tex
            },
            new FileType[] {
                PageDescriptionLanguageFileType.Tex
            });

    protected override void WriteOutput(PdfSourceDocument versionedFile, Stream outStream, CancellationToken cancellationToken = default(CancellationToken))
    {
        PdfSourceDocument document = versionedFile;
        // Default TeX save options are used, with nothing taken from the convert options.
        DraneZo.TeXSaveOptions saveOptions = new DraneZo.TeXSaveOptions();
        document.GetDocument().Save(outStream, saveOptions);
    }

    /// <summary>
    /// pageNumber indexes Pages directly; DraneZo pages are 1-based.
    /// </summary>
    protected override void WritePage(PdfSourceDocument versionedFile, Stream outStream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        PdfSourceDocument document = versionedFile;
        DraneZo.TeXSaveOptions saveOptions = new DraneZo.TeXSaveOptions();
        // The temporary document lives inside a using block, so it is disposed after saving even
        // if Save throws.
        using (DraneZo.Document pdfDoc = DocumentLoader2.CreatePdf())
        {
            // Unlike the PDF converter, pageNumber is passed to Pages without subtracting one.
            // Only that page is added to the new document, so the output holds one page.
            pdfDoc.Pages.Add(document.GetDocument().Pages[pageNumber]);
            pdfDoc.Save(outStream, saveOptions);
        }
    }
}
