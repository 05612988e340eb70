/*
 * Saves a loaded PdfSourceDocument as XPS, from PDF, PCL, PS, CGM, XPS, OXPS or TeX sources to the
 * single XPS target. WriteOutput saves the whole document with default XpsSaveOptions. WritePage
 * copies one page into a new document from DocumentLoader2.CreatePdf and saves only that one.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PageDescriptionLanguageConverter4 : ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>
{
    public PageDescriptionLanguageConverter4(ConversionRequest request) : base(request)
    {
    }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<PdfSourceDocument, PageDescriptionLanguageConvertOptions>.CreateSourceTargetPairs(
        new FileType[]
        {
            PdfFileType.Pdf,
            PageDescriptionLanguageFileType.Pcl,
            PageDescriptionLanguageFileType.Ps,
            PageDescriptionLanguageFileType.Cgm,
            PageDescriptionLanguageFileType.Xps,
            PageDescriptionLanguageFileType.Oxps,
            PageDescriptionLanguageFileType.Tex
        },
        new FileType[] { PageDescriptionLanguageFileType.Xps });

    protected override void WriteOutput(PdfSourceDocument source, Stream converted, CancellationToken ct = default)
    {
        var saveOptions = new DraneZo.XpsSaveOptions();
        source.GetDocument().Save(converted, saveOptions);
    }

    protected override void WritePage(PdfSourceDocument source, Stream converted, int pageNumber, CancellationToken ct = default)
    {
        var saveOptions = new DraneZo.XpsSaveOptions();
        // The single-page document is disposed after saving, so only converted keeps the result.
        using (var pageDocument = DocumentLoader2.CreatePdf())
        {
            // pageNumber is passed straight to the Pages indexer without any range check here.
            pageDocument.Pages.Add(source.GetDocument().Pages[pageNumber]);
            pageDocument.Save(converted, saveOptions);
        }
    }
}
