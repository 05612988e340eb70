/// <summary>
/// Base for named commands that run with string arguments and read resources. Initialize stores the
/// resource provider, writer source and stream, then returns the same object. It must run before
/// the protected helpers, because those fields stay null until then.
/// </summary>
internal abstract class EmbeddedResourceCommand
{
    private IResourceSource3 provider;
    private IWriterSource writerSource;
    private System.IO.Stream stream;

    public abstract string GetName();

    public abstract void Run(string[] p0);

    protected IWriterSource GetContext()
    {
        IWriterSource a = writerSource;

        return a;
    }

    protected System.IO.Stream GetStream()
    {
        System.IO.Stream a = stream;

        return a;
    }

    protected System.IO.StreamReader OpenReader(string a)
    {
        // The result's stream is checked, not the call. A null stream is reported as a missing
        // resource under the entry's name.
        StreamEntry b = provider.Open(a, false);

        if (b.GetStream() == null)
        {
            throw new ResourceNotFoundException(string.Format(StringDecoder2.GetString(1579638453), b.GetName()));
        }

        // The caller owns this reader, and disposing it also closes the entry's stream.
        System.IO.StreamReader c = new System.IO.StreamReader(b.GetStream());

        return c;
    }

    internal EmbeddedResourceCommand Initialize(IResourceSource3 a, IWriterSource b, System.IO.Stream c)
    {
        provider = a;
        writerSource = b;
        stream = c;

        EmbeddedResourceCommand d = this;

        return d;
    }
}
