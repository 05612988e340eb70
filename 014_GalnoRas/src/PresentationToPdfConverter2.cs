/*
 * Saves a DraneZo-loaded document through PptxSaveOptions, pairing the PDF and page-description
 * source types in CanSaveTo with the presentation targets. Whole documents are saved directly,
 * while single pages go through a fresh temporary document.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PresentationToPdfConverter2 : ConverterBase<PdfSourceDocument, PresentationConvertOptions>
{
    public PresentationToPdfConverter2(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        new FileType[]
        {
            PdfFileType.Pdf,
            PageDescriptionLanguageFileType.Pcl,
            PageDescriptionLanguageFileType.Ps,
            PageDescriptionLanguageFileType.Cgm,
            PageDescriptionLanguageFileType.Xps,
            PageDescriptionLanguageFileType.Oxps,
            PageDescriptionLanguageFileType.Tex,
        },
        new FileType[]
        {
            PresentationFileType.Ppt,
            PresentationFileType.Pps,
            PresentationFileType.Pptx,
            PresentationFileType.Ppsx,
            PresentationFileType.Odp,
            PresentationFileType.Otp,
            PresentationFileType.Potx,
            PresentationFileType.Potm,
            PresentationFileType.Pptm,
            PresentationFileType.Ppsm
        });

    protected override void WriteOutput(PdfSourceDocument document, Stream stream, CancellationToken cancellationToken = default(CancellationToken))
    {
        var b = document;
        // A new PptxSaveOptions is created on each call, and the same kind of options is used
        // whatever presentation target was requested.
        DraneZo.SaveOptions saveOptions = new_saveOptions();

        b.GetDocument().Save(stream, saveOptions);
    }

    /// <summary>
    /// Copies the page into a new PDF before saving it on its own; Pages uses DraneZo's 1-based
    /// indexing.
    /// </summary>
    protected override void WritePage(PdfSourceDocument document, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        var d = document;
        DraneZo.SaveOptions saveOptions = new_saveOptions();

        // The temporary document is disposed once the single page has been saved to the stream.
        using (var page = DocumentLoader2.CreatePdf())
        {
            // The incoming pageNumber is used as the index unchanged, so callers must pass a
            // 1-based page number: 1 selects the first page.
            page.Pages.Add(d.GetDocument().Pages[pageNumber]);
            page.Save(stream, saveOptions);
        }
    }

    /// <summary>
    /// Returns default PptxSaveOptions with no settings applied.
    /// </summary>
    private static DraneZo.PptxSaveOptions new_saveOptions()
    {
        return new DraneZo.PptxSaveOptions();
    }
}
