/*
 * Pairs a stream with a file name; disposing the entry disposes the stream, so the entry owns the
 * stream once constructed.
 */
using System.IO;

internal sealed class StreamEntry : System.IDisposable
{
    private readonly string name;
    private readonly System.IO.Stream stream;

    public StreamEntry(System.IO.Stream stream, string fileName)
    {
        name = fileName;
        this.stream = stream;
    }

    public string GetName()
    {
        return name;
    }

    public System.IO.Stream GetStream()
    {
        return stream;
    }

    public void Dispose()
    {
        stream.Dispose();
    }
}
