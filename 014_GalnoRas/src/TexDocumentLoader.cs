using System.CodeDom.Compiler;
using GalnoRas.Conversion.Contracts;
using DraneZo;

internal sealed class TexDocumentLoader : PdfSourceDocument, IWarningCallback
{
    /// <summary>
    /// With no settings given, a new ConverterRegistry is used as the load settings.
    /// </summary>
    internal TexDocumentLoader(ConvertRequestBuilder a) : base(a, new ConverterRegistry())
    {
    }

    internal TexDocumentLoader(ConvertRequestBuilder a, LoadSettings b) : base(a, b)
    {
    }

    public override void Load()
    {
        TeXLoadOptions a;
        // This loader is set as the warning handler, so warnings raised while loading go to
        // Warning below.
        a = new TeXLoadOptions { WarningHandler = this, DisableFontLicenseVerifications = true};
        document = DocumentLoader2.LoadPdf(GetSourceStream(), a);
    }

    public override IDocumentInfo GetDocumentInfo() =>
        new TexDocumentInfo(GetDocument(), GetFileType(), GetSourceSize());

    /// <summary>
    /// Every warning is accepted, so loading never stops because of a warning.
    /// </summary>
    public ReturnAction Warning(WarningInfo a)
    {
        return ReturnAction.Continue;
    }
}
