/*
 * Treats PrivateNameNode values as equal when their fzcm() strings match ordinally, and two null
 * nodes compare equal.
 */
using System;

internal sealed class NameComparer : System.Collections.Generic.IEqualityComparer<PrivateNameNode>
{
    internal static readonly NameComparer Instance = new NameComparer();

    public bool Equals(PrivateNameNode x, PrivateNameNode y)
    {
        string str = (x == null) ? null : x.fzcm();
        string str2 = (y == null) ? null : y.fzcm();
        return string.Equals(str, str2, StringComparison.Ordinal);
    }

    public int GetHashCode(PrivateNameNode node)
    {
        // A null node throws here, even though Equals accepts null.
        return StringComparer.Ordinal.GetHashCode(node.fzcm());
    }
}
