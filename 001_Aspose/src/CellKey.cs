/*
 * Pairs an ObjectIdentifier with a WritableContent and encodes them as a DerSequence of the
 * identifier followed by the content inside a TaggedObject with tag 0. The two-argument
 * constructor requires both parts, while the static factories build a key from an Asn1Collection,
 * either converted from any object or read from a CellRangeExpression.
 */
using System;

internal sealed partial class CellKey : WritableContent
{
    private readonly ObjectIdentifier identifier;
    private readonly WritableContent content;

    public CellKey(ObjectIdentifier identifier, WritableContent content)
    {
        this.identifier = identifier ?? throw new ArgumentNullException(StringTable.xjd(-301730437));
        this.content = content ?? throw new ArgumentNullException(StringTable.xjd(-301730448));
    }

    public static CellKey FromObject(object value)
    {
        if (value == null)
        {
            // A null input gives a null key instead of an exception, and an existing CellKey comes
            // back as the same instance.
            return null;
        }

        CellKey key = value as CellKey;
        if (key != null)
        {
            return key;
        }

        return new CellKey(Asn1Collection.FromObject(value));
    }

    public static CellKey Create(CellRangeExpression expression, bool explicitly)
    {
        return new CellKey(Asn1Collection.FromStream(expression, explicitly));
    }

    public static CellKey CreateReadOnly(CellRangeExpression expression, bool explicitly)
    {
        return new CellKey(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public ObjectIdentifier GetOuter()
    {
        return this.identifier;
    }

    public WritableContent GetInner()
    {
        return this.content;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(this.identifier, new TaggedObject(true, 0, this.content));
    }
}
