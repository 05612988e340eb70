/*
 * Forward-only stream wrapper that passes reads and writes to an inner stream while feeding every
 * transferred byte to a CRC calculator, whose byte total serves as the position. An optional
 * maximum length caps how much can be read, and the sentinel -99 means no limit. Closing also
 * closes the inner stream unless leaveOpen is set.
 */
using System.IO;
using GalnoRas.Metadata.Exceptions;

internal sealed class ZipEntryData : System.IO.Stream, System.IDisposable
{
    internal System.IO.Stream InnerStream;
    /// <summary>
    /// Sentinel meaning no read limit; in that case Length reports the inner stream's length.
    /// </summary>
    private static readonly long NoLength = -99;
    private Crc32Calculator crc;
    private long maxLength = ZipEntryData.NoLength;
    private bool leaveOpen;
    private ZipEntryData(bool a, long b, System.IO.Stream l, Crc32Calculator x)
    {
        this.InnerStream = l;
        this.crc = x ?? new Crc32Calculator();
        this.maxLength = b;
        this.leaveOpen = a;
    }
    /// <summary>
    /// Counts bytes read or written through this wrapper, not the inner stream's position.
    /// </summary>
    public long GetPosition() => this.crc.GetTotalBytes();

    public int GetStateCode() => this.crc.GetHash();

    public bool GetLeaveOpen() => this.leaveOpen;

    public void SetLeaveOpen(bool a)
    {
        this.leaveOpen = a;
    }
    public override int Read(byte[] a, int b, int l)
    {
        var x = l;
        if (this.maxLength != ZipEntryData.NoLength)
        {
            // Reads are clipped to the bytes left under the limit: with a limit of 100 and 90
            // already read, a request for 50 reads at most 10, and once 100 is reached every read
            // returns 0.
            if (this.crc.GetTotalBytes() >= this.maxLength)
                return 0;
            var y = this.maxLength - this.crc.GetTotalBytes();
            if (y < l)
                x = (int)y;
        }
        var retVal = this.InnerStream.Read(a, b, x);
        if (retVal > 0)
            this.crc.Update(a, b, retVal);
        return retVal;
    }
    public override void Write(byte[] a, int b, int l)
    {
        var x = l;
        if (x > 0)
            this.crc.Update(a, b, l);
        this.InnerStream.Write(a, b, l);
    }
    public override bool CanRead => this.InnerStream.CanRead;

    public override bool CanSeek => false;

    public override bool CanWrite => this.InnerStream.CanWrite;

    public override void Flush()
    {
        this.InnerStream.Flush();
    }
    public override long Length => this.maxLength == ZipEntryData.NoLength ? this.InnerStream.Length : this.maxLength;
    public override long Position
    {
        get => this.crc.GetTotalBytes();
        set => throw new System.NotSupportedException();
    }
    public override long Seek(long a, System.IO.SeekOrigin b)
    {
        throw new System.NotSupportedException();
    }
    public override void SetLength(long a)
    {
        throw new System.NotSupportedException();
    }

    void System.IDisposable.Dispose()
    {
        this.Close();
    }
    public override void Close()
    {
        base.Close();
        if (!this.leaveOpen)
            this.InnerStream.Close();
    }
}
