/*
 * Holds two required ArgsContext operands and encodes them as a DER sequence, first and then
 * second.
 */
using System;

internal sealed partial class OperandPair3 : WritableContent
{
    private readonly ArgsContext first;

    private readonly ArgsContext second;

    /// <summary>
    /// Both operands are required, and a null one throws ArgumentNullException.
    /// </summary>
    public OperandPair3(ArgsContext c, ArgsContext e)
    {
        first = c ?? throw new ArgumentNullException(StringTable.xjd(-301729465));
        second = e ?? throw new ArgumentNullException(StringTable.xjd(-301728068));
    }

    /// <summary>
    /// Null returns null, and an existing OperandPair3 is returned as it is. Any other object is
    /// read through Asn1Collection.FromObject.
    /// </summary>
    public static OperandPair3 FromObject(object c)
    {
        if (c == null)
        {
            return null;
        }
        if (c is OperandPair3 result)
        {
            return result;
        }
        return new OperandPair3(Asn1Collection.FromObject(c));
    }

    /// <summary>
    /// This one reads through Asn1Collection.FromStream, while WrapOwned uses FromStreamOptional.
    /// </summary>
    public static OperandPair3 WrapShared(CellRangeExpression c, bool e)
    {
        return new OperandPair3(Asn1Collection.FromStream(c, e));
    }

    public static OperandPair3 WrapOwned(CellRangeExpression c, bool e)
    {
        return new OperandPair3(Asn1Collection.FromStreamOptional(c, e));
    }

    public ArgsContext GetFirst()
    {
        return first;
    }

    public ArgsContext GetSecond()
    {
        return second;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(first, second);
    }
}
