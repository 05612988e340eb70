/*
 * Represents a three-part ASN.1 sequence: a required leading element, an optional collection of
 * items and a required trailing element. The constructors reject null for either required part.
 * The static helpers build instances from existing objects or from tagged expressions. Open
 * encodes the parts in order as a DER sequence, placing the optional collection between them with
 * tag number 0.
 */
using System;
using System.Collections.Generic;

internal sealed partial class TaggedSequence4 : WritableContent
{
    private readonly FunctionWrapper leading;

    private readonly Asn1Collection optionalItems;

    private readonly ByteBuffer4 trailing;

    public TaggedSequence4(FunctionWrapper leadingItem, IEnumerable<BoundRangeWrapper> items, ByteBuffer4 trailingItem)
    {
        leading = leadingItem ?? throw new ArgumentNullException(StringTable.GetString(-301975926));
        // A null items argument leaves optionalItems null; otherwise the items are wrapped in a
        // DER sequence.
        optionalItems = ((items == null) ? null : DerSequence.FromReadOnlyItems(Asn1Vector.FromEnumerable(items)));
        trailing = trailingItem ?? throw new ArgumentNullException(StringTable.GetString(-301975929));
    }

    public TaggedSequence4(FunctionWrapper leadingItem, IReadOnlyCollection<BoundRangeWrapper> items, ByteBuffer4 trailingItem)
    {
        leading = leadingItem ?? throw new ArgumentNullException(StringTable.GetString(-301975812));
        optionalItems = ((items == null) ? null : DerSequence.FromCollection(items));
        trailing = trailingItem ?? throw new ArgumentNullException(StringTable.GetString(-301975831));
    }

    /// <summary>
    /// Null gives null, and an existing instance is returned as it is. Any other object is first
    /// read as a collection.
    /// </summary>
    public static TaggedSequence4 FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        TaggedSequence4 sequence = obj as TaggedSequence4;
        if (sequence != null)
        {
            return sequence;
        }
        return new TaggedSequence4(Asn1Collection.FromObject(obj));
    }

    public static TaggedSequence4 GetInstance(CellRangeExpression expression, bool explicitly)
    {
        return new TaggedSequence4(Asn1Collection.FromStream(expression, explicitly));
    }

    public static TaggedSequence4 GetOptional(CellRangeExpression expression, bool explicitly)
    {
        return new TaggedSequence4(Asn1Collection.FromStreamOptional(expression, explicitly));
    }

    public Asn1Collection GetOptionalItem()
    {
        return optionalItems;
    }

    public FunctionWrapper GetLeadingItem()
    {
        return leading;
    }

    public ByteBuffer4 GetTrailingItem()
    {
        return trailing;
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(3);
        vector.Add(leading);
        vector.AddOptionalTagged(true, 0, optionalItems);
        vector.Add(trailing);
        return new DerSequence(vector);
    }
}
