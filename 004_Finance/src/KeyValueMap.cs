/*
 * Static lookup from ConfigKeys strings to string-table values, built once when the type is first
 * used. Several keys share the same value. ConfigKeys.dgf maps to the empty string, which differs
 * from the null that Lookup returns for an unknown key.
 */
using System.Collections.Generic;

internal sealed class KeyValueMap
{
    public KeyValueMap()
    {
    }

    /// <summary>
    /// The collection initializer calls Add for each pair, so two ConfigKeys fields holding the
    /// same string would make the type initializer throw.
    /// </summary>
    private static readonly Dictionary<string, string> entries = new Dictionary<string, string>
    {
        {
            ConfigKeys.dfz,
            StringTable2.fmp(1901476608)
        },
        {
            ConfigKeys.dga,
            StringTable2.fmp(1901476619)
        },
        {
            ConfigKeys.dgb,
            StringTable2.fmp(1901476661)
        },
        {
            ConfigKeys.dgf,
            string.Empty
        },
        {
            ConfigKeys.dgg,
            StringTable2.fmp(1901476608)
        },
        {
            ConfigKeys.dgh,
            StringTable2.fmp(1901476619)
        },
        {
            ConfigKeys.dgk,
            StringTable2.fmp(1901476668)
        },
        {
            ConfigKeys.dgi,
            StringTable2.fmp(1901476647)
        },
        {
            ConfigKeys.dgj,
            StringTable2.fmp(1901476654)
        }
    };

    public static string Lookup(string key)
    {
        string str = null;
        // A missing key leaves str at null. A null key makes TryGetValue throw
        // ArgumentNullException.
        entries.TryGetValue(key, out str);
        return str;
    }
}
