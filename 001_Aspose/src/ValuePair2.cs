/*
 * Pairs a required RangeReferenceSet with an optional OrderedKeyMap and encodes them as a
 * two-element DER sequence; the static factories accept an existing instance, a general object or
 * a CellRangeExpression.
 */
using System;

internal sealed partial class ValuePair2 : WritableContent
{
    private readonly RangeReferenceSet first;
    private readonly OrderedKeyMap second;

    public ValuePair2(RangeReferenceSet first, OrderedKeyMap second)
    {
        // Only the first element is mandatory; second may be null.
        this.first = first ?? throw new ArgumentNullException(StringTable.xjd(-301972229));
        this.second = second;
    }

    public static ValuePair2 FromObject(object value)
    {
        // Null maps to null and an existing ValuePair2 is returned unchanged, so repeated
        // conversion creates no new instances.
        if (value == null)
        {
            return null;
        }
        ValuePair2 pair = value as ValuePair2;
        if (pair != null)
        {
            return pair;
        }
        return new ValuePair2(Asn1Collection.FromObject(value));
    }

    public static ValuePair2 FromRaw(CellRangeExpression expression, bool explicitTag)
    {
        return new ValuePair2(Asn1Collection.FromStream(expression, explicitTag));
    }

    /// <summary>
    /// Differs from FromRaw only by using Asn1Collection.FromStreamOptional.
    /// </summary>
    public static ValuePair2 FromReader(CellRangeExpression expression, bool explicitTag)
    {
        return new ValuePair2(Asn1Collection.FromStreamOptional(expression, explicitTag));
    }

    public RangeReferenceSet GetFirst()
    {
        return first;
    }

    public OrderedKeyMap GetSecond()
    {
        return second;
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(2);
        vector.aguv((WritableContent)first);
        // The second element goes after first, added with flag true and tag number 0.
        vector.aguv(true, 0, (WritableContent)second);
        return new DerSequence(vector);
    }
}
