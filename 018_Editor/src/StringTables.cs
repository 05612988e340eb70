/*
 * Holds fixed lists of resolved strings, built once by static field initializers. GroupedTables
 * joins its four arrays into CombinedGroups in declaration order, 2 + 3 + 2 + 1 = 8 entries.
 * Duplicates are kept: one resolved key appears in both FirstGroup and SecondGroup, so it is in
 * the combined list twice.
 */
using System.Collections.Generic;

sealed class StringTables
{
    public sealed class FirstTable
    {
        internal static readonly List<string> Values = new List<string>
        {
            StringResolver.Resolve(-1069088644),
            StringResolver.Resolve(-1069088765)
        };
    }

    public sealed class GroupedTables
{
    /// <summary>
    /// Appends each group's items in order, with no removal of duplicates.
    /// </summary>
    private static List<string> Combine(IEnumerable<string[]> groups)
    {
        List<string> result = new List<string>();
        foreach (string[] group in groups)
        {
            result.AddRange(group);
        }
        return result;
    }

    internal static readonly string[] FirstGroup = new string[]
    {
        StringResolver.Resolve(-1069088749),
        StringResolver.Resolve(-1069088724)
    };

    internal static readonly string[] SecondGroup = new string[]
    {
        StringResolver.Resolve(-1069087800),
        StringResolver.Resolve(-1069088724),
        StringResolver.Resolve(-1069087783)
    };

    internal static readonly string[] ThirdGroup = new string[]
    {
        StringResolver.Resolve(-1069087745),
        StringResolver.Resolve(-1069087857)
    };

    internal static readonly string[] FourthGroup = new string[]
    {
        StringResolver.Resolve(-1069087829)
    };

    /// <summary>
    /// Static initializers run in textual order, so the four groups are already set when this runs;
    /// moving it above them would pass null arrays to Combine.
    /// </summary>
    internal static readonly List<string> CombinedGroups = Combine(
        new string[][]
        {
            FirstGroup, SecondGroup, ThirdGroup, FourthGroup
        }
    );
}

    public sealed class SecondTable
    {
        internal static readonly List<string> Values = new List<string>
        {
            StringResolver.Resolve(-1069087814),
            StringResolver.Resolve(-1069087926),
            StringResolver.Resolve(-1069087911),
            StringResolver.Resolve(-1069087895)
        };
    }
}
