/// <summary>
/// Parses a text resource once into three name lists and a name-to-value map, exposed through a
/// single shared instance. The static Instance runs the private constructor, which loads
/// everything, and the getters hand back the live collections rather than copies. Each record
/// yields a type, a name and a value from prefixed fields, and the type picks the list that the
/// name joins.
/// </summary>
sealed class ConfigurationLists
{
    System.Collections.Generic.List<string> primaryNames;
    System.Collections.Generic.List<string> secondaryNames;
    System.Collections.Generic.List<string> tertiaryNames;
    System.Collections.Generic.Dictionary<string, string> valueMap;

    ConfigurationLists()
    {
        Load();
    }

    public static readonly ConfigurationLists Instance = new ConfigurationLists();

    internal System.Collections.Generic.List<string> GetPrimaryNames()
    {
        ConfigurationLists lists = this;
        var names = lists.primaryNames;
        return names;
    }

    internal System.Collections.Generic.List<string> GetSecondaryNames()
    {
        ConfigurationLists lists = this;
        var names = lists.secondaryNames;
        return names;
    }

    internal System.Collections.Generic.List<string> GetTertiaryNames()
    {
        ConfigurationLists lists = this;
        var names = lists.tertiaryNames;
        return names;
    }

    internal System.Collections.Generic.Dictionary<string, string> GetValueMap()
    {
        ConfigurationLists lists = this;
        var map = lists.valueMap;
        return map;
    }

    void Load()
    {
        primaryNames = new System.Collections.Generic.List<string>();
        secondaryNames = new System.Collections.Generic.List<string>();
        tertiaryNames = new System.Collections.Generic.List<string>();
        valueMap = new System.Collections.Generic.Dictionary<string, string>();
        string bundleLine;
        // Declared outside the loop, so a record lacking one of the fields keeps that field's
        // value from the previous record.
        string imageLine = string.Empty;
        bundleLine = string.Empty;
        string fontLine = string.Empty;
        // Lowercasing comes first, so all prefixes, type values and stored names are matched and
        // kept in lower case; empty records are dropped.
        string[] array_ = EmbeddedResources.ReadThirdResource().ToLower().Split(new string[]{StringTable5.Lookup(-845016873)}, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var font_ in array_)
        {
            // A looked-up substring is removed from the record before it is split into fields.
            string[] packages = font_.Replace(StringTable5.Lookup(-844753817), string.Empty)
                .Split(new string[]{StringTable5.Lookup(-844753847)}, System.StringSplitOptions.RemoveEmptyEntries);
            string[] array2_ = packages;
            foreach (var package_ in array2_)
            {
                if (package_.StartsWith(StringTable5.Lookup(-845016866)))
                {
                    // Keeps the text after the first 6 characters; the other branches cut 8 and
                    // 17.
                    imageLine = package_.Substring(6);
                }
                else if (package_.StartsWith(StringTable5.Lookup(-845016863)))
                {
                    bundleLine = package_.Substring(8);
                }
                else if (package_.StartsWith(StringTable5.Lookup(-845016846)))
                {
                    fontLine = package_.Substring(17);
                }
            }

            if (imageLine == StringTable5.Lookup(-844725599))
            {
                primaryNames.Add(bundleLine);
                // Dictionary.Add throws on a repeated name of this type, which fails the static
                // initializer and makes the whole class unusable.
                valueMap.Add (bundleLine, fontLine);
            }
            else if (imageLine == StringTable5.Lookup(-845016950))
            {
                secondaryNames.Add(bundleLine);
            }
            else if (imageLine == StringTable5.Lookup(-844676219))
            {
                tertiaryNames.Add(bundleLine);
            }
        }
    }
}
