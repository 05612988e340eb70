/// <summary>
/// Initialize must run first: it creates the loader, builds the content builder from the options
/// and resets its document. WriteItems then loads items into that builder, and WriteTo hands the
/// output stream to it.
/// </summary>
internal sealed class DocumentWriter4
{
    private AsyncDocumentLoader loader;
    private ContentBuilder2 builder;
    private DocumentOptions options;

    public void Initialize(DocumentOptions options)
    {
        loader = new AsyncDocumentLoader();
        this.options = options;
        builder = new ContentBuilder2(this.options);
        builder.ResetDocument();
    }

    public void WriteItems(System.Collections.Generic.List<SizedItem> items)
    {
        loader.LoadAll(items, (IGraphicsOps)builder, options.GetSettings());
    }

    public void WriteTo(System.IO.Stream output)
    {
        builder.ReadDocument(output);
    }
}
