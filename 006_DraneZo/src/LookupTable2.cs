/*
 * Maps GlyphClass values to names through one lazily built table of key and value pairs.
 * FindByName goes from a single name to the UnicodeBlocks block of every key stored with it.
 * GetNames goes from a span's owner class back to every name stored under that key, whether as a
 * single string or as a name array. Both scan the whole table linearly and return new lists in
 * table order, and both return an empty list when nothing matches.
 */
using System.Collections.Generic;

internal struct LookupTable2
{
    /// <summary>
    /// This is a flat array read in pairs: an even index holds an int key, read back as GlyphClass,
    /// and the odd index after it holds either one name string or an array of names. Keys are not
    /// unique: 7 has both a single name and an array, and 41, 42, 95, 97, 172, 173 and 192 each
    /// carry two different single names.
    /// </summary>
    private static object[] table;

    public static object[] GetTable()
    {
        // The table is built on first use and kept, so every later call returns the same array
        // instance.
        if (table == null)
        {
            // All single-name pairs come first, grouped by name. The array-valued pairs follow in
            // ascending key order. Lookups report their results in this order.
            table = new object[]
            {
                7, StringDecoder2.GetString(1580719029),
                77, StringDecoder2.GetString(1580719029),
                78, StringDecoder2.GetString(1580719029),
                79, StringDecoder2.GetString(1580719029),
                41, StringDecoder2.GetString(1580249627),
                42, StringDecoder2.GetString(1580249627),
                83, StringDecoder2.GetString(1580249627),
                84, StringDecoder2.GetString(1580249627),
                85, StringDecoder2.GetString(1580249627),
                86, StringDecoder2.GetString(1580249627),
                90, StringDecoder2.GetString(1580249627),
                91, StringDecoder2.GetString(1580249627),
                92, StringDecoder2.GetString(1580249627),
                93, StringDecoder2.GetString(1580249627),
                94, StringDecoder2.GetString(1580249627),
                95, StringDecoder2.GetString(1580249627),
                97, StringDecoder2.GetString(1580249627),
                172, StringDecoder2.GetString(1580249627),
                173, StringDecoder2.GetString(1580249627),
                177, StringDecoder2.GetString(1580249627),
                191, StringDecoder2.GetString(1580249627),
                192, StringDecoder2.GetString(1580249627),
                201, StringDecoder2.GetString(1580249627),
                13, StringDecoder2.GetString(1581150045),
                19, StringDecoder2.GetString(1581150045),
                41, StringDecoder2.GetString(1581150045),
                42, StringDecoder2.GetString(1581150045),
                95, StringDecoder2.GetString(1581150045),
                97, StringDecoder2.GetString(1581150045),
                169, StringDecoder2.GetString(1581150045),
                170, StringDecoder2.GetString(1581150045),
                171, StringDecoder2.GetString(1581150045),
                172, StringDecoder2.GetString(1581150045),
                173, StringDecoder2.GetString(1581150045),
                175, StringDecoder2.GetString(1581150045),
                176, StringDecoder2.GetString(1581150045),
                178, StringDecoder2.GetString(1581150045),
                184, StringDecoder2.GetString(1581150045),
                185, StringDecoder2.GetString(1581150045),
                189, StringDecoder2.GetString(1581150045),
                190, StringDecoder2.GetString(1581150045),
                192, StringDecoder2.GetString(1581150045),
                193, StringDecoder2.GetString(1581150045),
                194, StringDecoder2.GetString(1581150045),
                198, StringDecoder2.GetString(1581150045),
                199, StringDecoder2.GetString(1581150045),
                210, StringDecoder2.GetString(1581150045),
                242, StringDecoder2.GetString(1581150045),
                245, StringDecoder2.GetString(1581150045),
                246, StringDecoder2.GetString(1581150045),
                297, StringDecoder2.GetString(1581179426),
                298, StringDecoder2.GetString(1581179426),
                299, StringDecoder2.GetString(1581179426),
                0, new string[]
                {
                    StringDecoder2.GetString(1580728209), StringDecoder2.GetString(1580727311), StringDecoder2.GetString(1580897154),
                    StringDecoder2.GetString(1580897168), StringDecoder2.GetString(1580897184), StringDecoder2.GetString(1580896840),
                    StringDecoder2.GetString(1580896854)
                },
                7, new string[]
                {
                    StringDecoder2.GetString(1580727311), StringDecoder2.GetString(1580728209), StringDecoder2.GetString(1580896869),
                    StringDecoder2.GetString(1580896781), StringDecoder2.GetString(1580896795)
                },
                8, new string[]
                {
                    StringDecoder2.GetString(1580727311), StringDecoder2.GetString(1580728209), StringDecoder2.GetString(1580897168),
                    StringDecoder2.GetString(1580897184), StringDecoder2.GetString(1580896840), StringDecoder2.GetString(1580896815)
                },
                10, new string[]
                {
                    StringDecoder2.GetString(1580249748), StringDecoder2.GetString(1580896829)
                },
                11, new string[]
                {
                    StringDecoder2.GetString(1580896964), StringDecoder2.GetString(1580897005), StringDecoder2.GetString(1580896993),
                    StringDecoder2.GetString(1580897011), StringDecoder2.GetString(1580727311)
                },
                12, new string[]
                {
                    StringDecoder2.GetString(1580896924), StringDecoder2.GetString(1580896912), StringDecoder2.GetString(1580896957),
                    StringDecoder2.GetString(1581148692), StringDecoder2.GetString(1580252206)
                },
                21, new string[]
                {
                    StringDecoder2.GetString(1580899652), StringDecoder2.GetString(1580899689), StringDecoder2.GetString(1580899702),
                    StringDecoder2.GetString(1581146655)
                },
                22, new string[]
                {
                    StringDecoder2.GetString(1580899586), StringDecoder2.GetString(1580252505)
                },
                26, new string[]
                {
                    StringDecoder2.GetString(1580899626), StringDecoder2.GetString(1580252436), StringDecoder2.GetString(1580899632)
                },
                27, new string[]
                {
                    StringDecoder2.GetString(1580252456), StringDecoder2.GetString(1580899783)
                },
                29, new string[]
                {
                    StringDecoder2.GetString(1580899820), StringDecoder2.GetString(1580899810)
                },
                31, new string[]
                {
                    StringDecoder2.GetString(1580899716), StringDecoder2.GetString(1580899731), StringDecoder2.GetString(1580899774),
                    StringDecoder2.GetString(1580899402)
                },
                33, new string[]
                {
                    StringDecoder2.GetString(1580899412), StringDecoder2.GetString(1580899428)
                },
                35, new string[]
                {
                    StringDecoder2.GetString(1580899340), StringDecoder2.GetString(1580249748)
                },
                37, new string[]
                {
                    StringDecoder2.GetString(1580899351), StringDecoder2.GetString(1580899362)
                },
                69, new string[]
                {
                    StringDecoder2.GetString(1580728209), StringDecoder2.GetString(1580727311), StringDecoder2.GetString(1580897154),
                    StringDecoder2.GetString(1580897168), StringDecoder2.GetString(1580252206), StringDecoder2.GetString(1580896840),
                    StringDecoder2.GetString(1580899525), StringDecoder2.GetString(1580899543), StringDecoder2.GetString(1580899559)
                },
                107, new string[]
                {
                    StringDecoder2.GetString(1581146754), StringDecoder2.GetString(1580899578), StringDecoder2.GetString(1580899456),
                    StringDecoder2.GetString(1580249825)
                },
                108, new string[]
                {
                    StringDecoder2.GetString(1581146754), StringDecoder2.GetString(1580899578), StringDecoder2.GetString(1580899456),
                    StringDecoder2.GetString(1580249825)
                },
                119, new string[]
                {
                    StringDecoder2.GetString(1580379404), StringDecoder2.GetString(1581179436), StringDecoder2.GetString(1580899499),
                    StringDecoder2.GetString(1580899578), StringDecoder2.GetString(1580899504), StringDecoder2.GetString(1581149376)
                },
                146, new string[]
                {
                    StringDecoder2.GetString(1580249770), StringDecoder2.GetString(1580900191), StringDecoder2.GetString(1580899578),
                    StringDecoder2.GetString(1580900178)
                }
            };
        }

