/// <summary>
/// Gathers named entries into a resource collection that the provider creates and that is attached
/// with CompressionLevel4.Level5 at construction. Streams are added as given, byte arrays get
/// compression set to 0, and AttachStream removes the stream passed to the constructor from the
/// collection.
/// </summary>
internal sealed class DiagnosticSink
{
    private readonly IResourceCollection2 resources;

    private readonly System.IO.Stream outputStream;

    public DiagnosticSink(ResourceProvider3 provider, System.IO.Stream stream)
    {
        resources = provider.CreateCollection();
        resources.Attach(CompressionLevel4.Level5);
        outputStream = stream;
    }

    public void WriteNamedStream(
        string name,
        System.IO.Stream stream)
    {
        resources.AddStream(name, null, stream);
    }

    public void WriteBytes(
        string name,
        byte[] data)
    {
        resources.AddBytes(name, null, data).SetCompression(0);
    }

    public void AttachStream()
    {
        resources.Remove(outputStream);
    }
}
