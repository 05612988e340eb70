/*
 * Passes MemoryStream rent and return calls to one shared static ValueHolder6, through GetValue
 * and SetValue.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal static class MemoryStreamPool
{
    internal static ValueHolder6<MemoryStream> streamPool;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static MemoryStream RentStream()
    {
        return streamPool.GetValue();
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static void ReturnStream(MemoryStream stream)
    {
        streamPool.SetValue(stream);
    }
}
