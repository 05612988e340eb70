using System.Collections.Generic;

using GalnoRas.Merger.Exceptions;

#pragma warning disable
internal sealed class FormatHandlerRegistry : FormatRegistryBase
{
    private readonly IDictionary<FileFormat2, IDocumentProcessor> handlers = new Dictionary<FileFormat2, IDocumentProcessor>();

    public FormatHandlerRegistry()
    {
        RegisterHandlers();
    }

    protected override void RegisterHandlers()
    {
        handlers.Add(FileFormat2.Pdf, CreatePdfHandler());
        handlers.Add(FileFormat2.Epub, CreatePdfHandler());
        handlers.Add(FileFormat2.Xps, CreatePdfHandler());
        handlers.Add(FileFormat2.Ps, CreateTextHandler());
        handlers.Add(FileFormat2.Tex, CreatePdfHandler());
        handlers.Add(FileFormat2.Doc, CreateWordsHandler());
        handlers.Add(FileFormat2.Docm, CreateWordsHandler());
        handlers.Add(FileFormat2.Docx, CreateWordsHandler());
        handlers.Add(FileFormat2.Dot, CreateWordsHandler());
        handlers.Add(FileFormat2.Dotm, CreateWordsHandler());
        handlers.Add(FileFormat2.Dotx, CreateWordsHandler());
        handlers.Add(FileFormat2.Rtf, CreateWordsHandler());
        handlers.Add(FileFormat2.Odt, CreateWordsHandler());
        handlers.Add(FileFormat2.Ott, CreateWordsHandler());
        handlers.Add(FileFormat2.Html, CreateWordsHandler());
        handlers.Add(FileFormat2.Mht, CreateWordsHandler());
        handlers.Add(FileFormat2.Txt, CreateTextHandler());
        handlers.Add(FileFormat2.Csv, CreateTextHandler());
        handlers.Add(FileFormat2.Tsv, CreateTextHandler());
        handlers.Add(FileFormat2.Xls, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlsx, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlsm, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlsb, CreateCellsHandler());
        handlers.Add(FileFormat2.Ods, CreateCellsHandler());
        handlers.Add(FileFormat2.Xltm, CreateCellsHandler());
        handlers.Add(FileFormat2.Xltx, CreateCellsHandler());
        handlers.Add(FileFormat2.Xlt, CreateCellsHandler());
        handlers.Add(FileFormat2.Ppt, CreateSlidesHandler());
        handlers.Add(FileFormat2.Pptx, CreateSlidesHandler());
        handlers.Add(FileFormat2.Pps, CreateSlidesHandler());
        handlers.Add(FileFormat2.Ppsx, CreateSlidesHandler());
        handlers.Add(FileFormat2.Odp, CreateSlidesHandler());
        handlers.Add(FileFormat2.Otp, CreateSlidesHandler());
        handlers.Add(FileFormat2.Vsdx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vsdm, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vssx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vssm, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vtx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vstm, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vdx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vstx, CreateDiagramHandler());
        handlers.Add(FileFormat2.Vsx, CreateDiagramHandler());
        handlers.Add(FileFormat2.One, CreateNoteHandler());
    }

    public IDocumentProcessor GetHandler(FileFormat2 format)
    {
        if (!handlers.ContainsKey(format))
            throw new FileTypeNotSupportedException(
                string.Format(ResourceStrings.GetString(-1934670545), format));
        return handlers[format];
    }

    private IDocumentProcessor CreatePdfHandler()
    {
        return new PdfHandler();
    }

    private IDocumentProcessor CreateWordsHandler()
    {
        return new PageRangeExtractor();
    }

    private IDocumentProcessor CreateSlidesHandler()
    {
        return new PresentationHandler();
    }

    private IDocumentProcessor CreateCellsHandler()
    {
        return new WorkbookExporter();
    }

    private IDocumentProcessor CreateDiagramHandler()
    {
        return new DiagramHandler();
    }

    private IDocumentProcessor CreateNoteHandler()
    {
        return new NoteHandler();
    }

    private IDocumentProcessor CreateTextHandler()
    {
        return new TextHandler();
    }

    private IDocumentProcessor CreatePdfConversionHandler()
    {
        return new PdfDocumentConverter();
    }
}
