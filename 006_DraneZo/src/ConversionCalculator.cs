/*
 * Holds a measurement that converts between kinds linked to two reference amounts, along with
 * three helper types. ConversionCalculator is set up by Configure from a ConversionArgs holder. It
 * then answers ConvertValue by scaling through the amounts' ratio, or by treating a value as a
 * percentage of one amount. Its operators combine values through Quantity2.QuantityOps, and + and
 * - convert the result back to the left operand's kind. PlanBuilder pairs text and stream items
 * from a collection to measure pages, LookupTable reads big-endian value pairs, and KeyPair
 * compares two CssValue keys.
 */
using System;

internal sealed partial class ConversionCalculator : ValueFormatter2
{
    /// <summary>
    /// First amount divided by second amount, both in Option14, computed by Configure; amounts of
    /// 200 and 50 give 4.
    /// </summary>
    private double ratio;
    private Amount firstAmount;
    private Amount secondAmount;
    /// <summary>
    /// Option05 stands for the first amount and Option06 for the second; these two fields record
    /// which of them is the smaller (minimum) and which is the larger (maximum), so Option07 and
    /// Option08 can resolve to one of them.
    /// </summary>
    private TagKind minimumKind;
    private TagKind maximumKind;

    internal Amount FirstAmount()
    {
        return firstAmount;
    }

    internal void SetFirstAmount(Amount value)
    {
        firstAmount = value;
    }

    internal Amount SecondAmount()
    {
        return secondAmount;
    }

    internal void SetSecondAmount(Amount value)
    {
        secondAmount = value;
    }

    private TagKind MinimumKind()
    {
        return minimumKind;
    }

    private void SetMinimumKind(TagKind value)
    {
        minimumKind = value;
    }

    private TagKind MaximumKind()
    {
        return maximumKind;
    }

    private void SetMaximumKind(TagKind value)
    {
        maximumKind = value;
    }

    /// <summary>
    /// The holder must be a ConversionArgs with both amounts set, otherwise an ApplicationException
    /// is thrown. Initialize is called last, once every field that ConvertValue reads is in place.
    /// </summary>
    internal void Configure(Measurement.ValueHolder holder)
    {
        // The cast goes through object, so a holder of any other type fails here with
        // InvalidCastException.
        ConversionArgs args = (ConversionArgs)(object)holder;
        if (args.First() == null)
        {
            throw new ApplicationException(StringDecoder2.GetString(1580498273));
        }
        if (args.Second() == null)
        {
            throw new ApplicationException(StringDecoder2.GetString(1580498177));
        }
        SetFirstAmount(args.First());
        SetSecondAmount(args.Second());
        // Arithmetic is in double, so a second amount of zero in Option14 yields infinity or NaN
        // here instead of an exception.
        ratio = args.First().ConvertTo(TagKind.Option14) / args.Second().ConvertTo(TagKind.Option14);
        // Equal amounts fall to the else branch, so a tie makes Option05 the minimum. For example,
        // amounts of 50 and 200 also make Option05 the minimum and Option06 the maximum.
        if (FirstAmount() > SecondAmount())
        {
            SetMinimumKind(TagKind.Option06);
            SetMaximumKind(TagKind.Option05);
        }
        else
        {
            SetMinimumKind(TagKind.Option05);
            SetMaximumKind(TagKind.Option06);
        }
        Initialize(holder);
    }