        return table;
    }

    public static List<TextSpan> FindByName(string name)
    {
        List<TextSpan> result = new List<TextSpan>();
        // Steps through every pair, relying on the array having an even length.
        for (int i = 0; i < GetTable().Length; i += 2)
        {
            // For an array-valued entry the as cast yields null, so such an entry can match only a
            // null name.
            string entryName = GetTable()[i + 1] as string;
            GlyphClass glyphClass = (GlyphClass)GetTable()[i];
            if (entryName != name)
            {
                continue;
            }

            // Adds one block per matching pair. For example, the name stored for keys 297, 298 and
            // 299 yields three blocks, one per key.
            result.Add(UnicodeBlocks.GetBlock(glyphClass));
        }

        return result;
    }

    public static List<string> GetNames(TextSpan span)
    {
        List<string> result = new List<string>();
        // Only the span's owner class is compared. Owner 7 gives the single name stored at key 7
        // followed by the five names in its array. Owner 41 gives its two single names, and owner
        // 0 gives the seven names of its array.
        GlyphClass owner = span.GetOwner();
        for (int i = 0; i < GetTable().Length; i += 2)
        {
            string entryName = GetTable()[i + 1] as string;
            // A null entryName marks an array-valued pair; all of its items are added when the
            // pair's key equals the owner.
            if (string.IsNullOrEmpty(entryName))
            {
                foreach (string item in GetTable()[i + 1] as string[])
                {
                    if ((GlyphClass)GetTable()[i] == owner)
                    {
                        result.Add(item);
                    }
                }
            }
            else if ((GlyphClass)GetTable()[i] == owner)
            {
                result.Add(entryName);
            }
        }

        return result;
    }
}
