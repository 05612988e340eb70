/*
 * Maps each supported FileFormat2 value to a DocumentProcessor, filling the table once in the
 * constructor and then serving lookups from GetHandler. Pdf, Epub, Xps and Tex share the PDF
 * processor kind, while Ps gets its own creator. Word, text, spreadsheet, presentation, diagram
 * and note formats each map to their own processor family. Each Add call runs a creator method
 * anew, so every format gets its own processor object. Any format missing from the table makes
 * GetHandler throw FileTypeNotSupportedException.
 */
using System.Collections.Generic;
using GalnoRas.Merger.Exceptions;

internal sealed class FormatHandlerRegistry5 : FormatRegistryBase
{
    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so each format may be registered
    /// only once in InitializeHandlers.
    /// </summary>
    private readonly IDictionary<FileFormat2, DocumentProcessor> handlers =  new  Dictionary<FileFormat2, DocumentProcessor>();

    public FormatHandlerRegistry5()
    {
        // The field initializer runs before this constructor body, so the dictionary already
        // exists when the overridden InitializeHandlers fills it.
        InitializeHandlers();
    }

    /// <summary>
    /// Image formats such as Bmp, Png and Tiff are not registered here, so GetHandler rejects them.
    /// </summary>
    protected override void InitializeHandlers()
    {
        handlers.Add(FileFormat2.Pdf, CreatePdfProcessor());
        handlers.Add(FileFormat2.Epub, CreatePdfProcessor());
        handlers.Add(FileFormat2.Xps, CreatePdfProcessor());
        // Ps alone uses CreatePsProcessor; Epub, Xps and Tex around it go to the PDF processor.
        handlers.Add(FileFormat2.Ps, CreatePsProcessor());
        handlers.Add(FileFormat2.Tex, CreatePdfProcessor());
        handlers.Add(FileFormat2.Doc, CreateWordsProcessor());
        handlers.Add(FileFormat2.Docm, CreateWordsProcessor());
        handlers.Add(FileFormat2.Docx, CreateWordsProcessor());
        handlers.Add(FileFormat2.Dot, CreateWordsProcessor());
        handlers.Add(FileFormat2.Dotm, CreateWordsProcessor());
        handlers.Add(FileFormat2.Dotx, CreateWordsProcessor());
        handlers.Add(FileFormat2.Rtf, CreateWordsProcessor());
        handlers.Add(FileFormat2.Odt, CreateWordsProcessor());
        handlers.Add(FileFormat2.Ott, CreateWordsProcessor());
        handlers.Add(FileFormat2.Html, CreateWordsProcessor());
        handlers.Add(FileFormat2.Mht, CreateWordsProcessor());
        // Txt, Tsv and Csv map to a merger type rather than to one of the splitter types used by
        // the other families.
        handlers.Add(FileFormat2.Txt, CreateTextProcessor());
        handlers.Add(FileFormat2.Tsv, CreateTextProcessor());
        handlers.Add(FileFormat2.Csv, CreateTextProcessor());
        handlers.Add(FileFormat2.Xls, CreateCellsProcessor());
        handlers.Add(FileFormat2.Xlsx, CreateCellsProcessor());
        handlers.Add(FileFormat2.Xlsm, CreateCellsProcessor());
        handlers.Add(FileFormat2.Xlsb, CreateCellsProcessor());
        handlers.Add(FileFormat2.Ods, CreateCellsProcessor());
        handlers.Add(FileFormat2.Xltm, CreateCellsProcessor());
        handlers.Add(FileFormat2.Xltx, CreateCellsProcessor());
        handlers.Add(FileFormat2.Xlt, CreateCellsProcessor());
        handlers.Add(FileFormat2.Ppt, CreateSlidesProcessor());
        handlers.Add(FileFormat2.Pptx, CreateSlidesProcessor());
        handlers.Add(FileFormat2.Pps, CreateSlidesProcessor());
        handlers.Add(FileFormat2.Ppsx, CreateSlidesProcessor());
        handlers.Add(FileFormat2.Odp, CreateSlidesProcessor());
        handlers.Add(FileFormat2.Otp, CreateSlidesProcessor());
        handlers.Add(FileFormat2.Vsdx, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vsdm, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vssx, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vssm, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vtx, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vstm, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vdx, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vstx, CreateDiagramProcessor());
        handlers.Add(FileFormat2.Vsx, CreateDiagramProcessor());
        handlers.Add(FileFormat2.One, CreateNoteProcessor());
    }

    /// <summary>
    /// Returns the same processor object on every call for a given format, since the table is built
    /// only once.
    /// </summary>
    public DocumentProcessor GetHandler(FileFormat2 format)
    {
        // The ContainsKey guard makes an unknown format raise the library's own exception with the
        // format in its message instead of KeyNotFoundException from the indexer.
        if (!handlers.ContainsKey(format))
        {
            throw new  FileTypeNotSupportedException(string.Format(ResourceStrings.bap(-1934668212), format));
        }

        return handlers[format];
    }

    private DocumentProcessor CreatePdfProcessor()
    {
        return new  PdfSplitter();
    }

    private DocumentProcessor CreateWordsProcessor()
    {
        return new  WordsSplitter();
    }

    private DocumentProcessor CreateTextProcessor()
    {
        return new  TextDocumentMerger();
    }

    private DocumentProcessor CreateSlidesProcessor()
    {
        return new  SlideSplitter();
    }

    private DocumentProcessor CreateCellsProcessor()
    {
        return new  WorkbookSplitter();
    }

    private DocumentProcessor CreatePsProcessor()
    {
        return new  lh();
    }

    private DocumentProcessor CreateDiagramProcessor()
    {
        return new  DiagramSplitter();
    }

    private DocumentProcessor CreateNoteProcessor()
    {
        return new  OneNoteSplitter();
    }
}
