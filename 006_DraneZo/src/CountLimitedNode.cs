/*
 * A fixed-size byte buffer node whose reported length is the requested capacity, kept within the
 * Int32 range before the cast. AllocateBuffer applies the same limit to a 64-bit request before
 * creating the array.
 */
using System.Text;

internal sealed class CountLimitedNode
    : ByteBuffer4
{
    private readonly int length;

    internal CountLimitedNode(Context6 context, uint? capacity, uint wishCapacity) : base(context, capacity)
    {
        // 2147483647 is Int32.MaxValue; it is checked here because the cast to int below would
        // otherwise wrap to a negative length.
        if (wishCapacity > 2147483647U)
        {
            ThrowHelper2.ThrowNotAvailable(context.GetState(), StringDecoder2.GetString(1579491037));
        }
        length = (int)wishCapacity;
    }

    internal override int GetLength()
    {
        return length;
    }

    internal static byte[] AllocateBuffer(ContextState state, ulong wishCapacity)
    {
        if (wishCapacity > 2147483647UL)
        {
            ThrowHelper2.ThrowNotAvailable(state, StringDecoder2.GetString(1579487382));
        }
        return new byte[wishCapacity];
    }

    internal override bool IsFixedSize()
    {
        return true;
    }
}
