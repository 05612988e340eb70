/*
 * A write-only stream that passes every byte written to a wrapped buffered channel.
 */
using System.Diagnostics;

internal sealed class StreamSink : WriteOnlyStream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IBufferedChannel channel;

    public StreamSink(IBufferedChannel channel)
    {
        this.channel = channel;
    }

    public IBufferedChannel GetTarget()
    {
        return this.channel;
    }

    /// <summary>
    /// Arguments are validated first, and a zero count never reaches the channel.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        StreamUtil.ValidateBufferArgs(buffer, offset, count);
        if (count > 0)
        {
            this.channel.Read(buffer, offset, count);
        }
    }

    /// <summary>
    /// Wraps the byte in a one-element array; no argument check is needed.
    /// </summary>
    public override void WriteByte(byte value)
    {
        this.channel.Read(new byte[] { value }, 0, 1);
    }
}
