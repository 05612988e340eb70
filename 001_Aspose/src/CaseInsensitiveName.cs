/*
 * Wraps a defined-name string as a value type whose equality and hashing ignore case, and which is
 * checked on construction. Both factories normalize the text through PathUtil before the private
 * constructor stores and validates it. Only FromValidatedName asks for the built-in check.
 * ContainsMatch and ConvertAll work on sets of these names: the first matches by equality or
 * prefix relation, the second builds names from address entries and merges them.
 */
using System;
using System.Collections.Generic;

using Aspose.Cells;

internal readonly struct CaseInsensitiveName : IEquatable<CaseInsensitiveName>, IPathInfo
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly string name;

    private CaseInsensitiveName(string name, bool checkBuiltin)
    {
        this.name = name;
        // The second argument is 1 only when the built-in check was requested and the name begins
        // with "_xlnm."; otherwise it is 0.
        PathUtil.Validate(name, checkBuiltin && StringHelpers.StartsWithText(name, "_xlnm.") ? 1 : 0, "DefinedName");
    }

    internal static CaseInsensitiveName FromValidatedName(string name)
    {
        return new CaseInsensitiveName(PathUtil.Normalize(name), checkBuiltin: true);
    }

    internal static CaseInsensitiveName FromRawName(string name)
    {
        return new CaseInsensitiveName(PathUtil.Normalize(name), checkBuiltin: false);
    }

    PathKind IPathInfo.Settings()
    {
        return PathKind.DefinedName;
    }

    string IPathInfo.Title()
    {
        return this.name;
    }

    string IPathInfo.Author()
    {
        return name;
    }

    /// <summary>
    ///  Test for equality with other name, case-insensitive
    /// </summary>
    public bool Equals(CaseInsensitiveName other)
    {
        return StringHelpers.EqualsIgnoreCase(this.name, other.name);
    }

    /// <summary>
    /// Common objects equality
    /// </summary>
    public override bool Equals(object obj)
    {
        if(obj is CaseInsensitiveName)
        {
            var other = (CaseInsensitiveName)obj;
            return Equals(other);
        }
        return false;
    }

    /// <summary>
    /// Hash code (case-insensitive)
    /// </summary>
    public override int GetHashCode()
    {
        // Hashing ignores case, so "Total" and "TOTAL" get the same hash. A null name hashes to 0.
        return this.name == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(this.name);
    }

    /// <summary>
    /// String literal
    /// </summary>
    public override string ToString()
    {
        return name;
    }

    /// <summary>
    /// Scans the set in order and returns true at the first member that PathUtil.Compare reports as
    /// Equal or IsPrefix relative to name. An empty set gives false.
    /// </summary>
    internal static bool ContainsMatch(HashSet<CaseInsensitiveName> set, CaseInsensitiveName name)
    {
        foreach (var definedName in set)
        {
            var cmp = PathUtil.Compare(name, definedName);
            if (cmp == PrefixRelation.Equal || cmp == PrefixRelation.IsPrefix)
                return true;
        }
        return false;
    }

    /// <summary>
    /// When first is null, each converted entry is added as it is. Otherwise each converted entry
    /// is merged with every member of first through PathUtil.MergeInto, so an empty first gives an
    /// empty result.
    /// </summary>
    internal static HashSet<CaseInsensitiveName> ConvertAll(HashSet<CaseInsensitiveName> first, HashSet<AddressEntry> second)
    {
        var result = new HashSet<CaseInsensitiveName>();
        foreach (var item in second)
        {
            var other = FromValidatedName(PathUtil.GetName(item));
            if (first == null)
            {
                result.Add(other);
            }
            else
            {
                foreach (var o in first)
                {
                    PathUtil.MergeInto(o, other, result);
                }
            }
        }
        return result;
    }
}
