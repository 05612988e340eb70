/*
 * Pairs an ObjectIdentifier with optional WritableContent and encodes the pair as a DER sequence.
 * Wrap and the two stream factories build instances from other objects; Wrap returns an existing
 * instance unchanged.
 */
using System;

internal sealed class IdentifierPair2
    : WritableContent
{
    private readonly ObjectIdentifier contentType;
    private readonly WritableContent content;

    public IdentifierPair2(
        ObjectIdentifier ct)
        : this(ct, null)
    {
    }

    public IdentifierPair2(
        ObjectIdentifier contentType,
        WritableContent content)
    {
        // Only the identifier is required. The content may be null, in which case GetNextEncoded
        // returns null.
        if (contentType == null)
            throw new ArgumentNullException(StringTable.xjd(-301957904));

        this.contentType = contentType;
        this.content = content;
    }

    public static IdentifierPair2 Wrap(object obj)
    {
        if (obj == null)
        {
            return null;
        }

        // An existing instance is returned as is. Anything else is converted with
        // Asn1Collection.FromObject and paired with no content.
        IdentifierPair2 ecaI = obj as IdentifierPair2;

        if (ecaI != null)
            return ecaI;

        return new IdentifierPair2(
            Asn1Collection.FromObject(obj));
    }

    public static IdentifierPair2 FromCertificate(
        CellRangeExpression source,
        bool isExplicit)
    {
        return new IdentifierPair2(Asn1Collection.FromStream(source, isExplicit));
    }

    public static IdentifierPair2 FromCertificateLenient(
        CellRangeExpression source,
        bool isExplicit)
    {
        // Works like FromCertificate but reads through Asn1Collection.FromStreamOptional.
        return new IdentifierPair2(Asn1Collection.FromStreamOptional(source, isExplicit));
    }

    public ObjectIdentifier GetInner()
    {
        return contentType;
    }

    public WritableContent GetNext()
    {
        return content;
    }

    public BinaryObject GetNextEncoded()
    {
        return content?.Open();
    }

    public override BinaryObject Open()
    {
        // The vector is sized for two items: the identifier is added through aguv and then the
        // content through agux, and the result is wrapped in a DerSequence.
        Asn1Vector elC = new Asn1Vector(2);
        elC.aguv((WritableContent)contentType);
        elC.agux(content);

        return new DerSequence(elC);
    }
}
