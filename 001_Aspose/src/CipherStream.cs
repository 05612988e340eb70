/// <summary>
/// Reads from a source stream and writes every byte it hands out into a second stream, so the copy
/// ends up holding exactly what the caller has read. Read writes only the count actually returned,
/// and ReadByte skips the -1 end marker. Disposing this wrapper disposes both streams.
/// </summary>
sealed class CipherStream : ReadOnlyStreamBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.IO.Stream source;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.IO.Stream copy;

    public CipherStream(System.IO.Stream c, System.IO.Stream e)
    {
       source = c;
       copy = e;
    }

    protected override void Dispose(bool c)
    {
        if (c)
        {
            this.source.Dispose();
            this.copy.Dispose();
        }
        base.Dispose(c);
    }

    public override int Read(byte[] c, int e, int g)
    {
        int i = this.source.Read(c, e, g);
        if (i > 0)
        {
            this.copy.Write(c, e, i);
        }
        return i;
    }

    public override int ReadByte()
    {
        int c = this.source.ReadByte();
        if (c >= 0)
        {
            this.copy.WriteByte((byte)c);
        }
        return c;
    }
}
