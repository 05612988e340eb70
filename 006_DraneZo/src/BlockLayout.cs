/*
 * Converts block numbers to byte offsets and back in two layouts, and pads a writer's stream with
 * 0xFFFFFFFF words up to a 512-byte boundary.
 */
using System.IO;

internal static class BlockLayout
{
    internal static long BlockToOffset(uint block, bool large)
    {
        if (large)
        {
            // Large layout uses 512-byte blocks offset by one, so block 0 maps to offset 512.
            return (long)((block + 1U) * 512U);
        }
        return (long)(block * 64U);
    }

    internal static uint OffsetToBlock(long offset, bool large)
    {
        if (large)
        {
            return (uint)(offset / 512L - 1L);
        }
        return (uint)(offset / 64L);
    }

    internal static void PadToBlockBoundary(BinaryWriter writer)
    {
        while (writer.BaseStream.Position % 512L != 0L)
        {
            writer.Write(4294967295U);
        }
    }
}
