/*
 * Stores a row of sample values with bounds from GetRanges, and converts them to and from bytes.
 * An empty ranges array means no bounds. Two entries give one [min, max] pair shared by all
 * values, and any other length must hold one pair per value. Values are clamped on every write
 * through SetClampedValue and before each byte conversion.
 */
using System.Collections.Generic;

internal abstract class RangedSampleSet : IAttributeCollection2
{
    private double[] values;

    protected abstract double[] GetRanges();

    public abstract ColorSpaceKind GetMetadata();

    internal double[] GetValues()
    {
        return values;
    }

    internal void SetValues(double[] newValues)
    {
        values = newValues;
    }

    /// <summary>
    /// Null arrays are invalid. With three values, range lengths 0, 2 and 6 pass, while 4 fails.
    /// </summary>
    protected bool HasValidBounds()
    {
        if (GetRanges() == null || GetValues() == null)
        {
            return false;
        }

        int num = GetRanges().Length;
        if (num != 2 && num != 0)
        {
            return num == GetValues().Length * 2;
        }

        return true;
    }

    /// <summary>
    /// An out-of-range index, invalid bounds or empty ranges return the value unchanged.
    /// </summary>
    protected double ClampToBounds(int index, double value)
    {
        double[] array = GetRanges();
        if (HasValidBounds() && index >= 0 && index < GetValues().Length && array.Length != 0)
        {
            if (array.Length == 2)
            {
                index = 0;
            }

            if (value < array[index * 2])
            {
                value = array[index * 2];
            }
            else if (value > array[index * 2 + 1])
            {
                value = array[index * 2 + 1];
            }
        }

        return value;
    }

    protected void SetClampedValue(double value, int index)
    {
        GetValues()[index] = ClampToBounds(index, value);
    }

    /// <summary>
    /// Maps the clamped value linearly onto 0..255 with rounding. For the pair [0, 1], the value
    /// 0.5 gives 0.5*255/1 + 0.5 = 128.0, so 128. With empty ranges the value is only truncated by
    /// the cast.
    /// </summary>
    private byte ToByte(double value, int index)
    {
        value = ClampToBounds(index, value);
        if (GetRanges().Length == 0)
        {
            return (byte)value;
        }

        int num = index * 2;
        if (GetRanges().Length == 2)
        {
            num = 0;
        }

        value -= GetRanges()[num];
        double num2 = GetRanges()[num + 1] - GetRanges()[num];
        return (byte)(value * 255.0 / num2 + 0.5);
    }

    /// <summary>
    /// Reverses ToByte without rounding: 128 over [0, 1] gives 128/255, about 0.502. A round trip
    /// therefore need not return the starting value.
    /// </summary>
    private double FromByte(byte value, int index)
    {
        if (GetRanges().Length == 0)
        {
            return value;
        }

        int num = index * 2;
        if (GetRanges().Length == 2)
        {
            num = 0;
        }

        double num2 = GetRanges()[num + 1] - GetRanges()[num];
        return value * num2 / 255.0 + GetRanges()[num];
    }

    public byte[] ToBytes()
    {
        byte[] array = new byte[GetValues().Length];
        for (int i = 0; i < GetValues().Length; i++)
        {
            array[i] = ToByte(GetValues()[i], i);
        }

        return array;
    }

    /// <summary>
    /// Writes by index, so bytes must not be longer than the values array. Each result is clamped
    /// again.
    /// </summary>
    public void FromBytes(byte[] bytes)
    {
        for (int i = 0; i < bytes.Length; i++)
        {
            SetClampedValue(FromByte(bytes[i], i), i);
        }
    }

    public virtual IList<IDomNode> GetEntries()
    {
        IDomNode[] array = new IDomNode[GetValues().Length];
        for (int i = 0; i < GetValues().Length; i++)
        {
            array[i] = ColorSpaceFactory.fsbm(GetValues()[i]);
        }

        return array;
    }
}
