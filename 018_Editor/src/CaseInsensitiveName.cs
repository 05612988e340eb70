/*
 * Wraps a non-empty name whose equality ignores case by ordinal comparison, so "Width" equals
 * "WIDTH". ToString keeps the original spelling.
 */
using System;
using GalnoRas.Editor;

internal sealed class CaseInsensitiveName : System.IEquatable<CaseInsensitiveName>
{
    private string value;

    public CaseInsensitiveName(string name)
    {
        if (StringUtil.IsNullOrEmpty(name)) { throw new System.ArgumentException(string.Format(StringTable.Lookup(2080122290), (object)StringTable.Lookup(2080200724)), StringTable.Lookup(2080200753)); }
        value = name;
    }

    public bool Equals(CaseInsensitiveName other)
    {
        // No == overload is declared, so this is a reference check.
        if (this == other) { return true; }
        if (other == null) { return false; }
        return value.Equals(other.value, System.StringComparison.OrdinalIgnoreCase);
    }

    public override string ToString()
    {
        return value;
    }
}
