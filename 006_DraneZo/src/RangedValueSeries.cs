/// <summary>
/// Holds an array of doubles with optional limits from GetRanges and converts them to clamped bytes
/// in 0..255 or PdfObjects and back. Ranges are either empty (no limits), one min, max pair shared
/// by every value, or one pair per value at index*2. Clamping and byte scaling choose the pair the
/// same way.
/// </summary>
internal abstract class RangedValueSeries : IAnnotationCollection2
{
    private double[] values;

    protected abstract double[] GetRanges();

    public abstract ColorSpaceKind4 GetColorSpaceKind();

    /// <summary>
    /// Returns the stored array itself, so SetClampedValue writes into it in place.
    /// </summary>
    internal double[] GetValues()
    {
        return values;
    }

    internal void SetValues(double[] newValues)
    {
        values = newValues;
    }

    /// <summary>
    /// Null ranges or values fail; lengths 0 and 2 pass; any other length must be twice the value
    /// count, e.g. 6 ranges for 3 values.
    /// </summary>
    protected bool HasValidRanges()
    {
        if (GetRanges() == null || GetValues() == null)
        {
            return false;
        }
        int length = GetRanges().Length;
        if (length != 2)
        {
            if (length != 0)
            {
                return length == GetValues().Length * 2;
            }
        }
        return true;
    }

    /// <summary>
    /// Leaves value unchanged when ranges are invalid or empty or index is outside values;
    /// otherwise pins it to the pair, e.g. 1.4 with range [0, 1] becomes 1.
    /// </summary>
    protected double ClampToRange(int index, double value)
    {
        double[] ranges = GetRanges();
        if (HasValidRanges())
        {
            if (index >= 0 && index < GetValues().Length && ranges.Length != 0)
            {
                if (ranges.Length == 2)
                {
                    index = 0;
                }
                if (value < ranges[index * 2])
                {
                    value = ranges[index * 2];
                }
                else if (value > ranges[index * 2 + 1])
                {
                    value = ranges[index * 2 + 1];
                }
            }
        }
        return value;
    }

    protected void SetClampedValue(double value, int index)
    {
        double[] current = GetValues();
        current[index] = ClampToRange(index, value);
    }

    /// <summary>
    /// Maps the clamped value from [min, max] onto 0..255 with rounding: range [0, 1] and 0.5 give
    /// 0.5*255 + 0.5 = 128. With empty ranges the value is cast directly, dropping its fraction.
    /// </summary>
    private byte ToScaledByte(double value, int index)
    {
        value = ClampToRange(index, value);
        if (GetRanges().Length == 0)
        {
            return (byte)value;
        }
        int rangeIndex = index * 2;
        if (GetRanges().Length == 2)
        {
            rangeIndex = 0;
        }
        value -= GetRanges()[rangeIndex];
        double span = GetRanges()[rangeIndex + 1] - GetRanges()[rangeIndex];
        return (byte)(value * 255d / span + 0.5);
    }

    /// <summary>
    /// Inverse of ToScaledByte: 128 with range [0, 1] gives 128/255 ≈ 0.502, so a round trip keeps
    /// only 256 levels.
    /// </summary>
    private double FromScaledByte(byte value, int index)
    {
        if (GetRanges().Length == 0)
        {
            return value;
        }
        int rangeIndex = index * 2;
        if (GetRanges().Length == 2)
        {
            rangeIndex = 0;
        }
        double span = GetRanges()[rangeIndex + 1] - GetRanges()[rangeIndex];
        return value * span / 255d + GetRanges()[rangeIndex];
    }

    public byte[] GetScaledBytes()
    {
        byte[] result = new byte[GetValues().Length];
        for (int index = 0; index < GetValues().Length; index++)
        {
            result[index] = ToScaledByte(GetValues()[index], index);
        }
        return result;
    }

    /// <summary>
    /// Byte i is written to values index i, so data must not be longer than the values array.
    /// </summary>
    public void SetScaledBytes(byte[] data)
    {
        for (int index = 0; index < data.Length; index++)
        {
            SetClampedValue(FromScaledByte(data[index], index), index);
        }
    }

    public virtual System.Collections.Generic.IList<PdfObject> GetPdfValues()
    {
        PdfObject[] result = new PdfObject[GetValues().Length];
        for (int index = 0; index < GetValues().Length; index++)
        {
            result[index] = PdfObjectFactory.fpxx(GetValues()[index]);
        }
        return result;
    }
}