    /// <summary>
    /// A value in the same kind is returned unchanged. Option05 and Option06 convert to each other
    /// through ratio, and Option07 and Option08 take the factor of whichever kind is the minimum or
    /// maximum. Any other target treats the value as a percentage of the chosen amount expressed in
    /// that target. Option14 is the only other source, and it inverts that percentage.
    /// </summary>
    protected override double ConvertValue(double value, TagKind from, TagKind to)
    {
        if (from == to)
        {
            return value;
        }
        if (from == TagKind.Option05)
        {
            if (to == TagKind.Option06)
            {
                return value * ratio;
            }
            if (to == TagKind.Option07)
            {
                if (MinimumKind() == TagKind.Option05)
                {
                    return value;
                }
                return value * FirstAmount().ConvertTo(TagKind.Option14) / SecondAmount().ConvertTo(TagKind.Option14);
            }
            if (to == TagKind.Option08)
            {
                if (MaximumKind() != TagKind.Option05)
                {
                    return value * ratio;
                }
                return value;
            }
            // Percentage of the first amount in the target kind: a value of 50, with the first
            // amount worth 200 in the target, gives 50 * 200 / 100 = 100.
            return value * FirstAmount().ConvertTo(to) / 100d;
        }
        if (from == TagKind.Option06)
        {
            if (to == TagKind.Option05)
            {
                return value / ratio;
            }
            if (to == TagKind.Option07)
            {
                if (MinimumKind() != TagKind.Option06)
                {
                    return value / ratio;
                }
                return value;
            }
            if (to == TagKind.Option08)
            {
                if (MaximumKind() != TagKind.Option06)
                {
                    return value / ratio;
                }
                return value;
            }
            // Same percentage rule, but based on the second amount.
            return value * SecondAmount().ConvertTo(to) / 100d;
        }
        if (from == TagKind.Option07)
        {
            if (to == TagKind.Option05)
            {
                if (MinimumKind() != TagKind.Option05)
                {
                    return value / ratio;
                }
                return value;
            }
            if (to == TagKind.Option06)
            {
                if (MinimumKind() != TagKind.Option06)
                {
                    return value * ratio;
                }
                return value;
            }
            if (to == TagKind.Option08)
            {
                if (MaximumKind() != TagKind.Option06)
                {
                    return value / ratio;
                }
                return value * ratio;
            }
            // For a target outside the four linked kinds, Option07 uses the first amount unless
            // the second amount is the minimum.
            if (MinimumKind() != TagKind.Option06)
            {
                return value * FirstAmount().ConvertTo(to) / 100d;
            }
            return value * SecondAmount().ConvertTo(to) / 100d;
        }
        if (from == TagKind.Option08)
        {
            if (to == TagKind.Option05)
            {
                if (MaximumKind() != TagKind.Option05)
                {
                    return value / ratio;
                }
                return value;
            }
            if (to == TagKind.Option06)
            {
                if (MaximumKind() != TagKind.Option06)
                {
                    return value * ratio;
                }
                return value;
            }
            if (to == TagKind.Option07)
            {
                if (MinimumKind() != TagKind.Option06)
                {
                    return value / ratio;
                }
                return value * ratio;
            }
            // Option08 uses the first amount unless the second amount is the maximum.
            if (MaximumKind() != TagKind.Option06)
            {
                return value * FirstAmount().ConvertTo(to) / 100d;
            }
            return value * SecondAmount().ConvertTo(to) / 100d;
        }
        // Inverse of the percentage rule: 50 in Option14 against an amount of 200 gives 50 * 100 /
        // 200 = 25.
        if (from == TagKind.Option14)
        {
            if (to == TagKind.Option05)
            {
                return value * 100d / FirstAmount().ConvertTo(TagKind.Option14);
            }
            if (to == TagKind.Option06)
            {
                return value * 100d / SecondAmount().ConvertTo(TagKind.Option14);
            }
            if (to == TagKind.Option07)
            {
                if (MinimumKind() != TagKind.Option06)
                {
                    return value * 100d / FirstAmount().ConvertTo(TagKind.Option14);
                }
                return value * 100d / SecondAmount().ConvertTo(TagKind.Option14);
            }
            if (to == TagKind.Option08)
            {
                if (MaximumKind() != TagKind.Option06)
                {
                    return value * 100d / FirstAmount().ConvertTo(TagKind.Option14);
                }
                return value * 100d / SecondAmount().ConvertTo(TagKind.Option14);
            }
        }
        // Reached for any source kind not handled above, and also for Option14 converted to a kind
        // other than Option05 through Option08.
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580339692), from, null);
    }

    /// <summary>
    /// The sum from QuantityOps is treated as an Option14 value and converted into the left
    /// operand's kind. The result keeps the left operand's amounts, and the right operand's amounts
    /// are not carried over.
    /// </summary>
    public static ConversionCalculator operator +(ConversionCalculator left, ConversionCalculator right)
    {
        double sum = Quantity2.QuantityOps.Add(left, right);
        sum = left.ConvertValue(sum, TagKind.Option14, left.Token());
        return new ConversionCalculator(left.Token(), sum, left.FirstAmount(), left.SecondAmount());
    }

    public static ConversionCalculator operator -(ConversionCalculator left, ConversionCalculator right)
    {
        double difference = Quantity2.QuantityOps.Subtract(left, right);
        // A difference below zero is clamped to zero before conversion, so subtraction never
        // produces a negative value.
        if (difference < 0d)
        {
            difference = 0d;
        }
        difference = left.ConvertValue(difference, TagKind.Option14, left.Token());
        return new ConversionCalculator(left.Token(), difference, left.FirstAmount(), left.SecondAmount());
    }

    public static bool operator <(ConversionCalculator left, ConversionCalculator right)
    {
        return Quantity2.QuantityOps.Less(left, right);
    }

    public static bool operator >(ConversionCalculator left, ConversionCalculator right)
    {
        return Quantity2.QuantityOps.Greater(left, right);
    }

    public static bool operator <=(ConversionCalculator left, ConversionCalculator right)
    {
        return Quantity2.QuantityOps.LessOrEqual(left, right);
    }

    public static bool operator >=(ConversionCalculator left, ConversionCalculator right)
    {
        return Quantity2.QuantityOps.GreaterOrEqual(left, right);
    }

    /// <summary>
    /// Two nulls, or the same instance, compare equal; a null left with a non-null right is
    /// unequal. Every other case defers to Equals on the Measurement view of the right operand.
    /// </summary>
    public static bool operator ==(ConversionCalculator left, ConversionCalculator right)
    {
        if ((object)left == (object)right)
        {
            return true;
        }
        if ((object)left == null)
        {
            return false;
        }
        return left.Equals((Measurement)right);
    }

    public static bool operator !=(ConversionCalculator left, ConversionCalculator right)
    {
        return !(left == right);
    }

    /// <summary>
    /// Carries the two amounts that Configure requires; both must be set before Configure is
    /// called.
    /// </summary>
    private sealed class ConversionArgs : Quantity2.QuantityBuilder
    {
        private Amount first;
        private Amount second;

        public Amount First()
        {
            return first;
        }

        public void SetFirst(Amount value)
        {
            first = value;
        }

        public Amount Second()
        {
            return second;
        }

        public void SetSecond(Amount value)
        {
            second = value;
        }
    }
}

