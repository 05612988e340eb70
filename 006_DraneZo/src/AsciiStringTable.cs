/*
 * Presents the segments of a SegmentedBuffer as an indexed table of ASCII strings, and can
 * serialize the whole buffer to bytes. Reads and writes go directly to the buffer. The serialized
 * bytes are cached, and a change handler on the buffer clears that cache, so ToBytes rebuilds it
 * only after a change.
 */
using System.IO;
using System.Text;

sealed class AsciiStringTable : IStringTable
{
    private SegmentedBuffer buffer;
    private byte[] cachedBytes;

    public AsciiStringTable(SegmentedBuffer a)
    {
        buffer = a;
        // When the buffer reports a change, the cached bytes are dropped, and the next ToBytes
        // call writes them again.
        buffer.AddChangedHandler(new System.EventHandler((c, b) => { cachedBytes = null; }));
    }

    [System.Runtime.CompilerServices.IndexerName("Entry")]
    public string this[int a]
    {
        get { return GetValue(((int)(a))); }
        set { SetValue(((string)(value)), ((int)(a))); }
    }

    public int GetLength()
    {
        return buffer.GetSegmentCount();
    }

    public string GetValue(int a)
    {
        int offset;
        int length;
        buffer.GetSegmentRange(((int)(a)), out offset, out length);

        // A zero-length segment reads back as null, not as an empty string.
        if (length == 0) return null;

        return Encoding.ASCII.GetString(buffer.ToDataArray(), offset, length);
    }

    public void SetValue(string a, int b)
    {
        buffer.ReplaceSegment(Encoding.ASCII.GetBytes(((string)(a))), ((int)(b)));
    }

    public void Remove(string a)
    {
        buffer.AppendSegment(Encoding.ASCII.GetBytes(((string)(a))));
    }

    public void RemoveAt(int a)
    {
        buffer.RemoveSegment(((int)(a)));
    }

    public byte[] ToBytes()
    {
        if (cachedBytes == null)
        {
            using (var m = new MemoryStream())
            {
                using (StreamWrapper c = new StreamWrapper((Stream)m, false))
                {
                    new ListWriter(c).WriteList(buffer);
                }

                // The array is read after the wrapper's using block has ended, when the list
                // writer has finished with the stream.
                cachedBytes = m.ToArray();
            }
        }

        return cachedBytes;
    }
}
