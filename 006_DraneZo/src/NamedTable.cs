/*
 * Resolves a table by name. On the first request for a name it builds the table from one of eight
 * static pairs of code and name arrays and caches it in a static dictionary, so later requests
 * return that same instance. The map from names to indexes is created lazily and stored in a
 * shared EncodingTables field. Any name that is absent from the map raises NotSupportedException.
 */
using System;
using System.Collections.Generic;

internal sealed partial class NamedTable : NamedTableBase
{
    /// <summary>
    /// FromName adds each table here, under its lookup name, the first time it builds that table.
    /// </summary>
    private static Dictionary<string, NamedTable> cache;

    /// <summary>
    /// Each codesN array pairs with namesN, and together they build the table at map index N-1.
    /// </summary>
    private static int[] codes1;

    private static int[] codes2;

    private static int[] codes3;

    private static int[] codes4;

    private static int[] codes5;

    private static int[] codes6;

    private static int[] codes7;

    private static int[] codes8;

    private static string[] names1;

    private static string[] names2;

    private static string[] names3;

    private static string[] names4;

    private static string[] names5;

    private static string[] names6;

    private static string[] names7;

    private static string[] names8;

    public static NamedTable FromName(string name)
    {
        // A cache hit skips all construction, so once a table is cached, every request for that
        // name gets the same object.
        if (cache.ContainsKey(name))
        {
            return cache[name];
        }

        if (name != null)
        {
            // The map is built only once. Because it is stored in EncodingTables, anything else
            // that reads that field sees the same eight keys.
            if (EncodingTables.EncodingTable02 == null)
            {
                Dictionary<string, int> keyToIndexMap = new Dictionary<string, int>(8)
                {
                    {
                        StringTable5.Lookup(-844776404),
                        0
                    },
                    {
                        StringTable5.Lookup(-845029515),
                        1
                    },
                    {
                        StringTable5.Lookup(-843830083),
                        2
                    },
                    {
                        StringTable5.Lookup(-844127240),
                        3
                    },
                    {
                        StringTable5.Lookup(-845039054),
                        4
                    },
                    {
                        StringTable5.Lookup(-844127343),
                        5
                    },
                    {
                        StringTable5.Lookup(-844727637),
                        6
                    },
                    {
                        StringTable5.Lookup(-844124985),
                        7
                    }
                };
                EncodingTables.EncodingTable02 = keyToIndexMap;
            }

            // The index chooses the case below. For example, a name mapped to 2 builds a table
            // from codes3 and names3 and caches it under that key.
            if (EncodingTables.EncodingTable02.TryGetValue(name, out var value))
            {
                switch (value)
                {
                    case 0:
                        return cache[StringTable5.Lookup(-844776404)] = new NamedTable(StringTable5.Lookup(-844776404), codes1, names1);
                    case 1:
                        return cache[StringTable5.Lookup(-845029515)] = new NamedTable(StringTable5.Lookup(-845029515), codes2, names2);
                    case 2:
                        return cache[StringTable5.Lookup(-843830083)] = new NamedTable(StringTable5.Lookup(-843830083), codes3, names3);
                    case 3:
                        return cache[StringTable5.Lookup(-844127240)] = new NamedTable(StringTable5.Lookup(-844127240), codes4, names4);
                    case 4:
                        return cache[StringTable5.Lookup(-845039054)] = new NamedTable(StringTable5.Lookup(-845039054), codes5, names5);
                    case 5:
                        return cache[StringTable5.Lookup(-844127343)] = new NamedTable(StringTable5.Lookup(-844127343), codes6, names6);
                    case 6:
                        return cache[StringTable5.Lookup(-844727637)] = new NamedTable(StringTable5.Lookup(-844727637), codes7, names7);
                    case 7:
                        return cache[StringTable5.Lookup(-844124985)] = new NamedTable(StringTable5.Lookup(-844124985), codes8, names8);
                }
            }
        }

        // Reached for a null name or for a name not in the map. The message ends with the
        // requested name.
        throw new NotSupportedException(StringTable5.Lookup(-843829940) + name);
    }
}
