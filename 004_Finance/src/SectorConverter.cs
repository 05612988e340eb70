/*
 * Converts between sector indices and byte offsets. Big-block index 0 starts after the first 512
 * bytes, so index 2 maps to 1536, while small-block index 2 maps to 128. PadToSector writes
 * all-ones words up to the next 512-byte boundary.
 */
using System.IO;

internal sealed class SectorConverter
{
    private const uint BigBlockSize = 512;
    private const uint SmallBlockSize = 64;

    internal static long SectorToOffset(uint index, bool isBigBlock)
    {
        if (isBigBlock)
            return (index + 1u) * BigBlockSize;
        else
            return index * SmallBlockSize;
    }

    internal static uint OffsetToSector(long offset, bool isBigBlock)
    {
        // Inverse of SectorToOffset, rounding down inside a block; for example, offset 1600 gives
        // 3 - 1 = 2.
        if (isBigBlock)
            return (uint)(offset / BigBlockSize - 1L);
        else
            return (uint)(offset / SmallBlockSize);
    }

    /// <summary>
    /// Pads the stream with 0xFF words up to the next big block boundary.
    /// </summary>
    internal static void PadToSector(BinaryWriter writer)
    {
        while (writer.BaseStream.Position % BigBlockSize != 0L)
            writer.Write(uint.MaxValue);
    }
}
