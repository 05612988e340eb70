using System.IO;

/// <summary>
/// Converts between sector indexes and byte offsets using 512-byte sectors for one mode and 64-byte
/// sectors for the other.
/// </summary>
internal sealed class SectorMath
{
    internal SectorMath()
    {
    }

    internal static long SectorToOffset(uint index, bool isSmall)
    {
        if (isSmall)
        {
            // Adds one sector for the 512-byte header, so index 0 maps to offset 512 and index 2
            // to offset 1536.
            return (index + 1) * 512;
        }
        else
        {
            // For example, index 3 maps to offset 192.
            return index * 64;
        }
    }

    internal static uint OffsetToSector(long offset, bool isSmall)
    {
        if (isSmall)
        {
            // This is the inverse of the header-skipping form, so offset 1536 gives sector 2. An
            // offset below 512 wraps around to a very large unsigned value.
            return (uint)(offset / 512 - 1);
        }
        else
        {
            return (uint)(offset / 64);
        }
    }

    //<summary>
    //Aligns the padding array so that it pads out the rest of the block.
    //It should be called after finished writing some information to the
    //current block, but you still need to pad with a filler (eg. unused
    //entries in a FAT array).
    //
    //This function will pad (with 0xFF's) until the end of the block.
    //</summary>
    //<param name="writer">Stream to write the padding array to.</param>
    internal static void PadToSector(BinaryWriter writer)
    {
        // Writes four bytes at a time, so it only reaches the boundary if the position is already
        // a multiple of 4.
        while ((writer.BaseStream.Position % 512) != 0)
        {
            writer.Write((uint)0xffffffff);
        }
    }
}
