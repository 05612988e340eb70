/*
 * Pairs an object identifier with a writable content value and encodes the pair as a DER sequence.
 * Instances come from the public constructor, which rejects nulls. They can also come from
 * FromObject and the two stream factories, which parse an ASN.1 collection. Open writes parameters
 * before algorithm.
 */
using System;

internal sealed partial class ShapeItem : WritableContent
{
    private readonly ObjectIdentifier parameters;
    private readonly WritableContent algorithm;
    public ShapeItem(ObjectIdentifier parameters, WritableContent algorithm)
    {
        // Both parts are required. A null throws ArgumentNullException at once rather than failing
        // later in Open.
        this.parameters = parameters ?? throw new ArgumentNullException(StringTable.xjd(-301989648));
        this.algorithm = algorithm ?? throw new ArgumentNullException(StringTable.xjd(-301989651));
    }

    public static ShapeItem FromObject(object obj)
    {
        // A null input gives null, and an existing ShapeItem is returned as the same instance. Any
        // other object is read as an ASN.1 collection.
        if (obj == null)
        {
            return null;
        }

        if (obj is ShapeItem item)
        {
            return item;
        }

        return new ShapeItem(Asn1Collection.FromObject(obj));
    }

    public static ShapeItem Create(CellRangeExpression expression, bool explicitly)
    {
        return new ShapeItem(Asn1Collection.FromStream(expression, explicitly));
    }

    /// <summary>
    /// Differs from Create only in reading through Asn1Collection.FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static ShapeItem CreateStrict(CellRangeExpression expression, bool explicitly)
    {
        return new ShapeItem(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public ObjectIdentifier GetParameters()
    {
        return parameters;
    }

    public WritableContent GetAlgorithm()
    {
        return algorithm;
    }

    public override BinaryObject Open()
    {
        // The sequence order is parameters first, then algorithm.
        return new DerSequence(parameters, algorithm);
    }
}
