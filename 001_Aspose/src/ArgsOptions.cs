/*
 * Holds a required identifier and an optional second content value, and writes them as a DER
 * sequence of one or two elements. The static Wrap methods turn loose input into an instance: an
 * existing instance passes through, and other input is read as a collection first.
 */
using System;

/// <summary>
/// Represents a distribution point name with an optional CRL issuer.
/// </summary>
sealed partial class ArgsOptions
    : WritableContent
{
    private readonly ObjectIdentifier name;
    private readonly WritableContent issuer;

    public ArgsOptions(ObjectIdentifier name, WritableContent crlIssuer)
    {
        // Only the identifier is required; a null crlIssuer is kept, and later it is left out of
        // the encoded sequence.
        if (name == null)
            throw new ArgumentNullException(StringTable.xjd(-301989710));

        this.name = name;
        this.issuer = crlIssuer;
    }

    public static ArgsOptions WrapObject(object obj)
    {
        // Null and existing instances come back unchanged, so no second wrapper is made.
        if (obj == null || obj is ArgsOptions)
            return (ArgsOptions)obj;
        return new ArgsOptions(Asn1Collection.FromObject(obj));
    }

    public static ArgsOptions WrapWithFlag(CellRangeExpression obj, bool explicitly)
    {
        return new ArgsOptions(Asn1Collection.FromStream(obj, explicitly));
    }

    public static ArgsOptions WrapIfSupported(WritableContent obj)
    {
        if (obj == null)
            throw new ArgumentNullException(StringTable.xjd(-301989713));

        ArgsOptions crlIsp = obj as ArgsOptions;
        if (crlIsp != null)
            return crlIsp;

        Asn1Collection crlIspSeq = Asn1Collection.FromItem(obj);
        if (crlIspSeq != null)
            return new ArgsOptions(crlIspSeq);

        // Returns null, not an exception, when the input is neither an instance nor readable as a
        // collection.
        return null;
    }

    public static ArgsOptions WrapAlternate(CellRangeExpression obj, bool explicitly)
    {
        return new ArgsOptions(Asn1Collection.FromStreamOptional(obj, explicitly));
    }

    /// <summary>
    /// Return the distribution point name contained in this object. 
    /// </summary>
    public ObjectIdentifier GetPrimary()
    {
        return name;
    }

    /// <summary>
    /// Returns the CRL Issuer name. 
    /// </summary>
    public WritableContent GetSecondary()
    {
        return issuer;
    }

    public override BinaryObject Open()
    {
        if (this.issuer != null)
        {
            return new DerSequence(this.name, this.issuer);
        }

        return new DerSequence(this.name);
    }
}
