internal abstract class ContentStreamBase : IStreamWriter4, IRefreshable2
{
    protected DocumentLoader2 source;

    /// <summary>
    /// Gets two helper objects built from a document loader when the instance is created; SetSource
    /// swaps the loader and SetStream sets the stream that GetContentStream returns. Subclasses
    /// supply Refresh.
    /// </summary>
    internal CharacterWriter PageWriter = null;

    internal PathDataParser ImageWriter;

    internal MarkerStreamParser FontWriter;

    internal BufferedStreamSink XObjectWriter;

    internal System.IO.Stream ContentStream = null;

    public ContentStreamBase(DocumentLoader2 loader)
    {
        source = loader;
        // Every helper is created once here, so each one gets the loader passed to this
        // constructor.
        CreateWriters();
    }

    private void CreateWriters()
    {
        PageWriter = new CharacterWriter(source);
        ImageWriter = new PathDataParser(source);
        FontWriter = new MarkerStreamParser(source);
        XObjectWriter = new BufferedStreamSink(source);
    }

    public void SetSource(DocumentLoader2 loader)
    {
        // Only the field changes; CreateWriters is not run again, so the helpers are not rebuilt
        // for the new loader.
        source = loader;
    }

    public System.IO.Stream GetContentStream()
    {
        return ContentStream;
    }

    public void SetStream(System.IO.Stream stream)
    {
        ContentStream = stream;
    }

    public abstract void Refresh();
}
