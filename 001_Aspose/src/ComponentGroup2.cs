/*
 * Wraps an Asn1Collection as WritableContent. The collection is built from chain members as a
 * DerSequence or through the static conversion factories, and Open hands back the wrapped
 * collection itself.
 */
using System;

internal sealed class ComponentGroup2 : WritableContent
{
    private readonly Asn1Collection collection;

    private ComponentGroup2(Asn1Collection collection)
    {
        this.collection = collection;
    }

    /// <summary>
    /// The members array is used as a WritableContent[] through array covariance, then passed to
    /// DerSequence.
    /// </summary>
    public ComponentGroup2(params ChainMember[] members)
    {
        WritableContent[] items = members;
        this.collection = new DerSequence(items);
    }

    /// <summary>
    /// A null source gives null, and an existing ComponentGroup2 comes back unchanged. Anything
    /// else is converted by Asn1Collection.FromObject.
    /// </summary>
    public static ComponentGroup2 FromObject(object source)
    {
        if (source == null)
        {
            return null;
        }
        ComponentGroup2 group = source as ComponentGroup2;
        if (group != null)
        {
            return group;
        }
        return new ComponentGroup2(Asn1Collection.FromObject(source));
    }

    public static ComponentGroup2 FromSourceOptions(CellRangeExpression source, bool explicitTag)
    {
        return new ComponentGroup2(Asn1Collection.FromStream(source, explicitTag));
    }

    /// <summary>
    /// Unlike FromObject, a null source throws here. A source that Asn1Collection.FromItem cannot
    /// turn into a collection yields null instead of a group.
    /// </summary>
    public static ComponentGroup2 FromComponent(WritableContent source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301988637));
        }
        ComponentGroup2 group = source as ComponentGroup2;
        if (group != null)
        {
            return group;
        }
        Asn1Collection items = Asn1Collection.FromItem(source);
        if (items != null)
        {
            return new ComponentGroup2(items);
        }
        return null;
    }

    public static ComponentGroup2 FromSourceLazy(CellRangeExpression source, bool explicitTag)
    {
        return new ComponentGroup2(Asn1Collection.FromStreamOptional(source, explicitTag));
    }

    public override BinaryObject Open()
    {
        return this.collection;
    }
}