internal sealed class PlanBuilder : IImageConverter, IDisposable
{
    /// <summary>
    /// The sink must be non-null and must be an ItemCollectionBase; each failure throws
    /// ArgumentException.
    /// </summary>
    public PendingItems BuildPlan(IRecordSink sink)
    {
        if (sink == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579583536), StringDecoder2.GetString(1579584319));
        }
        ItemCollectionBase collection = sink as ItemCollectionBase;
        if (collection == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579584304), StringDecoder2.GetString(1579584502));
        }
        return BuildItems(collection);
    }

    private PendingItems BuildItems(ItemCollectionBase collection)
    {
        PendingItems result = new PendingItems();
        // Text item i is paired with stream item i, and both counts are re-read on every pass. The
        // loop stops once the stream items run out, so extra text items produce no output.
        for (int index = 0; index < collection.GetTextItems().Count; index++)
        {
            IResultSource textSource = collection.GetTextItems()[index];
            // The text kind is checked before the stream count, so a surplus text item of the
            // wrong kind still throws.
            if (textSource.GetResult() != ArgumentKind.Text)
            {
                throw new ArgumentException(StringDecoder2.GetString(1579583650), StringDecoder2.GetString(1579584348));
            }
            string text = ((NameProvider3)textSource).GetText();
            if (index >= collection.GetItems().Count)
            {
                break;
            }
            IResultSource streamSource = collection.GetItems()[index];
            if (streamSource.GetResult() != ArgumentKind.Stream)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581224982), StringDecoder2.GetString(1579584382));
            }
            // Each source is added to the result before measuring, so an exception during
            // measuring leaves earlier and current entries in the result under construction.
            PageStreamSource source = new PageStreamSource(((StreamWrapper4)streamSource).GetStream());
            result.GetItems().Add(source);
            // The collection's output stream is switched to this source's stream before a new
            // renderer is created for this pair.
            collection.SetOutputStream(source.GetOutputStream());
            DocumentRenderer2 renderer = collection.CreateHandle();
            renderer.LogState(LicenseRequestKind.Render);
            // The measured page size is stored on the source; the same collection object is passed
            // as the ColorStyle2 argument.
            source.SetPageSize(renderer.MeasurePage(text, source.GetSourceStream(), (ColorStyle2)collection));
        }
        return result;
    }

    public void Dispose()
    {
    }
}

/// <summary>
/// Stores a fixed number of entries, each an unsigned and a signed 16-bit value, read from the data
/// in big-endian order.
/// </summary>
internal sealed class LookupTable : ContentWriter
{
    public int Count;
    private ushort[] unsignedValues;
    private short[] signedValues;

    /// <summary>
    /// Size must be positive. Each entry consumes 4 bytes (a UInt16 followed by an Int16), so size
    /// entries read 4 * size bytes from the start of the data.
    /// </summary>
    public LookupTable(int size, byte[] data) : base(FourCcCodes.LookupKey05, data)
    {
        if (size <= 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580591902));
        }
        BigEndianReader2 reader = new BigEndianReader2(data);
        Count = size;
        unsignedValues = new ushort[size];
        signedValues = new short[size];
        for (int index = 0; index < size; index++)
        {
            unsignedValues[index] = reader.ReadUInt16();
            signedValues[index] = reader.ReadInt16();
        }
    }

    /// <summary>
    /// An index at or beyond Count returns the last entry; with Count 3, index 7 returns entry 2.
    /// </summary>
    public ushort GetUnsignedValue(int index)
    {
        if (index < Count)
        {
            return unsignedValues[index];
        }
        return unsignedValues[Count - 1];
    }

    /// <summary>
    /// Uses the same clamping as GetUnsignedValue: an index past the end returns the last signed
    /// value.
    /// </summary>
    public short GetSignedValue(int index)
    {
        if (index < Count)
        {
            return signedValues[index];
        }
        return signedValues[Count - 1];
    }
}

/// <summary>
/// Value pair of CssValue keys that compares equal only when both Primary and Secondary are equal.
/// </summary>
internal struct KeyPair : IEquatable<KeyPair>
{
    public CssValue Primary;
    public CssValue Secondary;

    public KeyPair(KeyPair other)
    {
        Primary = other.Primary;
        Secondary = other.Secondary;
    }

    public bool Equals(KeyPair other)
    {
        // Secondary is compared only when Primary matches.
        if (!Primary.Equals(other.Primary))
        {
            return false;
        }
        return Secondary.Equals(other.Secondary);
    }

    public override int GetHashCode()
    {
        return (Primary.GetHashCode() * 397) ^ Primary.GetHashCode();
    }
}
