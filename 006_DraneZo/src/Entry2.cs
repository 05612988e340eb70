/*
 * Value key made of a family, a kind, a variant and a script, with value equality so that
 * instances can serve as dictionary or set keys. The fields are written only by private setters,
 * which only the constructor calls, so an entry does not change after construction.
 */
using System;

internal sealed class Entry2 : IEquatable<Entry2>
{
    private String family;
    private ExportKey? kind;
    private String variant;
    private String script;

    public Entry2(String family, ExportKey? kind, String variant, String script)
    {
        SetFamily(family);
        SetKind(kind);
        SetVariant(variant);
        SetScript(script);
    }

    internal String GetFamily()
    {
        return family;
    }

    private void SetFamily(String value)
    {
        family = value;
    }

    internal ExportKey? GetKind()
    {
        return kind;
    }

    private void SetKind(ExportKey? value)
    {
        kind = value;
    }

    internal String GetVariant()
    {
        return variant;
    }

    private void SetVariant(String value)
    {
        variant = value;
    }

    internal String GetScript()
    {
        return script;
    }

    private void SetScript(String value)
    {
        script = value;
    }

    public bool Equals(Entry2 other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Strings are compared with ==, which is ordinal and case-sensitive, and Nullable.Equals
        // treats two null kinds as equal.
        return GetFamily() == other.GetFamily() && Nullable.Equals(GetKind(), other.GetKind()) && GetVariant() == other.GetVariant() &&
               GetScript() == other.GetScript();
    }

    public override bool Equals(object obj)
    {
        Entry2 other = obj as Entry2;
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (other != null)
        {
            return Equals(other);
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Each step multiplies by 397 and XORs in the next field's hash, and null strings and a
        // null kind contribute 0. Every hashed field is one that Equals compares, so equal entries
        // always hash alike.
        int hash = (GetFamily() != null ? GetFamily().GetHashCode() : 0) * 397;
        ExportKey? currentKind = GetKind();
        hash = (hash ^ currentKind.GetHashCode()) * 397;
        int variantHash = GetVariant() != null ? GetVariant().GetHashCode() : 0;
        return (hash ^ variantHash) * 397 ^ (GetScript() != null ? GetScript().GetHashCode() : 0);
    }
}
