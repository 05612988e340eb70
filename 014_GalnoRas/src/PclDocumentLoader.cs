/*
 * Loads a PCL source into the document field through DocumentLoader2 and reports document info
 * built from it. It registers itself as the warning handler so that load warnings never stop
 * loading. Load has to run before GetDocumentInfo, because that method reads the loaded document
 * and page count.
 */
using DraneZo;

internal sealed class PclDocumentLoader : PdfSourceDocument, IWarningCallback
{
    internal PclDocumentLoader(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    internal PclDocumentLoader(ConvertRequestBuilder builder, LoadSettings settings)
        : base(builder, settings)
    {
    }

    public override void Load()
    {
        // SupressErrors is turned on and warnings go to this instance's Warning method.
        var loadOptions = new PclLoadOptions()
        {
            WarningHandler = this,
            SupressErrors = true
        };
        document = DocumentLoader2.LoadCadWithOptions(base.GetSourceStream(), loadOptions);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
    {
        // The same GetPageCount2 result is passed for both page-count arguments.
        return new GalnoRas.Conversion.Contracts.PclDocumentInfo(GetDocument(), base.GetPageCount2(), base.GetPageCount2());
    }

    /// <summary>
    /// Every warning is answered with Continue, so no warning aborts the load.
    /// </summary>
    public ReturnAction Warning(WarningInfo info)
    {
        return ReturnAction.Continue;
    }
}
