/*
 * Pairs an object identifier with a Chain and writes them as a DER sequence, identifier first and
 * chain second; Wrap and its variants turn other inputs into instances.
 */
using System;

internal sealed partial class ValuePair : WritableContent
{
    private readonly ObjectIdentifier first;

    private readonly Chain second;

    public ValuePair(ObjectIdentifier c, Chain e)
    {
        // Both parts are required; a null for either throws ArgumentNullException.
        first = c ?? throw new ArgumentNullException(StringTable.xjd(-301966762));
        second = e ?? throw new ArgumentNullException(StringTable.xjd(-301966781));
    }

    public static ValuePair Wrap(object c)
    {
        if (c == null)
        {
            return null;
        }

        // An existing instance is returned as is rather than rebuilt, and null maps to null.
        if (c is ValuePair result)
        {
            return result;
        }

        return new ValuePair(Asn1Collection.FromObject(c));
    }

    public static ValuePair WrapWithFlag(CellRangeExpression c, bool e)
    {
        return new ValuePair(Asn1Collection.FromStream(c, e));
    }

    public static ValuePair WrapAlternate(CellRangeExpression c, bool e)
    {
        return new ValuePair(Asn1Collection.FromStreamOptional(c, e));
    }

    public ObjectIdentifier GetFirst()
    {
        return first;
    }

    public Chain GetSecond()
    {
        return second;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(first, second);
    }
}
