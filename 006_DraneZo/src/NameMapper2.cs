/*
 * Maps a name to a canonical string through a fixed alias table, and separately checks names
 * against a fixed exclusion list. The static constructor fills Fallback, the six ExcludedTerms and
 * the Aliases map once. Lookup strips everything up to a marker, walks the alias keys and returns
 * the alias of the first key that the name starts or ends with, or Fallback if no key matches.
 * IsExcluded lowercases the name and tests it for one suffix and for any excluded term. All state
 * is static and is only read after the static constructor has run.
 */
using System;

internal sealed class NameMapper2 : DynamicMemberBase
{
    /// <summary>
    /// Returned by Lookup when no key matches; several alias entries use the same decoder id as
    /// their value, so a miss and those aliases give the same result.
    /// </summary>
    public static string Fallback;

    public static DynamicArray<string> ExcludedTerms;

    public static StringMap<string> Aliases;

    static NameMapper2()
    {
        NameMapper2.Fallback = StringDecoder2.GetString(1580727311);
        // Substrings that IsExcluded looks for in the lowercased name.
        NameMapper2.ExcludedTerms = new DynamicArray<string>(new string[6]
        {
            StringDecoder2.GetString(1580665812),
            StringDecoder2.GetString(1579422825),
            StringDecoder2.GetString(1579422846),
            StringDecoder2.GetString(1579422725),
            StringDecoder2.GetString(1579422737),
            StringDecoder2.GetString(1581030752)
        });
        // Keys are tested against the start or end of a name, and values are the results. Many
        // entries map a key to itself, while others map several keys to one shared value.
        StringMap<string> map = new StringMap<string>();
        map.SetEntry(StringDecoder2.GetString(1580728209), StringDecoder2.GetString(1580728209));
        map.SetEntry(StringDecoder2.GetString(1580463081), StringDecoder2.GetString(1580728209));
        map.SetEntry(StringDecoder2.GetString(1581149409), StringDecoder2.GetString(1580727311));
        map.SetEntry(StringDecoder2.GetString(1580224417), StringDecoder2.GetString(1580727311));
        map.SetEntry(StringDecoder2.GetString(1580252478), StringDecoder2.GetString(1580252478));
        map.SetEntry(StringDecoder2.GetString(1581149325), StringDecoder2.GetString(1580727886));
        map.SetEntry(StringDecoder2.GetString(1580498014), StringDecoder2.GetString(1580498014));
        map.SetEntry(StringDecoder2.GetString(1581150031), StringDecoder2.GetString(1581150031));
        map.SetEntry(StringDecoder2.GetString(1580204436), StringDecoder2.GetString(1580498354));
        map.SetEntry(StringDecoder2.GetString(1580686500), StringDecoder2.GetString(1580686500));
        map.SetEntry(StringDecoder2.GetString(1579422781), StringDecoder2.GetString(1579422781));
        map.SetEntry(StringDecoder2.GetString(1579422770), StringDecoder2.GetString(1579422942));
        map.SetEntry(StringDecoder2.GetString(1579422949), StringDecoder2.GetString(1579422967));
        map.SetEntry(StringDecoder2.GetString(1579422848), StringDecoder2.GetString(1579422866));
        map.SetEntry(StringDecoder2.GetString(1579422911), StringDecoder2.GetString(1579422911));
        map.SetEntry(StringDecoder2.GetString(1579423565), StringDecoder2.GetString(1580249627));
        map.SetEntry(StringDecoder2.GetString(1581149947), StringDecoder2.GetString(1580462664));
        map.SetEntry(StringDecoder2.GetString(1579423577), StringDecoder2.GetString(1579423577));
        map.SetEntry(StringDecoder2.GetString(1579423599), StringDecoder2.GetString(1579423599));
        map.SetEntry(StringDecoder2.GetString(1579423613), StringDecoder2.GetString(1580249813));
        map.SetEntry(StringDecoder2.GetString(1579423503), StringDecoder2.GetString(1579423503));
        map.SetEntry(StringDecoder2.GetString(1579423518), StringDecoder2.GetString(1579423518));
        map.SetEntry(StringDecoder2.GetString(1579423533), StringDecoder2.GetString(1580252621));
        map.SetEntry(StringDecoder2.GetString(1579423546), StringDecoder2.GetString(1579423711));
        map.SetEntry(StringDecoder2.GetString(1580252456), StringDecoder2.GetString(1580252456));
        map.SetEntry(StringDecoder2.GetString(1579423714), StringDecoder2.GetString(1579423714));
        map.SetEntry(StringDecoder2.GetString(1579423731), StringDecoder2.GetString(1579423731));
        map.SetEntry(StringDecoder2.GetString(1580252436), StringDecoder2.GetString(1580252436));
        map.SetEntry(StringDecoder2.GetString(1579423622), StringDecoder2.GetString(1579423662));
        map.SetEntry(StringDecoder2.GetString(1579423664), StringDecoder2.GetString(1579423664));
        map.SetEntry(StringDecoder2.GetString(1579423303), StringDecoder2.GetString(1580498365));
        map.SetEntry(StringDecoder2.GetString(1579423317), StringDecoder2.GetString(1580252668));
        map.SetEntry(StringDecoder2.GetString(1579423336), StringDecoder2.GetString(1580896869));
        map.SetEntry(StringDecoder2.GetString(1580568909), StringDecoder2.GetString(1580727311));
        map.SetEntry(StringDecoder2.GetString(1580727605), StringDecoder2.GetString(1580727605));
        map.SetEntry(StringDecoder2.GetString(1579423345), StringDecoder2.GetString(1579423232));
        map.SetEntry(StringDecoder2.GetString(1580249748), StringDecoder2.GetString(1580249748));
        map.SetEntry(StringDecoder2.GetString(1579423250), StringDecoder2.GetString(1579423292));
        map.SetEntry(StringDecoder2.GetString(1579423433), StringDecoder2.GetString(1579423433));
        map.SetEntry(StringDecoder2.GetString(1580252515), StringDecoder2.GetString(1580252515));
        map.SetEntry(StringDecoder2.GetString(1580897154), StringDecoder2.GetString(1580897154));
        map.SetEntry(StringDecoder2.GetString(1580498404), StringDecoder2.GetString(1580498404));
        map.SetEntry(StringDecoder2.GetString(1579423455), StringDecoder2.GetString(1580252560));
        map.SetEntry(StringDecoder2.GetString(1580498421), StringDecoder2.GetString(1580498421));
        map.SetEntry(StringDecoder2.GetString(1580462989), StringDecoder2.GetString(1580462989));
        map.SetEntry(StringDecoder2.GetString(1580649898), StringDecoder2.GetString(1581146754));
        // The filled map is stored through ExtractValue as a StringMap<string>.
        NameMapper2.Aliases = (StringMap<string>)StringMap<object>.ExtractValue<string>((IObjectRegistry)(object)map);
    }

