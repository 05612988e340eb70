/*
 * Pairs an object identifier with some content and encodes them as a DER sequence holding the
 * identifier followed by the content under context tag 0. The static factories either return an
 * existing instance or build one from an Asn1Collection read from an object or a source
 * expression.
 */
using System;

internal sealed partial class ReferencePair3 : WritableContent
{
    readonly ObjectIdentifier identifier;

    readonly WritableContent content;

    /// <summary>
    /// Both parts are required; a null for either throws ArgumentNullException.
    /// </summary>
    public ReferencePair3(ObjectIdentifier identifier, WritableContent content)
    {
        if (identifier == null)
            throw new System.ArgumentNullException(StringTable.xjd(-301967205));

        if (content == null)
            throw new System.ArgumentNullException(StringTable.xjd(-301967216));

        this.identifier = identifier;
        this.content = content;
    }

    /// <summary>
    /// Null in gives null out, and an existing ReferencePair3 is returned as is rather than
    /// rebuilt.
    /// </summary>
    public static ReferencePair3 FromObject(object P)
    {
        if (P == null)
            return (null);

        ReferencePair3 q = P as ReferencePair3;

        if (q != null)
            return (q);

        return (new ReferencePair3(Asn1Collection.FromObject(P)));
    }

    public static ReferencePair3 FromSource(CellRangeExpression P, bool explicitly)
    {
        return new ReferencePair3(Asn1Collection.FromStream(P, explicitly));
    }

    public static ReferencePair3 FromSourceRaw(CellRangeExpression P, bool explicitly)
    {
        return new ReferencePair3(Asn1Collection.FromStreamOptional(P, explicitly));
    }

    public ObjectIdentifier GetPrimary()
    {
        return this.identifier;
    }

    public WritableContent GetSecondary()
    {
        return this.content;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(this.identifier, new TaggedObject(0, this.content));
    }
}
