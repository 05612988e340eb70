/*
 * A write-only stream that hands each write straight to an IBlockStream2 target.
 */
using System.Diagnostics;

internal sealed class WriteForwarder : WriteOnlyStream
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    readonly IBlockStream2 target;

    public WriteForwarder(IBlockStream2 c)
    {
        target = c;
    }
    public IBlockStream2 GetTarget()
    { return target; }
    public override void Write(byte[] c, int e, int g)
    {
        StreamUtil.axgd(c, e, g);
        // Zero-length writes are not forwarded.
        if (g > 0)
        {
            target.Write(c, e, g);
        }
    }
    public override void WriteByte(byte c)
    {
        // A single byte is sent as a one-element array.
        target.Write(new byte[]
        {
            c
        }, 0, 1);
    }
}
