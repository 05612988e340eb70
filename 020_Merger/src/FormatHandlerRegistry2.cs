/*
 * Maps each supported file format to the handler object that processes it, and hands that object
 * back on request. The constructor fills the table once through RegisterHandlers, and GetHandler
 * only reads it afterwards, so every lookup for a format returns the same handler instance.
 * Several formats share a handler type. Epub, Xps and Tex go to the PDF handler. Html, Mht, Rtf
 * and the OpenDocument text formats go to the words handler. Ps, Txt, Csv and Tsv go to the
 * unsupported handler. Any format not in the table makes GetHandler throw.
 */
using System;

internal sealed class FormatHandlerRegistry2 : FormatRegistryBase
{
    /// <summary>
    /// Keyed by format and filled only by RegisterHandlers. Field initializers run before any
    /// constructor body, so the table already exists when the constructor calls RegisterHandlers.
    /// </summary>
    private readonly System.Collections.Generic.IDictionary<FileFormat2, FormatHandler> _handlers = new System.Collections.Generic.Dictionary<FileFormat2, FormatHandler>();

    public FormatHandlerRegistry2()
    {
        this.RegisterHandlers();
    }

    /// <summary>
    /// Creates a separate handler instance for every entry, even where formats share a handler
    /// type. Dictionary.Add throws ArgumentException on a repeated key, so listing a format twice,
    /// or running this method again on the same instance, fails instead of overwriting the entry.
    /// </summary>
    protected override void RegisterHandlers()
    {
        this._handlers.Add(FileFormat2.Pdf, this.CreatePdfHandler());
        this._handlers.Add(FileFormat2.Epub, this.CreatePdfHandler());
        this._handlers.Add(FileFormat2.Xps, this.CreatePdfHandler());
        this._handlers.Add(FileFormat2.Ps, this.CreateUnsupportedHandler());
        this._handlers.Add(FileFormat2.Tex, this.CreatePdfHandler());
        this._handlers.Add(FileFormat2.Doc, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Docm, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Docx, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Dot, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Dotm, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Dotx, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Rtf, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Odt, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Ott, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Html, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Mht, this.CreateWordsHandler());
        this._handlers.Add(FileFormat2.Txt, this.CreateUnsupportedHandler());
        this._handlers.Add(FileFormat2.Csv, this.CreateUnsupportedHandler());
        this._handlers.Add(FileFormat2.Tsv, this.CreateUnsupportedHandler());
        this._handlers.Add(FileFormat2.Xls, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Xlsx, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Xlsm, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Xlsb, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Ods, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Xltm, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Xltx, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Xlt, this.CreateSpreadsheetHandler());
        this._handlers.Add(FileFormat2.Ppt, this.CreatePresentationHandler());
        this._handlers.Add(FileFormat2.Pptx, this.CreatePresentationHandler());
        this._handlers.Add(FileFormat2.Pps, this.CreatePresentationHandler());
        this._handlers.Add(FileFormat2.Ppsx, this.CreatePresentationHandler());
        this._handlers.Add(FileFormat2.Odp, this.CreatePresentationHandler());
        this._handlers.Add(FileFormat2.Otp, this.CreatePresentationHandler());
        this._handlers.Add(FileFormat2.Vsdx, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vsdm, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vssx, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vssm, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vtx, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vstm, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vdx, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vstx, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.Vsx, this.CreateVisioHandler());
        this._handlers.Add(FileFormat2.One, this.CreateOneNoteHandler());
    }

    /// <summary>
    /// Returns the registered handler for type, or throws FileTypeNotSupportedException when the
    /// format has no entry. The message names WordMergerFactory whichever caller asked.
    /// </summary>
    public FormatHandler GetHandler(FileFormat2 type)
    {
        if (!this._handlers.ContainsKey(type))
        {
            throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(System.String.Format("File with type {0} does not supported by WordMergerFactory", type));
        }

        return this._handlers[type];
    }

    private FormatHandler CreatePdfHandler()
    {
        return new PdfHandler();
    }

    private FormatHandler CreateWordsHandler()
    {
        return new DocumentPageExporter();
    }

    private FormatHandler CreatePresentationHandler()
    {
        return new PresentationHandler();
    }

    private FormatHandler CreateSpreadsheetHandler()
    {
        return new SpreadsheetHandler();
    }

    private FormatHandler CreateVisioHandler()
    {
        return new VisioHandler();
    }

    private FormatHandler CreateOneNoteHandler()
    {
        return new OneNoteHandler();
    }

    /// <summary>
    /// Formats mapped here get an UnsupportedRemoveHandler instead of a handler for their document
    /// family.
    /// </summary>
    private FormatHandler CreateUnsupportedHandler()
    {
        return new UnsupportedRemoveHandler();
    }
}
