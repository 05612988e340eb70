/*
 * Builds nine keyword groups once in the static constructor, each filed under a key string, plus a
 * public Default list of those keys, and looks up which key a given keyword falls under. Every
 * string comes from StringTable, so the tables hold whatever text those ids resolve to. Lookup is
 * a linear scan over all groups, which stays cheap for the 45 keywords held here.
 */
using System.Collections.Generic;

/// <summary>
/// Holds keyword groups and finds the group a keyword belongs to.
/// </summary>
internal static class KeywordTables
{
    /// <summary>
    /// Lists the group keys in the same id order as Groups, with one id repeated, giving ten
    /// entries for nine groups.
    /// </summary>
    public static readonly string[] Default;

    private static readonly string[] Group1;
    private static readonly string[] Group2;
    private static readonly string[] Group3;
    private static readonly string[] Group4;
    private static readonly string[] Group5;
    private static readonly string[] Group6;
    private static readonly string[] Group7;
    private static readonly string[] Group8;
    private static readonly string[] Group9;

    /// <summary>
    /// Maps each key to its keyword array; the arrays are private, so FindGroupKey is the only way
    /// to query them.
    /// </summary>
    private static readonly Dictionary<string, string[]> Groups;

    /// <summary>
    /// Runs once before the class is first used; the Group fields must be filled before Groups is
    /// built, since the dictionary stores the array references held at that moment.
    /// </summary>
    static KeywordTables()
    {
        Default = new string[]
        {
            StringTable.GetTagName(-510279705), StringTable.GetTagName(-510279688), StringTable.GetTagName(-510279718),
            StringTable.GetTagName(-510279752), StringTable.GetTagName(-510279781), StringTable.GetTagName(-510279781),
            StringTable.GetTagName(-510279817), StringTable.GetTagName(-510279855), StringTable.GetTagName(-510279890),
            StringTable.GetTagName(-510279930)
        };
        Group1 = new string[]
        {
            StringTable.GetTagName(-510279906), StringTable.GetTagName(-510279958), StringTable.GetTagName(-510279952),
            StringTable.GetTagName(-510279997), StringTable.GetTagName(-510279992), StringTable.GetTagName(-510279979),
            StringTable.GetTagName(-510280029)
        };
        Group2 = new string[]
        {
            StringTable.GetTagName(-510280019), StringTable.GetTagName(-510280012), StringTable.GetTagName(-510280004),
            StringTable.GetTagName(-510280051), StringTable.GetTagName(-510280039), StringTable.GetTagName(-510280090),
            StringTable.GetTagName(-510280076)
        };
        Group3 = new string[]
        {
            StringTable.GetTagName(-510280121), StringTable.GetTagName(-510280115)
        };
        Group4 = new string[]
        {
            StringTable.GetTagName(-510280103), StringTable.GetTagName(-510280153), StringTable.GetTagName(-510280141),
            StringTable.GetTagName(-510280130), StringTable.GetTagName(-510280181)
        };
        Group5 = new string[]
        {
            StringTable.GetTagName(-510280176), StringTable.GetTagName(-510280161)
        };
        Group6 = new string[]
        {
            StringTable.GetTagName(-510280219), StringTable.GetTagName(-510280207), StringTable.GetTagName(-510280194),
            StringTable.GetTagName(-510280245), StringTable.GetTagName(-510280233), StringTable.GetTagName(-510280227),
            StringTable.GetTagName(-510280280)
        };
        Group7 = new string[]
        {
            StringTable.GetTagName(-510280262), StringTable.GetTagName(-510280311), StringTable.GetTagName(-510280298),
            StringTable.GetTagName(-510280351), StringTable.GetTagName(-510280337), StringTable.GetTagName(-510280323),
            StringTable.GetTagName(-510280375), StringTable.GetTagName(-510280361), StringTable.GetTagName(-510280412),
            StringTable.GetTagName(-510280398)
        };
        Group8 = new string[]
        {
            StringTable.GetTagName(-510280388), StringTable.GetTagName(-510280440)
        };
        Group9 = new string[]
        {
            StringTable.GetTagName(-510280426), StringTable.GetTagName(-510280478), StringTable.GetTagName(-510280462)
        };

        // The collection initializer calls Add for each pair, which throws on a repeated key, so
        // the nine key strings must differ or the type fails to initialize.
        Groups = new Dictionary<string, string[]>
        {
            { StringTable.GetTagName(-510279705), Group1 },
            { StringTable.GetTagName(-510279688), Group2 },
            { StringTable.GetTagName(-510279718), Group3 },
            { StringTable.GetTagName(-510279752), Group4 },
            { StringTable.GetTagName(-510279781), Group5 },
            { StringTable.GetTagName(-510279817), Group6 },
            { StringTable.GetTagName(-510279855), Group7 },
            { StringTable.GetTagName(-510279890), Group8 },
            { StringTable.GetTagName(-510279930), Group9 }
        };
    }

    /// <summary>
    /// Returns the key of the first group, in dictionary enumeration order, holding a string equal
    /// to keyword, or null when none does.
    /// </summary>
    public static string FindGroupKey(string keyword)
    {
        foreach (KeyValuePair<string, string[]> pair in Groups)
        {
            string[] values = pair.Value;
            for (int i = 0; i < values.Length; i++)
            {
                // String == is an ordinal, case-sensitive comparison, so a keyword differing only
                // in case is not found; a null keyword matches only a null entry.
                if (values[i] == keyword)
                {
                    return pair.Key;
                }
            }
        }

        return null;
    }
}
