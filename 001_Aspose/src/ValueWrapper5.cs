/// <summary>
/// Wraps an Asn1Collection as WritableContent. The collection is built from one or more ChainLink
/// values as a DerSequence, or converted from an object or a CellRangeExpression source; Open hands
/// back the wrapped collection.
/// </summary>
internal sealed class ValueWrapper5 : WritableContent
{
    private readonly Asn1Collection items;

    private ValueWrapper5(Asn1Collection collection)
    {
        this.items = collection;
    }

    public ValueWrapper5(ChainLink link)
    {
        this.items = DerSequence.FromSingle(link);
    }

    public ValueWrapper5(params ChainLink[] links)
    {
        WritableContent[] elements = links;
        this.items = new DerSequence(elements);
    }

    public static ValueWrapper5 FromObject(object obj)
    {
        // Null maps to null, and an existing ValueWrapper5 is returned unchanged; anything else
        // goes through Asn1Collection.FromObject.
        if (obj == null)
        {
            return null;
        }
        ValueWrapper5 result;
        if (obj is ValueWrapper5)
        {
            result = (ValueWrapper5)obj;
        }
        else
        {
            result = new ValueWrapper5(Asn1Collection.FromObject(obj));
        }
        return result;
    }

    public static ValueWrapper5 FromSourceWithFlag(CellRangeExpression source, bool explicitTag)
    {
        return new ValueWrapper5(Asn1Collection.FromStream(source, explicitTag));
    }

    public static ValueWrapper5 FromRawSource(CellRangeExpression source, bool explicitTag)
    {
        // Same as FromSourceWithFlag, but through Asn1Collection.FromStreamOptional.
        return new ValueWrapper5(Asn1Collection.FromStreamOptional(source, explicitTag));
    }

    public override BinaryObject Open()
    {
        return this.items;
    }
}
