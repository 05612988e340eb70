/*
 * Keeps a record's fixed start offset and a moving current offset, and rounds the offset reached
 * after a given size up to the record's alignment, which is 2 unless overridden. GetPadding both
 * returns the padding and advances the current offset.
 */
using System;
internal abstract class AlignedRecord : IEquatable<AlignedRecord>
{
    private readonly uint startOffset;
    private uint currentOffset;
    public abstract uint Length();
    public abstract override string ToString();
    protected AlignedRecord(uint offset)
    {
        startOffset = offset;
        SetCurrentOffset(offset);
    }
    public uint StartOffset()
    {
        return startOffset;
    }
    public uint CurrentOffset()
    {
        return currentOffset;
    }
    private void SetCurrentOffset(uint offset)
    {
        currentOffset = offset;
    }
    public uint EndOffset()
    {
        // Uses the current offset, so the end moves forward after each GetPadding call.
        return CurrentOffset() + Length();
    }
    public virtual byte Alignment()
    {
        return 2;
    }
    public ushort GetPadding(int size)
    {
        uint offset = HashMixer.Add(CurrentOffset(), size);
        // With alignment 2, an offset of 7 leaves remainder 1, so padding becomes 1 and the stored
        // offset becomes 8.
        ushort padding = (ushort)(offset % Alignment());
        if (padding > 0)
        {
            padding = (ushort)(Alignment() - padding);
            offset += padding;
        }
        SetCurrentOffset(offset);
        return padding;
    }
    /// <summary>
    /// Equality is reference identity; offsets are not compared.
    /// </summary>
    public bool Equals(AlignedRecord other)
    {
        return ReferenceEquals(this, other);
    }
}
