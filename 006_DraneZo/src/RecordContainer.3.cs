/*
 * Reads a list of long values, and optionally child records, from a binary stream. Subclasses
 * supply how each single value and child is read and written. The counts come from payloadLength
 * and padding, and writing emits the values and then the children in that same order.
 */
using System.Collections.Generic;
using System.IO;

internal abstract class RecordContainer : RecordBase
{
    protected long payloadLength;
    protected List<long> longValues = new List<long>();
    protected List<RecordBase> children = new List<RecordBase>();
    private long padding;

    protected abstract object ReadValue(BinaryReader reader);

    protected abstract object ReadChild(BinaryReader reader);

    protected abstract void WriteValue(BinaryWriter writer, object value);

    protected abstract void WriteChild(BinaryWriter writer, object value);

    public RecordContainer(long dicSize)
    {
        payloadLength = dicSize;
    }

    public RecordContainer()
    {
    }

    public long GetPadding()
    {
        return padding;
    }

    public void SetPadding(long size)
    {
        padding = size;
    }

    protected override void ReadContent(BinaryReader br)
    {
        // The integer division truncates. With payloadLength 28 and padding 4, num is 24/8 = 3, so
        // 4 values and 3 children are read. With padding 0, num is 6, so 7 values and no children
        // are read.
        var num = (payloadLength - 4L) / (4L + GetPadding());
        for (long num2 = 0; num2 < num + 1; num2++)
        {
            // ReadValue has to return a boxed long, or the unboxing cast throws.
            longValues.Add((long)ReadValue(br));
        }

        // Children are read only when padding is positive.
        if (GetPadding() > 0)
        {
            for (long i = 0; i < num; i++)
            {
                children.Add((RecordBase)ReadChild(br));
            }
        }
    }

    protected override void WriteContent(BinaryWriter bw)
    {
        foreach (var current in longValues)
        {
            WriteValue(bw, current);
        }

        foreach (var current2 in children)
        {
            WriteChild(bw, current2);
        }
    }
}
