/*
 * Holds a signature field's partial and full names and compares instances by full name, ignoring
 * case; a linked field, when set, supplies the Signature.
 */
using System;
using DraneZo.Forms;
namespace DraneZo.Facades;

public sealed class SignatureName
{
    public readonly string Name;

    public readonly string FullName;

    private SignatureField signatureField;

    internal SignatureName(SignatureField field)
    {
        // A null field leaves both names empty rather than null.
        Name = field?.PartialName ?? string.Empty;
        FullName = field?.FullName ?? string.Empty;
        SetSignatureField(field);
    }

    /// <summary>
    /// No field is linked here, so HasSignature stays false until SetSignatureField is called.
    /// </summary>
    internal SignatureName(string name, string fullName)
    {
        Name = name;
        FullName = fullName;
    }

    public bool HasSignature
    {
        get
        {
            return GetSignature() != null;
        }
    }

    internal SignatureField GetSignatureField()
    {
        return signatureField;
    }

    internal void SetSignatureField(SignatureField value)
    {
        signatureField = value;
    }

    internal Signature GetSignature()
    {
        if (GetSignatureField() != null)
        {
            return GetSignatureField().Signature;
        }

        return null;
    }

    /// <summary>
    /// Returns null when the field's map is missing or lacks the looked-up key.
    /// </summary>
    internal INamedValueMap GetFieldValue()
    {
        INamedValueMap map = GetSignatureField().heam();
        if (map == null || !map.ContainsKey(StringDecoder2.GetString(1580565914)))
        {
            return null;
        }

        return map[StringDecoder2.GetString(1580565914)].__na9da9eac0c02df734c1add76();
    }

    public override string ToString()
    {
        return Name;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (this == obj)
        {
            return true;
        }

        if (obj.GetType() != GetType())
        {
            return false;
        }

        SignatureName signatureName = (SignatureName)obj;
        // Only FullName counts, with case ignored, so "A.Sig" and "a.sig" are equal whatever their
        // fields.
        return string.Equals(FullName, signatureName.FullName, StringComparison.OrdinalIgnoreCase);
    }

    public override int GetHashCode()
    {
        // Uses the same case-insensitive comparer as Equals so equal names hash alike; a null name
        // hashes as empty.
        return StringComparer.OrdinalIgnoreCase.GetHashCode(FullName ?? string.Empty);
    }
}
