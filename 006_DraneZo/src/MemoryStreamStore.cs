/// <summary>
/// Keeps named streams in memory. Open hands back the stored stream rewound to position 0, or an
/// entry with a null stream for an unknown name, and never creates one. OpenOutputFile creates a
/// RewindableMemoryStream on first use of a name and rewinds it. Entries for the same name share
/// one stream object, so their positions are shared. CopyTo writes each stream to another source,
/// and Dispose does nothing.
/// </summary>
internal sealed class MemoryStreamStore : IResourceSource3, IConnectionFactory, System.IDisposable
{
    /// <summary>
    /// Keys use the default string comparer, so names are case-sensitive.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.IO.Stream> streams = new System.Collections.Generic.Dictionary<string, System.IO.Stream>();
    public MemoryStreamStore()
    {
    }
    public StreamEntry Open(string a, bool b = false)
    {
        System.IO.Stream c;
        bool d = !streams.TryGetValue(a, out c);
        StreamEntry e;
        if (d)
        {
            e = new StreamEntry(null, a);
        }
        else
        {
            c.Position = 0;
            e = new StreamEntry(c, a);
        }
        return e;
    }
    public StreamEntry OpenOutputFile(string a)
    {
        System.IO.Stream b;
        bool c = !streams.TryGetValue(a, out b);
        if (c)
        {
            b = new RewindableMemoryStream();
            streams.Add(a, b);
        }
        b.Position = 0;
        StreamEntry d = new StreamEntry(b, a);
        return d;
    }
    internal void CopyTo(IResourceSource3 a)
    {
        string c;
        StreamEntry e;
        foreach (string i in this.streams.Keys)
        {
            c = i;
            StreamEntry j = this.Open(c, false);
            e = j;
            // The destination entry is disposed in finally after each copy, even if a read or
            // write throws.
            StreamEntry b = a.OpenOutputFile(c);
            try
            {
                byte[] d = new byte[4096];
                int f;
                // Copies in 4096-byte chunks until Read returns 0.
                while ((f = e.GetStream().Read(d, 0, 4096)) > 0)
                {
                    b.GetStream().Write(d, 0, f);
                }
            }
            finally
            {
                if (b != null)
                {
                    ((System.IDisposable)b).Dispose();
                }
            }
        }
    }
    public void Dispose()
    {
    }
}
