/*
 * Wraps a document by reading the request's source stream with default load options and reports
 * document info through an adapter.
 */
using GalnoRas.Conversion.Contracts;

internal sealed class DocumentLoader : WordsDocumentWrapper
{
    /// <summary>
    /// Without explicit settings, the base gets a fresh ConverterRegistry.
    /// </summary>
    public DocumentLoader(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    public DocumentLoader(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }

    public override void LoadDocument()
    {
        // The loaded document goes into the inherited document field, so later getters see it only
        // after this call.
        document = DocumentLoader2.LoadCadWithOptions(GetSourceStream(), new ZenbeMex.Loading.LoadOptions());
    }

    public override IDocumentInfo DocumentInfo
    {
        // Each access builds a new adapter around the current document.
        get { return new WordDocumentInfoAdapter(GetDocument(), GetPageCount2(), GetPageCount2()); }
    }
}
