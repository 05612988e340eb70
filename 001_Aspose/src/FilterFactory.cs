/*
 * Pairs an ObjectIdentifier with a Chain, both required non-null, and Open encodes the pair as a
 * DerSequence in that order. The static factories return null for null input, hand back an
 * existing FilterFactory unchanged, or build one from an Asn1Collection obtained from an object or
 * a stream.
 */
using System;

internal partial class FilterFactory : WritableContent
{
    private readonly ObjectIdentifier identifier;
    private readonly Chain items;

    public FilterFactory(ObjectIdentifier p0, Chain p1)
    {
        this.identifier = p0 ?? throw new ArgumentNullException("x");
        this.items = p1 ?? throw new ArgumentNullException("y");
    }
    public static FilterFactory FromObject(object o)
    {
        if (o == null)
            return null;
        FilterFactory h = o as FilterFactory;
        if (h != null)
            return h;
        return new FilterFactory(Asn1Collection.FromObject(o));
    }
    public static FilterFactory FromSequence(CellRangeExpression t, bool e)
    {
        return new FilterFactory(Asn1Collection.FromStream(t, e));
    }
    public static FilterFactory FromSequenceChecked(CellRangeExpression t, bool e)
    {
        // Differs from FromSequence only in calling FromStreamOptional instead of FromStream.
        return new FilterFactory(Asn1Collection.FromStreamOptional(t, e));
    }
    public ObjectIdentifier First()
    {
        return this.identifier;
    }
    public WritableContent[] GetItems()
    {
        return this.items.CloneItems();
    }
    public Chain Second()
    {
        return this.items;
    }
    public override BinaryObject Open()
    {
        return new DerSequence(this.identifier, this.items);
    }
}
