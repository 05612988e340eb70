/// <summary>
/// Loads XPS input through DraneZo and reports it as XPS document info. Load reads the source
/// stream and stores the result in the inherited document field, so GetDocument and GetDocumentInfo
/// depend on Load having run first. The request-only constructor gives the base a new
/// ConverterRegistry as its second argument.
/// </summary>
internal sealed class XpsDocumentLoader : PdfSourceDocument
{
    internal XpsDocumentLoader(ConvertRequestBuilder request)
        : base(request, new ConverterRegistry())
    {
    }

    internal XpsDocumentLoader(ConvertRequestBuilder request, LoadSettings settings)
        : base(request, settings)
    {
    }

    /// <summary>
    /// The XPS is loaded through DraneZo with a batch size of 88.
    /// </summary>
    public override void Load()
    {
        DraneZo.XpsLoadOptions loadOptions = new DraneZo.XpsLoadOptions();
        loadOptions.BatchSize = 88;
        // GetSource is cast to Stream. The result replaces whatever document a previous Load
        // stored.
        document = DocumentLoader2.LoadCadWithOptions((System.IO.Stream)GetSource(), (DraneZo.LoadOptions)loadOptions);
    }

    public override GalnoRas.Conversion.Contracts.IDocumentInfo GetDocumentInfo()
    {
        return new GalnoRas.Conversion.Contracts.XpsDocumentInfo(GetDocument(), GetSource(), GetSource());
    }
}
