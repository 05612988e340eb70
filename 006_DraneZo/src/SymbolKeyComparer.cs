/*
 * Lets ResourceKey values act as keys in hashed collections. Equals treats a null name on either
 * side as matching any name, which is why GetHashCode leaves the name out: keys that Equals
 * accepts must hash alike.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Compares resource keys by major and minor version and, where both have one, by name.
/// </summary>
internal sealed class SymbolKeyComparer : IEqualityComparer<ResourceKey>
{
    public bool Equals(ResourceKey x, ResourceKey y)
    {
        if (ReferenceEquals(x, y))
        {
            return true;
        }

        if (x == null || y == null)
        {
            return false;
        }

        return x.GetMajor() == y.GetMajor()
            && x.GetMinor() == y.GetMinor()
            && (x.GetName() == null || y.GetName() == null || string.Equals(x.GetName(), y.GetName(), StringComparison.Ordinal));
    }

    public int GetHashCode(ResourceKey key)
    {
        if (key == null)
        {
            return 0;
        }

        // Only major and minor feed the hash, because names may differ between keys that Equals
        // still accepts.
        int hash = 561;
        hash = (hash + key.GetMajor().GetHashCode()) * 33;
        hash = hash + key.GetMinor().GetHashCode();
        return hash;
    }
}
