/*
 * Holds three required parts of an ASN.1 structure and writes them as a DER sequence in the order
 * first, second, third. The constructor throws ArgumentNullException for any null part. FromObject
 * returns null for null, passes an existing holder through, and otherwise builds one from an
 * Asn1Collection. FromSource and FromSourceStrict read from a CellRangeExpression through
 * FromStream or FromStreamOptional.
 */
using System;

internal sealed partial class TripleKeyHolder : WritableContent
{
    private readonly KeyComponent firstPart;
    private readonly FunctionWrapper secondPart;
    private readonly ByteBuffer4 thirdPart;

    public TripleKeyHolder(KeyComponent firstPart, FunctionWrapper secondPart, ByteBuffer4 thirdPart)
    {
        this.firstPart = firstPart ?? throw new ArgumentNullException(StringTable.GetString(-301728109));
        this.secondPart = secondPart ?? throw new ArgumentNullException(StringTable.GetString(-301728120));
        this.thirdPart = thirdPart ?? throw new ArgumentNullException(StringTable.GetString(-301728123));
    }

    public static TripleKeyHolder FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        TripleKeyHolder holder = obj as TripleKeyHolder;
        if (holder != null)
        {
            return holder;
        }
        return new TripleKeyHolder(Asn1Collection.FromObject(obj));
    }

    public static TripleKeyHolder FromSource(CellRangeExpression source, bool explicitly)
    {
        return new TripleKeyHolder(Asn1Collection.FromStream(source, explicitly));
    }

    public static TripleKeyHolder FromSourceStrict(CellRangeExpression source, bool explicitly)
    {
        return new TripleKeyHolder(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public KeyComponent GetFirstPart()
    {
        return firstPart;
    }

    public FunctionWrapper GetSecondPart()
    {
        return secondPart;
    }

    public ByteBuffer4 GetThirdPart()
    {
        return thirdPart;
    }

    public byte[] GetThirdPartBytes()
    {
        // Shortcut for GetThirdPart().GetBytes().
        return thirdPart.GetBytes();
    }

    public override BinaryObject Open()
    {
        // Unlike ExtendedKeyHolder, this sequence has no optional tagged elements: all three parts
        // are written every time, in constructor order.
        return new DerSequence(new WritableContent[] { firstPart, secondPart, thirdPart });
    }
}
