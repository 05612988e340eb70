/*
 * Holds an attribute, a tag and two ASN.1 collections, and writes them out as one DER sequence.
 */
namespace Aspose.Cells;

internal sealed partial class TaggedSequenceHolder : WritableContent
{
    private readonly AttributeWrapper firstElement;
    private readonly Asn1Tag secondElement;
    private readonly Asn1Collection firstCollection;
    private readonly Asn1Collection secondCollection;

    /// <summary>
    /// A null input gives null, and an existing holder is returned unchanged. Any other object is
    /// converted with Asn1Collection.FromObject and wrapped.
    /// </summary>
    public static TaggedSequenceHolder FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        var holder = obj as TaggedSequenceHolder;
        if (holder != null)
        {
            return holder;
        }
        return new TaggedSequenceHolder(Asn1Collection.FromObject(obj));
    }

    public static TaggedSequenceHolder FromSource(CellRangeExpression taggedObject, bool isExplicit)
    {
        return new TaggedSequenceHolder(Asn1Collection.FromStream(taggedObject, isExplicit));
    }

    /// <summary>
    /// Differs from FromSource only in reading through Asn1Collection.FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static TaggedSequenceHolder FromSourceTagged(CellRangeExpression taggedObject, bool isExplicit)
    {
        return new TaggedSequenceHolder(Asn1Collection.FromStreamOptional(taggedObject, isExplicit));
    }

    public AttributeWrapper GetFirstElement()
    {
        return firstElement;
    }

    public Asn1Tag GetSecondElement()
    {
        return secondElement;
    }

    public override BinaryObject Open()
    {
        // The vector is sized for four entries. The first element is added alone; the other three
        // follow with true and the numbers 0, 1 and 2, in that order.
        var vector = new Asn1Vector(4);
        vector.aguv(firstElement);
        vector.aguv(true, 0, secondElement);
        vector.aguv(true, 1, firstCollection);
        vector.aguv(true, 2, secondCollection);
        return new DerSequence(vector);
    }
}
