/*
 * Wraps a single double as a numeric script value. Conversions, ordering, equality, hashing,
 * cloning and serialization are all based on that double.
 */
using System.Globalization;
using System.Runtime.Serialization;
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class NumericValue5 : NumericValue3, ISerializable
{
    private double value;

    public NumericValue5(double arg) : base(StringDecoder2.GetString(1580340973))
    {
        this.value = arg;
    }

    public NumericValue5(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(StringDecoder2.GetString(1580340973))
    {
        // These keys must match the ones GetObjectData writes, which stores the double and
        // CurrentLevel.
        value = (double)info.GetValue(StringDecoder2.GetString(1580704460), typeof(double));
        CurrentLevel = (int)info.GetValue(StringDecoder2.GetString(1580226314), typeof(int));
    }

    /// <summary>
    /// Static, so every instance shares one culture's number format for GetSummary.
    /// </summary>
    public static NumberFormatInfo NumberFormat = CultureInfo.CreateSpecificCulture(StringDecoder2.GetString(1580696624)).NumberFormat;

    public override string GetDescription()
    {
        return StringDecoder2.GetString(1581229775);
    }

    public double GetDouble()
    {
        return this.value;
    }

    public override double ToDouble()
    {
        return this.value;
    }

    public override int ToInt32()
    {
        // The casts truncate toward zero, so 2.7 gives 2 and -2.7 gives -2.
        return (int)this.value;
    }

    public override long ToInt64()
    {
        return (long)this.value;
    }

    public override int CompareTo(object obj)
    {
        double c = this.GetDouble();
        double c2 = ((NumericValue3)obj).ToDouble();
        // Every comparison with NaN is false, so a NaN on either side compares as 0.
        return c > c2 ? 1 : c < c2 ? -1 : 0;
    }

    public override int GetHashCode()
    {
        // NaN and values outside the long range keep the double's own hash. Other values are
        // rounded by Convert.ToInt64 and their high and low 32 bits are folded together, so 3.0
        // hashes to 3. Values that Equals treats as equal hash alike.
        if (double.IsNaN(this.value) || this.value >= long.MaxValue || this.value < long.MinValue)
        {
            return this.value.GetHashCode();
        }
        long x = Convert.ToInt64(this.value);
        return (int)(x ^ (x >> 32));
    }

    public override bool Equals(object obj)
    {
        return obj is NumericValue5 && this.value == ((NumericValue5) obj).GetDouble();
    }

    public override object Clone()
    {
        return new NumericValue5(this.value);
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue(StringDecoder2.GetString(1580704460), (object) this.value, typeof(double));
        info.AddValue(StringDecoder2.GetString(1580226314), (object) CurrentLevel, typeof(int));
    }

    public override string GetSummary()
    {
        return value.ToString(StringDecoder2.GetString(1581229788), NumberFormat);
    }

    public override string ToString()
    {
        return GetDouble().ToString() ?? string.Empty;
    }
}
