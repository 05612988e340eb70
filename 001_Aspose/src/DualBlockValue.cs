/*
 * Holds two BodyBlock values built by BigIntegerValue.bbqx from byte arrays and writes them out as
 * a two-element DER sequence. The static factories take an existing instance, an arbitrary object,
 * an encodable item or a CellRangeExpression source, and pass everything except an existing
 * instance through Asn1Collection before construction.
 */
using System;
internal sealed partial class DualBlockValue : WritableContent
{
    private readonly BodyBlock firstValue;
    private readonly BodyBlock secondValue;

    public DualBlockValue(byte[] sortOrg, byte[] sortOrgModifier) 
    {
        firstValue = BigIntegerValue.bbqx(sortOrg);
        secondValue = BigIntegerValue.bbqx(sortOrgModifier);
    }

    /// <summary>
    /// Null input gives null, an existing DualBlockValue is returned as is, and any other object
    /// goes through Asn1Collection.FromObject.
    /// </summary>
    public static DualBlockValue FromObject(object obj)
    {
        if (obj == null)
            return null;

        if (obj is DualBlockValue)
            return (DualBlockValue)obj;


        return new DualBlockValue(Asn1Collection.FromObject(obj));
    }

    public static DualBlockValue FromSource(CellRangeExpression obj, bool explicitly)
    {
        return new DualBlockValue(Asn1Collection.FromStream(obj, explicitly));
    }

    /// <summary>
    /// Unlike FromObject, null input throws here, and an item that Asn1Collection.FromItem cannot
    /// turn into a collection yields null.
    /// </summary>
    public static DualBlockValue FromEncodable(WritableContent obj)
    {
        if (obj == null)
            throw new ArgumentNullException(StringTable.xjd(-301619349));
        if (obj is DualBlockValue)
            return (DualBlockValue)obj;
        Asn1Collection o = Asn1Collection.FromItem(obj);
        if (o != null)
        {
            return new DualBlockValue(o);
        }

        return null;

    }

    public static DualBlockValue FromSourceRaw(CellRangeExpression obj, bool explicitly)
    {
        return new DualBlockValue(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    public byte[] SecondValueBytes() 
    {
        return ArrayCopier.acrp(secondValue.annh());
    }

    public byte[] FirstValueBytes() 
    {
        return ArrayCopier.acrp(firstValue.annh());
    }

    /// <summary>
    /// The sequence order is first value then second.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(firstValue, secondValue);
    }
}
