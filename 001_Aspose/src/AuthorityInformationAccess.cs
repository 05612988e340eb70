/*
 * Holds a required general-name value and an optional access-method value, and encodes them as a
 * DER sequence of one or two elements depending on whether the access method is present. The
 * static factories either pass through an existing instance or build the general name with
 * Asn1Collection readers, from an arbitrary object or from a CellRangeExpression with an explicit
 * flag. Accessors return the stored parts, and the access method id is its encoded form.
 */
using Aspose.Cells;
using System;
using System.Linq;

internal sealed class AuthorityInformationAccess : WritableContent
{
    private readonly ConfigDefaults generalName;
    private readonly AccessMethodInfo accessMethod;
    public AuthorityInformationAccess(ConfigDefaults generalName)
        : this(generalName, (AccessMethodInfo)null) { }

    [System.Obsolete("Use constructor from 'AuthorityInformationAccess' instead")]
    public AuthorityInformationAccess(ConfigDefaults generalName, BinaryObject accessMethodId) : this(generalName, AccessMethodInfo.bqdl(accessMethodId))
    {
    }

    public AuthorityInformationAccess(ConfigDefaults generalName, AccessMethodInfo accessMethod)
    {
        // A null general name is rejected here, but a null access method is accepted and marks the
        // optional element as absent.
        this.generalName = generalName ?? throw new ArgumentNullException(nameof(generalName));
        this.accessMethod = accessMethod;
    }

    public static AuthorityInformationAccess FromObject(object obj)
    {
        // Null input gives a null result rather than an exception.
        if (obj == null)
        {
            return null;
        }

        if (obj is AuthorityInformationAccess access)
            return access;

        return new AuthorityInformationAccess(Asn1Collection.FromObject(obj));
    }

    public static AuthorityInformationAccess FromGeneralName(CellRangeExpression obj, bool explicit_)
    {
        return new AuthorityInformationAccess(Asn1Collection.FromStream(obj, explicit_));
    }

    public static AuthorityInformationAccess FromLocation(CellRangeExpression obj, bool explicit_)
    {
        // Unlike FromGeneralName, this uses the optional stream reader of Asn1Collection.
        return new AuthorityInformationAccess(Asn1Collection.FromStreamOptional(obj, explicit_));
    }

    public ConfigDefaults GetGeneralName()
    {
        return generalName;
    }

    public BinaryObject GetAccessMethodId()
    {
        // Returns null when no access method was given, otherwise the access method's own
        // encoding.
        return accessMethod?.Open();
    }

    public AccessMethodInfo GetAccessMethod()
    {
        return accessMethod;
    }

    public override BinaryObject Open()
    {
        // The access method is appended only when present, so the encoded order is always general
        // name first.
        return accessMethod != null ? new DerSequence(generalName, accessMethod) : new DerSequence(generalName);
    }
}
