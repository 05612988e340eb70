/*
 * Holds two float range arrays, checked when the object is built, and before the base write emits
 * a range count from the subclass followed by both arrays as named entries. The low ranges are
 * checked against the stride and the high ranges against the limit.
 */
using System;

internal abstract class RangeEncodingBase : EntryWriter
{
    private readonly int rangeStride;

    private readonly int rangeLimit;

    private readonly float[] lowRanges;

    private readonly float[] highRanges;

    protected abstract int RangeCount();

    internal RangeEncodingBase(GenerationContext a, int b, int c, float[] d, float[] e)
        : base(a)
    {
        rangeStride = b;
        rangeLimit = c;
        ValidateRanges(d, GetRangeStride());
        lowRanges = d;
        ValidateRanges(e, GetRangeLimit());
        highRanges = e;
    }

    /// <summary>
    /// The length must be a multiple of dimension. Then, for i from 0 to dimension - 1, elements 2i
    /// and 2i+1 form a pair whose first value may not exceed its second. For example, dimension 2
    /// with {0, 1, 1, 0.5} fails at i = 1.
    /// </summary>
    private static void ValidateRanges(float[] points, int dimension)
    {
        if (points.Length % dimension != 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580246285));
        }

        for (int i = 0; i < dimension; i++)
        {
            if (points[i * 2] > points[(i * 2) + 1])
            {
                throw new ArgumentException(StringDecoder2.GetString(1580246316));
            }
        }
    }

    /// <summary>
    /// Writes the count, the low ranges and the high ranges in that order, before the base class
    /// writes its own entries.
    /// </summary>
    internal override void OnBeforeWrite(ContentWriter3 a)
    {
        a.WriteNamedInt(StringDecoder2.GetString(1580246477), RangeCount());
        a.WriteNamedFloatArray(StringDecoder2.GetString(1580246489), lowRanges);
        a.WriteNamedFloatArray(StringDecoder2.GetString(1580246511), highRanges);
        base.OnBeforeWrite(a);
    }

    internal float[] GetLowRanges()
    {
        return lowRanges;
    }

    internal float[] GetHighRanges()
    {
        return highRanges;
    }

    internal int GetRangeStride()
    {
        return rangeStride;
    }

    internal int GetRangeLimit()
    {
        return rangeLimit;
    }
}
