/*
 * Holds an optional index, where -1 means unset, parsed from text; once set, it marks a
 * RenderContext2 as numbered and renders back through a looked-up template.
 */
using System;

internal sealed class SequenceNumber : OperandBase2
{
    private int index = -1;

    public override string KeyName()
    {
        return StringTable5.Lookup(-844201155);
    }

    public int GetIndex()
    {
        SequenceNumber sequence = this;
        return sequence.index;
    }

    public void SetIndex(int value)
    {
        index = value;
    }

    /// <summary>
    /// Drops the first two characters and the last one before parsing, so for "ab17z" the slice is
    /// "17" and the index becomes 17. Unparsable digits set the index to 0, which still counts as
    /// set, and the method returns 0 either way.
    /// </summary>
    public override int ParseIndex(string value)
    {
        try
        {
            SequenceNumber sequence = this;
            int num = int.Parse(value.Substring(2, value.Length - 1 - 2));
            sequence.index = num;
            return 0;
        }
        catch (FormatException)
        {
            SequenceNumber sequence2 = this;
            int num2 = 0;
            sequence2.index = num2;
            return 0;
        }
    }

    public override void ApplyTo(RenderContext2 pen)
    {
        SequenceNumber sequence = this;
        // Any index of 0 or above, including the 0 left by a failed parse, enables numbering; the
        // default -1 leaves the context unchanged.
        if (sequence.index > -1)
        {
            RenderContext2 context = pen;
            context.SetNumbered(true);
        }
    }

    public override string ToString()
    {
        SequenceNumber sequence = this;
        return ValueBase3.Prefix + StringTable5.Lookup(-844201021).Replace(StringTable5.Lookup(-844751025), sequence.index.ToString());
    }
}
