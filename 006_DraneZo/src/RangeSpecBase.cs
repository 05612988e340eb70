/*
 * Abstract base for a function object that stores two float range arrays, checks them at
 * construction and writes them with the subclass's function type ahead of the base entries.
 */
using System;

internal abstract class RangeSpecBase : ColorTableWriter
{
    private readonly int channelCount;
    private readonly int sampleCount;
    private readonly float[] minValues;
    private readonly float[] maxValues;

    protected abstract int GetFunctionType();

    internal RangeSpecBase(Context5 context, int channelCount, int sampleCount, float[] minValues, float[] maxValues) : base(context)
    {
        this.channelCount = channelCount;
        this.sampleCount = sampleCount;

        // The counts are stored first because validation reads them through the getters. minValues
        // is checked against the channel count and maxValues against the sample count.
        ValidateRanges(minValues, GetChannelCount());
        this.minValues = minValues;

        ValidateRanges(maxValues, GetSampleCount());
        this.maxValues = maxValues;
    }

    /// <summary>
    /// Needs a length that is a multiple of count and at least twice count, and each of the first
    /// count pairs ordered low then high. E.g. count 2 accepts [0,1,0,1] but rejects [1,0,0,1] or a
    /// length of 3. A count of 0 makes % throw DivideByZeroException.
    /// </summary>
    private static void ValidateRanges(float[] ranges, int count)
    {
        if (ranges.Length % count != 0 || ranges.Length < count * 2)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-845086873));
        }

        for (int i = 0; i < count; i++)
        {
            if (ranges[i * 2] > ranges[i * 2 + 1])
            {
                throw new System.ArgumentException(StringTable5.Lookup(-845086970));
            }
        }
    }

    internal override void WriteEntries(BinaryRecordWriter writer)
    {
        writer.WriteValue(StringTable5.Lookup(-845086937), GetFunctionType());
        writer.WriteValue(StringTable5.Lookup(-845086925), minValues);
        writer.WriteValue(StringTable5.Lookup(-845086779), maxValues);
        
        base.WriteEntries(writer);
    }

    /// <summary>
    /// The arrays are returned as stored, not copied, so changes made through them bypass
    /// validation.
    /// </summary>
    internal float[] GetMinValues()
    {
        return minValues;
    }

    internal float[] GetMaxValues()
    {
        return maxValues;
    }

    internal int GetChannelCount()
    {
        return channelCount;
    }

    internal int GetSampleCount()
    {
        return sampleCount;
    }
}
