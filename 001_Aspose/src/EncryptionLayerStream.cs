/*
 * Write-only stream that forwards each write to the IByteStream target given at construction; a
 * null target is rejected.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

internal sealed class EncryptionLayerStream : WriteOnlyStream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly IByteStream target;

    public EncryptionLayerStream(IByteStream target)
    {
        this.target = target ?? throw new ArgumentNullException(StringTable.xjd(-301807189));
    }

    public IByteStream GetTarget()
    {
        return this.target;
    }

    public override void Write(byte[] buffer, int offset, int count)
    {
        // The arguments go to StreamUtil.axgd before anything else, and a count of 0 never reaches
        // the target.
        StreamUtil.axgd(buffer, offset, count);
        if (count > 0)
        {
            this.target.WriteBytes(buffer, offset, count);
        }
    }

    /// <summary>
    /// The async path is handed to a StreamUtil helper together with this stream instead of calling
    /// the target here.
    /// </summary>
    public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
    {
        return StreamUtil.axgd(this, buffer, offset, count, cancellationToken);
    }

    public override void WriteByte(byte value)
    {
        this.target.WriteByte(value);
    }
}
