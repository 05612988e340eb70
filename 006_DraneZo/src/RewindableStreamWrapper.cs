/// <summary>
/// Hands out one shared stream, rewound to its start when it can seek; clones wrap the same stream
/// object.
/// </summary>
internal sealed class RewindableStreamWrapper : StreamSource2
{
    private System.IO.Stream stream;

    public RewindableStreamWrapper(System.IO.Stream stream)
    {
        this.stream = stream;
    }

    public override System.IO.Stream OpenStream()
    {
        if (this.stream.CanSeek)
        {
            // A stream that cannot seek is returned at whatever position earlier reads left it.
            this.stream.Seek(0L, System.IO.SeekOrigin.Begin);
        }
        return this.stream;
    }

    public override bool SupportsRange()
    {
        return false;
    }

    public override object Clone()
    {
        return new RewindableStreamWrapper(this.stream);
    }
}
