/*
 * Holds an optional name, an optional locator and a required target that is either AlgorithmParams
 * or ByteBuffer7. Open encodes them as a DER sequence of explicitly tagged fields 1, 2 and 3. Each
 * constructor fixes which target kind is stored, and the typed getters return null for the other
 * kind. ValidateTarget and ReadTarget turn a source's content into one of the two accepted target
 * kinds.
 */
#pragma warning disable CS1591

using System;


internal sealed partial class NamedReference2
    : WritableContent
{
    /// <summary>
    /// Null when the name is null, in which case GetName also returns null.
    /// </summary>
    private readonly BinaryValue nameValue;

    private readonly Locator locator;

    private readonly WritableContent target;

    /// <summary>
    /// Name and locator may be null, but a null parameters argument throws ArgumentNullException.
    /// </summary>
    public NamedReference2(string name, Locator source, AlgorithmParams parameters)
    {
        nameValue = name == null ? null : new BinaryValue(name, true);
        locator = source;
        target = parameters ?? throw new System.ArgumentNullException(StringTable.xjd(-301969965));
    }

    public NamedReference2(string name, Locator source, ByteBuffer7 buffer)
    {
        nameValue = name == null ? null : new BinaryValue(name, true);
        locator = source;
        target = buffer ?? throw new System.ArgumentNullException(StringTable.xjd(-301969976));
    }

    /// <summary>
    /// Null in gives null out, and an existing NamedReference2 is returned unchanged. Anything else
    /// goes through Asn1Collection.FromObject.
    /// </summary>
    public static NamedReference2 Wrap(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        NamedReference2 reference = obj as NamedReference2;
        if (reference != null)
        {
            return reference;
        }

        return new NamedReference2(Asn1Collection.FromObject(obj));
    }

    public static NamedReference2 WrapSource(CellRangeExpression source, bool isExplicit)
    {
        return new NamedReference2(Asn1Collection.FromStream(source, isExplicit));
    }

    public static NamedReference2 WrapRaw(CellRangeExpression source, bool isExplicit)
    {
        return new NamedReference2(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public string GetName()
    {
        return nameValue?.ToStringValue();
    }

    public Locator GetSource()
    {
        return locator;
    }

    /// <summary>
    /// Returns null when the stored target is not a ByteBuffer7, for example when it is an
    /// AlgorithmParams.
    /// </summary>
    public ByteBuffer7 GetIluTarget()
    {
        return target as ByteBuffer7;
    }

    public AlgorithmParams GetBdlTarget()
    {
        return target as AlgorithmParams;
    }

    public override BinaryObject Open()
    {
        // The vector is created with room for the three fields. Name and locator go through aguv's
        // tag overload, while the target is wrapped in a TaggedObject with tag 3 before being
        // added.
        Asn1Vector vector = new Asn1Vector(3);
        vector.aguv(true, 1, nameValue);
        vector.aguv(true, 2, locator);
        vector.aguv(new TaggedObject(true, 3, target));
        return new DerSequence(vector);
    }

    /// <summary>
    /// Tries ByteBuffer7 first and then AlgorithmParams, so content accepted by both becomes a
    /// ByteBuffer7. Anything else throws ArgumentException whose message includes the content's
    /// type name.
    /// </summary>
    private static WritableContent ValidateTarget(WritableContent content)
    {
        ByteBuffer7 buffer = ByteBuffer7.boay(content);
        if (buffer != null)
        {
            return buffer;
        }

        AlgorithmParams parameters = AlgorithmParams.yfy(content);
        if (parameters != null)
        {
            return parameters;
        }

        throw new System.ArgumentException(StringTable.xjd(-301975088) + StringHelpers.GetTypeName(content), StringTable.xjd(-301969979));
    }

    /// <summary>
    /// Reads the checked source content and passes it through ValidateTarget, so an unsupported
    /// content kind throws.
    /// </summary>
    private static WritableContent ReadTarget(CellRangeExpression source, bool isExplicit)
    {
        return ValidateTarget(source.GetSourceChecked());
    }
}
