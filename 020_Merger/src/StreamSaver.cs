using System.IO;

#pragma warning disable
internal sealed class StreamSaver : IStreamTransformer
{
    public StreamSaver()
    {
    }

    public Stream Transform(Stream stream, TransformOptions options)
    {
        TransformEngine engine = new TransformEngine();
        return engine.Execute(stream, options);
    }
}
