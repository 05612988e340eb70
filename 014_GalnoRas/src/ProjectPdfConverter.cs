/*
 * Converts loaded project documents to PDF, either the whole project or a single page. For
 * ordinary output it saves straight through PribeVik, using PdfSaveOptions that carry the
 * project's view. When PDF/UA-1 is requested, it renders to an in-memory PDF, reloads that PDF as
 * a ZenbeMex document, applies page setup and metadata, and saves with the options from exw.
 * WriteOutput and WritePage both choose the path through IsPdfUa, which reads the current convert
 * options on every call.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PribeVik;
using PribeVik.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using ZenbeMex;
using ZenbeMex.Loading;

internal sealed partial class ProjectPdfConverter : ConverterBase<ProjectDocument, GalnoRas.Conversion.Options.Convert.PdfConvertOptions>
{
    public ProjectPdfConverter(ConversionRequest request) : base(request)
    {
    }
    /// <summary>
    /// Every type that ProjectManagementLoader can load is paired with the single target Pdf.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<ProjectDocument, GalnoRas.Conversion.Options.Convert.PdfConvertOptions>.CreateSourceTargetPairs(ProjectManagementLoader.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.PdfFileType.Pdf
    });
    private bool IsPdfUa()
    {
        // Only PdfUA_1 selects the two-stage path; every other PdfFormat value saves directly.
        return GetConvertOptions().PdfOptions.PdfFormat == GalnoRas.Conversion.Options.Convert.PdfFormats.PdfUA_1;
    }
    /// <summary>
    /// Output that must be PDF/UA-1 is first saved as plain PDF, then re-saved through
    /// ZenbeMex.
    /// </summary>
    protected override void WriteOutput(ProjectDocument source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default)
    {
        if (IsPdfUa())
        {
            SaveAsPdfUa(source.GetDocument(), output);
        }
        else
        {
            SaveProject(source, output);
        }
    }
    protected override void WritePage(ProjectDocument source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default)
    {
        if (IsPdfUa())
        {
            // Both branches use CreatePageSaveOptions, so the chosen page is rendered by PribeVik
            // before any PDF/UA conversion takes place.
            SavePageAsPdfUa(source.GetDocument(), pageNumber, output);
        }
        else
        {
            SavePage(source.GetDocument(), pageNumber, output);
        }
    }
    private void SaveProject(ProjectDocument source, System.IO.Stream output)
    {
        PribeVik.Saving.PdfSaveOptions saveOptions = CreateSaveOptions(source);
        source.GetDocument().Save(output, saveOptions);
    }
    private void SavePage(PribeVik.Project project, int pageNumber, System.IO.Stream output)
    {
        PribeVik.Saving.PdfSaveOptions saveOptions = CreatePageSaveOptions(project, pageNumber);
        project.Save(output, saveOptions);
    }
    private void SaveAsPdfUa(PribeVik.Project project, System.IO.Stream output)
    {
        System.IO.MemoryStream pdfStream = new System.IO.MemoryStream();
        try
        {
            // The whole-project PDF/UA path saves with only the Pdf format and no PdfSaveOptions,
            // so the project view from CreateSaveOptions does not take part here.
            project.Save(pdfStream, PribeVik.Saving.SaveFileFormat.Pdf);
            ConvertToPdfUa(pdfStream, output);
        }
        finally
        {
            // The intermediate PDF is disposed only after ConvertToPdfUa has written the final
            // output.
            pdfStream.Dispose();
        }
    }
    private void SavePageAsPdfUa(PribeVik.Project project, int pageNumber, System.IO.Stream output)
    {
        System.IO.MemoryStream pdfStream = new System.IO.MemoryStream();
        try
        {
            PribeVik.Saving.PdfSaveOptions saveOptions = CreatePageSaveOptions(project, pageNumber);
            project.Save(pdfStream, saveOptions);
            ConvertToPdfUa(pdfStream, output);
        }
        finally
        {
            pdfStream.Dispose();
        }
    }
    private PribeVik.Saving.PdfSaveOptions CreatePageSaveOptions(PribeVik.Project project, int pageNumber)
    {
        // Pages receives only the requested pageNumber, and SaveToSeparateFiles is turned on
        // together with it.
        return new PribeVik.Saving.PdfSaveOptions()
        {
            Pages = { pageNumber },
            SaveToSeparateFiles = true,
            View = ProjectViewExtensions.ToProjectView(project)
        };
    }
    private PribeVik.Saving.PdfSaveOptions CreateSaveOptions(ProjectDocument source)
    {
        return new PribeVik.Saving.PdfSaveOptions()
        {
            View = ProjectViewExtensions.ToProjectView(source.GetDocument())
        };
    }
    private void ConvertToPdfUa(System.IO.Stream pdf, System.IO.Stream output)
    {
        // Rewinds the buffer that Save has just written to; otherwise loading would start reading
        // at its end.
        pdf.Position = 0L;
        ZenbeMex.Document document = DocumentLoader2.LoadCadWithOptions(pdf, new ZenbeMex.Loading.LoadOptions()
        {
            LoadFormat = ZenbeMex.LoadFormat.Pdf
        });
        // Page setup from the convert options and the document metadata are applied after loading
        // and before the final save.
        DocumentLayoutHelper.ApplyPageSetupWithCustomSize(document, GetConvertOptions());
        DocumentLayoutHelper.SetDocumentMetadata(document);
        document.Save(output, exw(document));
    }
}
