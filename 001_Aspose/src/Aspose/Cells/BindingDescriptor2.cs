/*
 * Represents an ASN.1 structure with two required values, a byte string and a body block, and
 * three optional values: two body blocks and an integer. Instances come from the checking
 * constructor, from FromObject, or from Create and CreateReadOnly, which read an Asn1Collection
 * from an expression. Open writes the structure as a DER sequence, with the required values first
 * and the optional ones under implicit context tags 0, 1 and 2.
 */
using System;

namespace Aspose.Cells;

internal sealed partial class BindingDescriptor2 : WritableContent
{
    private readonly ByteString source;

    private readonly BodyBlock target;

    private readonly BodyBlock options;

    private readonly Asn1Integer handler;

    private readonly BodyBlock metadata;

    public BindingDescriptor2(ByteString A_0, BodyBlock A_1, BodyBlock A_2, Asn1Integer A_3, BodyBlock A_4)
    {
        // Only source and target are checked, so a null for either throws ArgumentNullException;
        // options, handler and metadata may be null.
        source = A_0 ?? throw new ArgumentNullException(StringTable.GetString(-301975874));
        target = A_1 ?? throw new ArgumentNullException(StringTable.GetString(-301975893));
        options = A_2;
        handler = A_3;
        metadata = A_4;
    }

    /// <summary>
    /// Null gives null, and an existing instance is returned as it is; any other object is
    /// converted to an Asn1Collection and parsed.
    /// </summary>
    public static BindingDescriptor2 FromObject(object A_0)
    {
        if (A_0 == null)
        {
            return null;
        }

        if (A_0 is BindingDescriptor2 result)
        {
            return result;
        }

        return new BindingDescriptor2(Asn1Collection.FromObject(A_0));
    }

    public static BindingDescriptor2 Create(CellRangeExpression A_0, bool A_1)
    {
        return new BindingDescriptor2(Asn1Collection.FromStream(A_0, A_1));
    }

    /// <summary>
    /// Same as Create, except that the collection is read with FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static BindingDescriptor2 CreateReadOnly(CellRangeExpression A_0, bool A_1)
    {
        return new BindingDescriptor2(Asn1Collection.FromStreamOptional(A_0, A_1));
    }

    public BodyBlock GetMetadata()
    {
        return metadata;
    }

    public Asn1Integer GetHandler()
    {
        return handler;
    }

    public ByteString GetSource()
    {
        return source;
    }

    public BodyBlock GetTarget()
    {
        return target;
    }

    public BodyBlock GetOptions()
    {
        return options;
    }

    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(5);
        vector.Add(source, target);
        // The optional fields are told apart only by these implicit tag numbers, not by their
        // position.
        vector.AddTagged(explicitTag: false, 0, options);
        vector.AddTagged(explicitTag: false, 1, handler);
        vector.AddTagged(explicitTag: false, 2, metadata);
        return new DerSequence(vector);
    }
}
