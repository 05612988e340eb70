internal static partial class BlockDecoder
{
    private static unsafe BlockIndex CopyEntry(byte* output, BlockIndex entryIndex, BlockIndex length, BlockIndex maxLength)
    {
        // Entries of one length lie back to back after that length's start; e.g. start 10, length
        // 3, entry 2 gives offset 16.
        BlockIndex offset = (BlockIndex)hhli[(int)(uint)length] + length * entryIndex;
        fixed (byte* source = &hhlk[(int)(uint)offset])
        {
            // The count is capped at maxLength, compared as unsigned values.
            return hhxd(source, output, (BlockIndex)System.Math.Min((uint)length, (uint)maxLength));
        }
    }
}
