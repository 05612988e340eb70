/*
 * Pairs a FunctionWrapper with a ByteBuffer4 and writes them as a DER sequence in that order. Both
 * constructors reject null input. The static factories convert objects, expressions or map entries
 * through Asn1Collection into a ValueWrapper first and build from that.
 */
using System;

internal sealed class PairedSource : WritableContent
{
    private readonly FunctionWrapper leftSource;

    private readonly ByteBuffer4 rightSource;

    public PairedSource(FunctionWrapper left, ByteBuffer4 right)
    {
        // Each missing part throws ArgumentNullException before any field is assigned.
        this.leftSource = left ?? throw new ArgumentNullException(StringTable.xjd(-301741805));
        this.rightSource = right ?? throw new ArgumentNullException(StringTable.xjd(-301741816));
    }

    public PairedSource(ValueWrapper wrapper)
    {
        if (wrapper == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301741819));
        }
        this.leftSource = wrapper.Source();
        this.rightSource = wrapper.Inner();
    }

    /// <summary>
    /// A null value gives null, and an existing PairedSource is returned as is without copying.
    /// Anything else is converted.
    /// </summary>
    public static PairedSource FromObject(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value is PairedSource)
        {
            return (PairedSource)value;
        }
        return new PairedSource(Asn1Collection.FromObject(value));
    }

    public static PairedSource FromJkc(CellRangeExpression expression, bool isExplicit)
    {
        return new PairedSource(Asn1Collection.FromStream(expression, isExplicit));
    }

    public static PairedSource FromJkcAlternate(CellRangeExpression expression, bool isExplicit)
    {
        // Same as FromJkc except that it goes through the optional-stream conversion.
        return new PairedSource(Asn1Collection.FromStreamOptional(expression, isExplicit));
    }

    public static PairedSource FromBbq(OrderedKeyMap map)
    {
        // Looks up the text value stored under ConstantKey34 and applies the FromObject rules, so
        // a null lookup result gives null.
        return PairedSource.FromObject(OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey34));
    }

    public FunctionWrapper GetLeftSource()
    {
        return this.leftSource;
    }

    public ByteBuffer4 GetRightSource()
    {
        return this.rightSource;
    }

    public override BinaryObject Open()
    {
        // Every call builds a new sequence with the left part first.
        return new DerSequence(this.leftSource, this.rightSource);
    }
}
