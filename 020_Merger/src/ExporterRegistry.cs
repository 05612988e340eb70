using System.Collections.Generic;
using GalnoRas.Merger.Exceptions;

/// <summary>
/// Maps each file format to the exporter that handles it.
/// </summary>
internal sealed class ExporterRegistry : FormatRegistryBase 
{
    readonly IDictionary<FileFormat2, ExporterBase> exporters = new Dictionary<FileFormat2, ExporterBase>();

    public ExporterRegistry()
    {
        InitializeExporters();
    }

    protected override void InitializeExporters()
    {
        // Each call makes a new exporter, so formats of one family do not share an instance; a
        // format added twice makes Dictionary.Add throw.
        exporters.Add(FileFormat2.Pdf, CreatePdfExporter());
        // Xps, Epub and Tex are sent to the unsupported exporter, unlike in the rotation registry,
        // which sends them to the PDF handler.
        exporters.Add(FileFormat2.Xps, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Epub, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Tex, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Doc, CreateWordsExporter());
        exporters.Add(FileFormat2.Docm, CreateWordsExporter());
        exporters.Add(FileFormat2.Docx, CreateWordsExporter());
        exporters.Add(FileFormat2.Dot, CreateWordsExporter());
        exporters.Add(FileFormat2.Dotm, CreateWordsExporter());
        exporters.Add(FileFormat2.Dotx, CreateWordsExporter());
        // Txt, Rtf, Html and Mht are word-processing formats, yet they go to the unsupported
        // exporter rather than the Words one.
        exporters.Add(FileFormat2.Txt, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Rtf, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Odt, CreateWordsExporter());
        exporters.Add(FileFormat2.Ott, CreateWordsExporter());
        exporters.Add(FileFormat2.Html, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Mht, CreateUnsupportedExporter());         
        exporters.Add(FileFormat2.Xls, CreateCellsExporter());
        exporters.Add(FileFormat2.Xlsx, CreateCellsExporter());
        exporters.Add(FileFormat2.Xlsm, CreateCellsExporter());
        exporters.Add(FileFormat2.Xlsb, CreateCellsExporter());   
        exporters.Add(FileFormat2.Xltm, CreateCellsExporter());
        exporters.Add(FileFormat2.Xltx, CreateCellsExporter());
        exporters.Add(FileFormat2.Xlt, CreateCellsExporter());
        // Csv and Ods are left out of the Cells exporter, although the other spreadsheet formats
        // above use it.
        exporters.Add(FileFormat2.Csv, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Ods, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Ppt, CreateSlidesExporter());
        exporters.Add(FileFormat2.Pptx, CreateSlidesExporter());
        exporters.Add(FileFormat2.Pps, CreateSlidesExporter());
        exporters.Add(FileFormat2.Ppsx, CreateSlidesExporter());
        exporters.Add(FileFormat2.Odp, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Otp, CreateUnsupportedExporter());
        // Every diagram format is registered as unsupported, so lookups for them return a handler
        // instead of throwing.
        exporters.Add(FileFormat2.Vsdx, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vsdm, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vssx, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vssm, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vtx, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vstm, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vdx, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vstx, CreateUnsupportedExporter());
        exporters.Add(FileFormat2.Vsx, CreateUnsupportedExporter());
        // The One format is the only one given the note exporter.
        exporters.Add(FileFormat2.One, CreateNoteExporter());
    }

    /// <summary>
    /// Throws only for formats with no entry; formats mapped to the unsupported exporter are
    /// returned normally.
    /// </summary>
    public ExporterBase GetExporter(FileFormat2 type)
    {
        if (!exporters.ContainsKey(type))
        {
            throw new FileTypeNotSupportedException(string.Format("Inner comparisons on {0} type is not supported", type));
        }
        return exporters[type];
    }

    private ExporterBase CreatePdfExporter()
    {
        return new PdfSecurityProcessor();
    }

    private ExporterBase CreateWordsExporter()
    {
        return new WordsConverter();
    }

    private ExporterBase CreateSlidesExporter()
    {
        return new PowerPointExporter();
    }

    private ExporterBase CreateCellsExporter()
    {
        return new WorkbookConverter();
    }

    private ExporterBase CreateNoteExporter()
    {
        return new VisioExporter();
    }

    private ExporterBase CreateUnsupportedExporter()
    {
        return new UnsupportedOperationHandler();
    }
}
