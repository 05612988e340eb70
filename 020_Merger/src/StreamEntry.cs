using System.IO;

internal abstract class StreamEntry
{
    private readonly int identifier;
    private Stream stream;

    protected StreamEntry(int identifier) : this(identifier, null)
    {
    }

    protected StreamEntry(int identifier, Stream stream)
    {
        this.identifier = identifier;
        if (stream != null)
        {
            SetStream(stream);
            return;
        }
        SetStream(new MemoryStream());
    }

    public int GetIdentifier()
    {
        return identifier;
    }

    public Stream GetStream()
    {
        return stream;
    }

    public void SetStream(Stream value)
    {
        stream = value;
    }
}
