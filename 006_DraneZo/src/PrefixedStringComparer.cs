/*
 * Sorts strings in tiers. Strings without the first decoded prefix come first. Among prefixed
 * strings, those with the second decoded prefix come first. Ties fall to descending rank, then to
 * ordinal order.
 */
using System.Collections.Generic;
using System;

internal sealed class PrefixedStringComparer : IComparer<string> {
    readonly Dictionary<string, int> ranks;

    public PrefixedStringComparer(Dictionary<string, int> ranks)
    {
        this.ranks = ranks;
    }

    public int Compare(string? x, string? y)
    {
        bool xPrefixed = x.StartsWith(StringDecoder2.GetString(1580698598));
        bool yPrefixed = y.StartsWith(StringDecoder2.GetString(1580698598));
        int result;

        if (xPrefixed != yPrefixed) {
            if (!xPrefixed) {
                return -1;
            }
            return 1;
        }

        bool xSecondary = x.StartsWith(StringDecoder2.GetString(1580382078));
        bool ySecondary = y.StartsWith(StringDecoder2.GetString(1580382078));

        // The second prefix is consulted only when both strings have the first prefix.
        if (xPrefixed & yPrefixed) {
            if (xSecondary != ySecondary) {
                if (!xSecondary) {
                    return 1;
                }
                return -1;
            }
        }

        // The operands are swapped so higher ranks sort first, and a missing key counts as 0. For
        // example, x ranked 5 against an absent y gives 0.CompareTo(5) = -1, so x comes first.
        result = (ranks.ContainsKey(y) ? ranks[y] : 0).CompareTo(ranks.ContainsKey(x) ? ranks[x] : 0);
        if (result != 0) {
            return result;
        }
        return string.Compare(x, y, StringComparison.Ordinal);
    }
}
