/*
 * Read-only stream wrapper that counts the bytes read from an inner stream against a byte budget.
 * Once more bytes than the limit have been read, it throws LimitExceededException. Disposing it
 * also disposes the inner stream unless leaveOpen was set.
 */
using System.Diagnostics;
using System.IO;

internal sealed class LimitedStream : ReadOnlyStreamBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly Stream stream;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly bool leaveOpen;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private long remaining;

    internal LimitedStream(long limit, Stream stream, bool leaveOpen = false)
    {
        this.stream = stream;
        this.leaveOpen = leaveOpen;
        this.remaining = limit;
    }

    internal long GetRemaining()
    {
        return this.remaining;
    }


    public override int Read(byte[] buffer, int offset, int count)
    {
        int read = this.stream.Read(buffer, offset, count);
        // The budget drops only on positive reads, and the check runs after the data is already in
        // the buffer. For example, with a limit of 10, a 12-byte read leaves remaining at -2 and
        // throws.
        if (read > 0 && (this.remaining -= read) < 0L)
        {
            throw new LimitExceededException(StringTable.GetString(-301657942));
        }
        return read;
    }

    public override int ReadByte()
    {
        int value = this.stream.ReadByte();
        // End of stream (-1) costs no budget, so even a limit of 0 lets a caller reach end of
        // stream without an exception.
        if (value >= 0 && --this.remaining < 0L)
        {
            throw new LimitExceededException(StringTable.GetString(-301657942));
        }
        return value;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && !this.leaveOpen)
        {
            this.stream.Dispose();
        }
        base.Dispose(disposing);
    }
}
