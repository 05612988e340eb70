/*
 * Models a seven-part encoded structure: a format integer, three required parts and three optional
 * ones. Instances come from the public constructor or from Wrap, FromEncoded and
 * FromEncodedStrict, which parse through Asn1Collection. Validate enforces the field rules after
 * construction, and Open writes the fields in a fixed order, placing header, optionalItems and
 * trailer under the markers 0, 1 and 2.
 */
using System;

internal sealed partial class SignerInfoSequence : WritableContent
{
    private readonly Asn1Integer formatKind;

    private readonly PairExpression header;

    private readonly Chain items;

    private readonly FormulaContext keyProvider;

    private readonly Chain optionalItems;

    private readonly BodyBlock footer;

    private readonly Chain trailer;

    public SignerInfoSequence(PairExpression issuer, Chain serialNumber, FormulaContext signature, Chain validity, BodyBlock subject, Chain subjectPublicKeyInfo)
    {
        // The public constructor always uses Asn1Integer.axfl. items, keyProvider and footer must
        // not be null, while header, optionalItems and trailer may be. Validate runs last so that
        // it sees every assigned field.
        formatKind = Asn1Integer.axfl;
        header = issuer;
        items = serialNumber ?? throw new ArgumentNullException(StringTable.xjd(-301987358));
        keyProvider = signature ?? throw new ArgumentNullException(StringTable.xjd(-301987361));
        optionalItems = validity;
        footer = subject ?? throw new ArgumentNullException(StringTable.xjd(-301987372));
        trailer = subjectPublicKeyInfo;
        Validate();
    }

    /// <summary>
    /// Returns null for null and the same instance for an existing SignerInfoSequence; anything
    /// else is parsed with Asn1Collection.FromObject.
    /// </summary>
    public static SignerInfoSequence Wrap(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        if (obj is SignerInfoSequence result)
        {
            return result;
        }
        return new SignerInfoSequence(Asn1Collection.FromObject(obj));
    }

    public static SignerInfoSequence FromEncoded(CellRangeExpression dummy, bool input)
    {
        return new SignerInfoSequence(Asn1Collection.FromStream(dummy, input));
    }

    public static SignerInfoSequence FromEncodedStrict(CellRangeExpression obj, bool explicitly)
    {
        return new SignerInfoSequence(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    private void Validate()
    {
        if (!formatKind.axfu(0))
        {
            throw new ArgumentException(StringTable.xjd(-301987541));
        }
        if (items.Count < 1)
        {
            throw new ArgumentException(StringTable.xjd(-301987462));
        }
        // optionalItems may be null or empty only when keyProvider.vcf() matches Defaults.busj by
        // IsSameAs. For example, any other vcf() with an empty chain throws.
        if (!Defaults.busj.IsSameAs((BinaryObject)keyProvider.vcf()) && (optionalItems == null || optionalItems.Count < 1))
        {
            throw new ArgumentException(StringTable.xjd(-301987520));
        }
    }

    public Asn1Integer GetFormatKind()
    {
        return formatKind;
    }

    public PairExpression GetHeader()
    {
        return header;
    }

    public Chain GetItems()
    {
        return items;
    }

    public FormulaContext GetKeyProvider()
    {
        return keyProvider;
    }

    public Chain GetOptionalItems()
    {
        return optionalItems;
    }

    public BodyBlock GetFooter()
    {
        return footer;
    }

    public Chain GetTrailer()
    {
        return trailer;
    }

    public override BinaryObject Open()
    {
        // Capacity 7 matches the seven fields. The order of these calls is the written order, and
        // the overloads taking false and a number carry the three optional parts.
        Asn1Vector vector = new Asn1Vector(7);
        vector.aguv((WritableContent)formatKind);
        vector.aguv(false, 0, (WritableContent)header);
        vector.aguv((WritableContent)items, (WritableContent)keyProvider);
        vector.aguv(false, 1, (WritableContent)optionalItems);
        vector.aguv((WritableContent)footer);
        vector.aguv(false, 2, (WritableContent)trailer);
        return new CompositeComponent(vector);
    }
}
