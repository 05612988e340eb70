/*
 * Static front for a shared abal pool of MemoryStream objects. Rent and Return forward to it, so
 * pool must be assigned before either is called.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal static class MemoryStreamPool
{
    internal static abal<System.IO.MemoryStream> pool;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static MemoryStream Rent()
    {
        return pool.__n6487f6d94ece52d4ffac7260();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void Return(MemoryStream item)
    {
        pool.__nfde0482dc5ce00027b1e3785(item);
    }
}
