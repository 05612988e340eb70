/// <summary>
/// Holds an array of ElementItem values, storing and handing out Array.Clone shallow copies so the
/// wrapper and its callers never share one array object. The static factories build instances from
/// Asn1Collection results. Open turns the stored items into a BinaryObject.
/// </summary>
internal sealed class ItemArrayWrapper : WritableContent
{
    private readonly ElementItem[] items;

    private readonly bool useComposite;

    public ItemArrayWrapper(ElementItem[] source)
    {
        items = CloneItems(source);
        useComposite = true;
    }

    /// <summary>
    /// Returns null for null input and returns an existing wrapper as the same instance without
    /// copying. Anything else is converted through Asn1Collection.FromObject.
    /// </summary>
    public static ItemArrayWrapper FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (obj is ItemArrayWrapper)
        {
            return (ItemArrayWrapper)obj;
        }
        return new ItemArrayWrapper(Asn1Collection.FromObject(obj));
    }

    public static ItemArrayWrapper FromSource(CellRangeExpression expression, bool isExplicit)
    {
        return new ItemArrayWrapper(Asn1Collection.FromStream(expression, isExplicit));
    }

    /// <summary>
    /// Same as FromSource except that it goes through Asn1Collection.FromStreamOptional.
    /// </summary>
    public static ItemArrayWrapper FromSourceView(CellRangeExpression expression, bool isExplicit)
    {
        return new ItemArrayWrapper(Asn1Collection.FromStreamOptional(expression, isExplicit));
    }

    public ElementItem[] GetItems()
    {
        return CloneItems(items);
    }

    public override BinaryObject Open()
    {
        if (!useComposite)
        {
            return new ArraySequence(items);
        }
        return new CompositeComponent(items);
    }

    /// <summary>
    /// Array.Clone copies only the array, so both arrays point to the same ElementItem objects; a
    /// null source throws NullReferenceException.
    /// </summary>
    private static ElementItem[] CloneItems(ElementItem[] source)
    {
        return (ElementItem[])source.Clone();
    }
}
