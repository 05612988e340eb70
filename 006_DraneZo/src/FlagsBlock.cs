/*
 * Decodes the bit fields at the head of a record and allocates a BitGrid of the decoded width and
 * height; ApplyShapeData later merges bounded records into that grid.
 */
using System;

internal sealed class FlagsBlock : RecordReaderBase
{
    private int width;

    private int height;

    private int offsetX;

    private int offsetY;

    private int flags;

    private int extendedFlags;

    private int defaultPixel;

    private int combinationOperator;

    private BitGrid buffer;

    internal FlagsBlock(RecordReaderBase.HeaderParser a) : base(a)
    {
        // Four-bit fields, so width, height and both offsets each lie in 0..15.
        width = Reader.ReadBits(4);
        height = Reader.ReadBits(4);
        offsetX = Reader.ReadBits(4);
        offsetY = Reader.ReadBits(4);
        flags = Reader.ReadBits(1);
        extendedFlags = Reader.ReadBits(2);
        // The checks run after all six fields are read, so a header that ends exactly after them
        // is rejected.
        if (Reader.IsAtEnd())
        {
            throw new Exception("Excepting data not right");
        }

        // Bit 2 of flags gives the default pixel and bits 3–4 give the combination operator; a
        // default of 1 starts the grid filled with ones.
        defaultPixel = flags >> 2 & 1;
        combinationOperator = flags >> 3 & 3;
        buffer = new BitGrid(
            width,
            height);
        if (defaultPixel == 1)
        {
            buffer.FillOnes();
        }
    }

    internal BitGrid GetBuffer()
    {
        return buffer;
    }

    internal void ApplyShapeData(RecordReaderBase a)
    {
        // Records that are not BoundedRecord, or that have a null state, leave the grid unchanged.
        if ((object) a is BoundedRecord boundedRecord)
        {
            var record = boundedRecord;
            if (record.GetState() != null)
            {
                buffer.Combine(
                    record.GetState(),
                    record.GetRight(),
                    record.GetBottom(),
                    record.GetKind3());
            }
        }
    }
}
