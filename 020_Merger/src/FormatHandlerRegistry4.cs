using System.Collections.Generic;

internal sealed class FormatHandlerRegistry4 : FormatRegistryBase
{
    private readonly IDictionary<FileFormat2, SlideGeneratorBase> handlers = new Dictionary<FileFormat2, SlideGeneratorBase>();

    public FormatHandlerRegistry4()
    {
        RegisterHandlers();
    }

    protected override void RegisterHandlers()
    {
        handlers.Add(FileFormat2.Pdf, CreatePdfHandler());
        handlers.Add(FileFormat2.Epub, CreatePdfHandler());
        handlers.Add(FileFormat2.Xps, CreatePdfHandler());
        handlers.Add(FileFormat2.Tex, CreatePdfHandler());
        handlers.Add(FileFormat2.Ps, CreatePostScriptHandler());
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
        handlers.Add(FileFormat2.Txt, CreateWordsHandler());
        handlers.Add(FileFormat2.Csv, CreateWordsHandler());
        handlers.Add(FileFormat2.Tsv, CreateWordsHandler());
        handlers.Add(FileFormat2.Xls, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Xlsx, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Xlsm, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Xlsb, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Ods, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Xltm, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Xltx, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Xlt, CreateSpreadsheetHandler());
        handlers.Add(FileFormat2.Ppt, CreatePresentationHandler());
        handlers.Add(FileFormat2.Pptx, CreatePresentationHandler());
        handlers.Add(FileFormat2.Pps, CreatePresentationHandler());
        handlers.Add(FileFormat2.Ppsx, CreatePresentationHandler());
        handlers.Add(FileFormat2.Odp, CreatePresentationHandler());
        handlers.Add(FileFormat2.Otp, CreatePresentationHandler());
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
        handlers.Add(FileFormat2.Bmp, CreateImageHandler());
        handlers.Add(FileFormat2.Png, CreateImageHandler());
        handlers.Add(FileFormat2.Tiff, CreateImageHandler());
    }

    public SlideGeneratorBase GetHandler(FileFormat2 format)
    {
        if (!handlers.ContainsKey(format))
        {
            throw new GalnoRas.Merger.Exceptions.FileTypeNotSupportedException(string.Format(ResourceStrings.GetString(-1934670233), format));
        }
        return handlers[format];
    }

    private SlideGeneratorBase CreateImageHandler()
    {
        return new ImageThumbnailer();
    }

    private SlideGeneratorBase CreatePdfHandler()
    {
        return new PdfThumbnailer();
    }

    private SlideGeneratorBase CreateWordsHandler()
    {
        return new WordsThumbnailer();
    }

    private SlideGeneratorBase CreatePresentationHandler()
    {
        return new PresentationThumbnailer();
    }

    private SlideGeneratorBase CreateSpreadsheetHandler()
    {
        return new SpreadsheetThumbnailer();
    }

    private SlideGeneratorBase CreateDiagramHandler()
    {
        return new DiagramThumbnailer();
    }

    private SlideGeneratorBase CreateNoteHandler()
    {
        return new NoteThumbnailBuilder();
    }

    private SlideGeneratorBase CreatePostScriptHandler()
    {
        return new PostScriptThumbnailer();
    }
}
