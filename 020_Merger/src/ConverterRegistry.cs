using System.Collections.Generic;
using GalnoRas.Merger.Exceptions;

/// <summary>
/// Maps each file format to the handler that rotates its pages.
/// </summary>
internal sealed class ConverterRegistry : FormatRegistryBase
{
    readonly IDictionary<FileFormat2, ConverterHandler> urnProviders = new Dictionary<FileFormat2, ConverterHandler>();

    public ConverterRegistry()
    {
        this.InitializeHandlers();
    }

    protected override void InitializeHandlers()
    {
        // Each format gets its own handler instance, and a format added twice makes Dictionary.Add
        // throw.
        this.urnProviders.Add(FileFormat2.Pdf, CreatePdfHandler());
        // Epub, Xps and Tex use the same PDF rotator as Pdf, so they share its rotation behaviour.
        this.urnProviders.Add(FileFormat2.Epub, CreatePdfHandler());
        this.urnProviders.Add(FileFormat2.Xps, CreatePdfHandler());
        // Ps and all office, diagram and note formats are registered with a handler that does not
        // rotate, so lookups for them succeed instead of throwing.
        this.urnProviders.Add(FileFormat2.Ps, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Tex, CreatePdfHandler());
        this.urnProviders.Add(FileFormat2.Doc, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Docm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Docx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Dot, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Dotm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Dotx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Rtf, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Odt, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Ott, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Html, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Mht, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Txt, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Csv, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Tsv, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xls, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xlsx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xlsm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xlsb, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Ods, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xltm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xltx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Xlt, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Ppt, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Pptx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Pps, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Ppsx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Odp, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Otp, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vsdx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vsdm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vssx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vssm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vtx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vstm, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vdx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vstx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.Vsx, CreateUnsupportedHandler());
        this.urnProviders.Add(FileFormat2.One, CreateUnsupportedHandler());
    }

    /// <summary>
    /// Returns the rotation handler for a format.
    /// </summary>
    public ConverterHandler GetHandler(FileFormat2 fileType)
    {
        // Only formats with no entry at all throw; formats mapped to the non-rotating handler are
        // returned like any other.
        if (!urnProviders.ContainsKey(fileType))
        {
            throw new FileTypeNotSupportedException(string.Format("Merging processing {0} type not supported", fileType));
        }
        return urnProviders[fileType];
    }

    private ConverterHandler CreatePdfHandler()
    {
        return new PdfPageRotator();
    }

    private ConverterHandler CreateUnsupportedHandler()
    {
        return new UnsupportedRotateHandler();
    }
}
