/*
 * Holds an ASN.1 structure made of an object identifier, a value and an optional collection of
 * PairedBrush items, and builds its DER sequence in Open. The constructors reject a null
 * identifier or value and leave the collection null when no brush source is given. The static From
 * methods return an existing instance unchanged, or wrap an Asn1Collection read from an object, a
 * source expression or an item.
 */
using System;
using System.Collections.Generic;

internal sealed partial class PairedItemList : WritableContent
{
    private readonly ObjectIdentifier identifier;

    private readonly Asn1Value value;

    private readonly Asn1Collection items;

    public PairedItemList(ObjectIdentifier leftOperand, Asn1Value rightOperand)
        : this(leftOperand, rightOperand, (PairedBrush[])null)
    {
    }

    public PairedItemList(ObjectIdentifier leftOperand, Asn1Value rightOperand, params PairedBrush[] operands)
    {
        identifier = leftOperand ?? throw new ArgumentNullException("leftOperand");
        value = rightOperand ?? throw new ArgumentNullException("rightOperand");
        // Array covariance lets the brush array pass as WritableContent. Calling this overload
        // with no brushes gives an empty array, while the two-argument constructor passes null.
        WritableContent[] contents = operands;
        items = DerSequence.FromArrayOrNull(contents);
    }

    public PairedItemList(ObjectIdentifier leftOperand, Asn1Value rightOperand, IEnumerable<PairedBrush> operands)
    {
        identifier = leftOperand ?? throw new ArgumentNullException("leftOperand");
        value = rightOperand ?? throw new ArgumentNullException("rightOperand");
        if (operands != null)
        {
            items = DerSequence.FromReadOnlyItems(Asn1Vector.FromEnumerable(operands));
        }
    }

    public PairedItemList(ObjectIdentifier leftOperand, Asn1Value rightOperand, IReadOnlyCollection<PairedBrush> operands)
    {
        identifier = leftOperand ?? throw new ArgumentNullException("leftOperand");
        value = rightOperand ?? throw new ArgumentNullException("rightOperand");
        if (operands != null)
        {
            items = DerSequence.FromCollection(operands);
        }
    }

    public static PairedItemList FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        PairedItemList list = obj as PairedItemList;
        if (list != null)
        {
            return list;
        }

        return new PairedItemList(Asn1Collection.FromObject(obj));
    }

    public static PairedItemList FromSource(CellRangeExpression source, bool explicitly)
    {
        // FromSource and FromReadOnlySource differ only in calling FromStream or
        // FromStreamOptional.
        return new PairedItemList(Asn1Collection.FromStream(source, explicitly));
    }

    public static PairedItemList FromItem(WritableContent item)
    {
        if (item == null)
        {
            throw new ArgumentNullException("item");
        }

        PairedItemList list = item as PairedItemList;
        if (list != null)
        {
            return list;
        }

        Asn1Collection collection = Asn1Collection.FromItem(item);
        // A null item throws; null is returned only when the item cannot be read as a collection.
        if (collection != null)
        {
            return new PairedItemList(collection);
        }

        return null;
    }

    public static PairedItemList FromReadOnlySource(CellRangeExpression source, bool explicitly)
    {
        return new PairedItemList(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public ObjectIdentifier GetFirst()
    {
        return identifier;
    }

    public Asn1Value GetSecond()
    {
        return value;
    }

    public override BinaryObject Open()
    {
        // The vector is sized for three elements. The identifier and value are always added, and
        // items goes through AddOptional because it may be null.
        Asn1Vector vector = new Asn1Vector(3);
        vector.Add(identifier, value);
        vector.AddOptional(items);
        return new DerSequence(vector);
    }
}
