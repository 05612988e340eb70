/*
 * Wraps an ASN.1 object identifier with content, and converts objects and streams into that form.
 * Open encodes the wrapped expression and parent as a DER sequence.
 */
namespace Aspose.Cells;

internal sealed class ValueWrapper2 : FunctionWrapper
{
    public ValueWrapper2(ObjectIdentifier identifier)
        : base(identifier)
    {
    }

    public ValueWrapper2(ObjectIdentifier identifier, WritableContent content)
        : base(identifier, content)
    {
    }

    /// <summary>
    /// Element 0 must be an object identifier, and element 1 becomes the content.
    /// </summary>
    internal ValueWrapper2(Asn1Collection collection)
        : this((ObjectIdentifier)collection[0], collection[1])
    {
    }

    public static ValueWrapper2 FromObject(object obj)
    {
        // A null input maps to null, and an existing instance is returned unchanged. Anything else
        // goes through Asn1Collection.FromObject.
        if (obj == null)
        {
            return null;
        }
        if (obj is ValueWrapper2 result)
        {
            return result;
        }
        return new ValueWrapper2(Asn1Collection.FromObject(obj));
    }

    public static ValueWrapper2 FromSource(CellRangeExpression source, bool isExplicit)
    {
        return new ValueWrapper2(Asn1Collection.FromStream(source, isExplicit));
    }

    /// <summary>
    /// Differs from FromSource only in reading with FromStreamOptional.
    /// </summary>
    public static ValueWrapper2 FromSourceRaw(CellRangeExpression source, bool isExplicit)
    {
        return new ValueWrapper2(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public BinaryObject GetValue()
    {
        return GetParent().Open();
    }

    public override BinaryObject Open()
    {
        return new DerSequence((WritableContent)GetExpression(), GetParent());
    }
}