    public NameMapper2()
    {
        NameMapper2.Setup(this);
    }

    protected static void Setup(NameMapper2 mapper)
    {
    }

    public static string Lookup(string name)
    {
        // Only the text after the prefix marker takes part in the matching below.
        name = NameMapper2.StripPrefix(name);
        // Walks the alias keys through the dynamic protocol: id 407283053 asks whether more keys
        // remain and id 1224901875 fetches the next one, the same pair DynamicItemList dispatches
        // to IsResolved and GetRaw.
        object enumerator = new RecordEnumerator<string>((StringMap<string>)StringMap<object>.ExtractValue<string>((IObjectRegistry)(object)NameMapper2.Aliases));
        while (StringOps.ToBoolean(StringOps.InvokeMember(enumerator, StringDecoder2.GetString(1579423369), 407283053, (object[])null)))
        {
            string key = StringOps.ToStringValue(StringOps.InvokeMember(enumerator, StringDecoder2.GetString(1580664529), 1224901875, (object[])null));
            // This test depends only on name, not on key, so a name containing this text gets the
            // fixed result on the first pass; with an empty alias map the loop never runs and
            // Fallback is returned instead.
            if (StringFunctions.IndexOfTextFrom(name, StringDecoder2.GetString(1579423465), default(OptionalValue<int>)) != -1)
            {
                return StringDecoder2.GetString(1579423484);
            }
            // The first match in enumeration order wins, so when a short key and a longer key both
            // match, the one the enumerator yields first decides. The plain string overloads of
            // StartsWith and EndsWith compare by culture.
            if (name.StartsWith(key) || name.EndsWith(key))
            {
                // Reads the map again and returns the value stored for the matched key.
                return StringOps.ToStringValue(((StringMap<string>)StringMap<object>.ExtractValue<string>((IObjectRegistry)(object)NameMapper2.Aliases)).GetEntry(key).ValueOrNull());
            }
        }
        return NameMapper2.Fallback;
    }

    public static string StripPrefix(string name)
    {
        // A name without the marker comes back unchanged.
        if (StringFunctions.IndexOfTextFrom(name, StringDecoder2.GetString(1580665414), default(OptionalValue<int>)) > -1)
        {
            // Cuts from the character after the first marker, with name.Length - 1 passed as the
            // OptionalValue bound; a marker at index 3 makes the result start at index 4.
            name = StringFunctions.SubstringOptional(name, StringFunctions.IndexOfTextFrom(name, StringDecoder2.GetString(1580665414), default(OptionalValue<int>)) + 1, new OptionalValue<int>(name.Length - 1, true));
        }
        return name;
    }

    public static bool IsExcluded(string name)
    {
        // A name ending in this suffix, checked after lowercasing, is excluded before any term is
        // tried; a null name throws from ToLowerInvariant.
        if (name.ToLowerInvariant().EndsWith(StringDecoder2.GetString(1579423391)))
        {
            return true;
        }
        int index = 0;
        DynamicArray<string> terms = NameMapper2.ExcludedTerms;
        while (index < terms.Count)
        {
            string term = terms[index];
            index = index + 1;
            // Terms are searched as given inside the lowercased name, so a term containing
            // uppercase letters can never match; the first hit returns true and the rest are
            // skipped.
            if (StringFunctions.IndexOfTextFrom(name.ToLowerInvariant(), term, default(OptionalValue<int>)) != -1)
            {
                return true;
            }
        }
        return false;
    }
}
