internal sealed partial class FieldArrayCollection : WritableContent
{
    private readonly Asn1Integer version;

    private readonly BoundRangeWrapper[] items;

    public FieldArrayCollection(BoundRangeWrapper[] pathProcInfo)
    {
        // The version is always Asn1Integer.axfl here, and Count reads it rather than the length
        // of items.
        version = Asn1Integer.axfl;
        // Array.Clone makes a shallow copy, so later changes to the caller's array do not alter
        // items, but the elements themselves stay shared; a null array throws
        // NullReferenceException.
        items = CopyArray(pathProcInfo);
    }

    /// <summary>
    /// Null returns null, an existing instance is returned as is, and anything else is parsed
    /// through Asn1Collection.FromObject.
    /// </summary>
    public static FieldArrayCollection FromObject(object o)
    {
        if (o == null)
        {
            return null;
        }
        if (o is FieldArrayCollection result)
        {
            return result;
        }
        return new FieldArrayCollection(Asn1Collection.FromObject(o));
    }

    public static FieldArrayCollection Wrap(CellRangeExpression obj, bool declaredExplicit)
    {
        return new FieldArrayCollection(Asn1Collection.FromStream(obj, declaredExplicit));
    }

    public static FieldArrayCollection WrapReadOnly(CellRangeExpression obj, bool declaredExplicit)
    {
        return new FieldArrayCollection(Asn1Collection.FromStreamOptional(obj, declaredExplicit));
    }

    public int Count()
    {
        return version.axfx();
    }

    public BoundRangeWrapper[] CloneItems()
    {
        return CopyArray(items);
    }

    private static BoundRangeWrapper[] CopyArray(BoundRangeWrapper[] p)
    {
        return (BoundRangeWrapper[])p.Clone();
    }

    public override BinaryObject Open()
    {
        Asn1Integer derInteger = version;
        WritableContent[] array = items;
        // Encodes as a DER sequence: the version first, then the items grouped into one element.
        return new DerSequence(derInteger, new ElementGroup(array));
    }
}
