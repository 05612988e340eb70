/// <summary>
/// Builds int- or string-keyed maps from a hierarchy of stream objects, turning each stored value
/// into T through a caller-supplied ItemFactory. Each Build method picks an entry point from the
/// source's type and keys, then the Add helpers recurse: tree nodes through their children,
/// dictionaries through the GetString(1580231742) entry, until a list of alternating keys and
/// values is reached and its pairs go to result.Add. The number and name walks have the same shape
/// and differ in how keys are read and which entry holds the pairs.
/// </summary>
internal static class MapBuilder
{
    public static DefaultValueDictionary<int, T> BuildIntMap<T>(IStreamObject source, ItemFactory<T> factory)
        where T : class
    {
        DefaultValueDictionary<int, T> result = new DefaultValueDictionary<int, T>();
        IChannelState stream = (object)source as IChannelState;
        INamedValueMap dictionary = (object)source as INamedValueMap;
        // A stream source is read only as a tree node; a dictionary is read through its
        // GetString(1580231742) entry when present, and its GetString(1581180141) pair list only
        // when that entry is missing. Any other source gives an empty map.
        if (stream is not null)
        {
            AddFromNumberTree<T>(result, new LinkedAssociation(stream), factory);
        }
        else if (dictionary is not null && dictionary[StringDecoder2.GetString(1580231742)] is not null)
        {
            AddFromNumberKids<T>(result, dictionary[StringDecoder2.GetString(1580231742)].GetSdl(), factory);
        }
        else if (dictionary is not null && dictionary[StringDecoder2.GetString(1581180141)] is not null)
        {
            AddFromNumberPairs<T>(result, dictionary[StringDecoder2.GetString(1581180141)].GetSdl(), factory);
        }

        return result;
    }

    private static void AddFromNumberTree<T>(DefaultValueDictionary<int, T> result, ITreeNode2 node, ItemFactory<T> factory)
        where T : class
    {
        if (node is not null)
        {
            INamedValueMap dictionary;
            IMutableNodeList kids;
            // A node is read through the first of children, entries or its named map's
            // GetString(1580231742) entry that it has; the others are ignored for that node.
            if (node.GetChildren() is not null)
            {
                foreach (ITreeNode2 child in node.GetChildren())
                {
                    AddFromNumberTree<T>(result, child, factory);
                }

                return;
            }

            if (node.GetEntries() is not null)
            {
                foreach (ValuePair4 entry in node.GetEntries())
                {
                    // Each entry's first item is the key, read as an int; the second item goes
                    // through the factory.
                    result.Add(entry.First().GetSm().IntValue(), factory(entry.Second()));
                }

                return;
            }

            dictionary = node.GetNamedMap();
            kids = dictionary is not null && dictionary[StringDecoder2.GetString(1580231742)] is not null ? dictionary[StringDecoder2.GetString(1580231742)].GetSdl() : null;
            if (kids is not null)
            {
                AddFromNumberKids<T>(result, kids, factory);
            }
        }
    }

    private static void AddFromNumberKids<T>(DefaultValueDictionary<int, T> result, IMutableNodeList kids, ItemFactory<T> factory)
        where T : class
    {
        if (kids is null)
        {
            return;
        }

        // Kids without a named map are skipped. Unlike the top level, a kid's pair list is checked
        // before its GetString(1580231742) entry, so a kid with both is read only through its
        // pairs.
        foreach (IStreamObject kid in kids)
        {
            INamedValueMap dictionary = kid.GetNamedMap();
            if (dictionary is null)
            {
                continue;
            }

            if (dictionary[StringDecoder2.GetString(1581180141)] is not null)
            {
                AddFromNumberPairs<T>(result, dictionary[StringDecoder2.GetString(1581180141)].GetSdl(), factory);
                continue;
            }

            if (dictionary[StringDecoder2.GetString(1580231742)] is not null)
            {
                AddFromNumberKids<T>(result, dictionary[StringDecoder2.GetString(1580231742)].GetSdl(), factory);
            }
        }
    }

    private static void AddFromNumberPairs<T>(DefaultValueDictionary<int, T> result, IMutableNodeList pairs, ItemFactory<T> factory)
        where T : class
    {
        // An odd-length list is ignored entirely, so 5 items add nothing; an even one is read as
        // key, value, key, value. Example: 4 items give keys at 0 and 2 with values at 1 and 3.
        if (pairs is null || pairs.GetCount() % 2 == 1)
        {
            return;
        }

        for (int index = 0; index < pairs.GetCount() - 1; index += 2)
        {
            INumericValue key = pairs[index].GetSm();
            IStreamObject value = pairs[index + 1];
            // A pair with a null key or value is skipped without stopping the rest.
            if (key is not null)
            {
                if (value is not null)
                {
                    result.Add(key.GetSm().IntValue(), factory(value));
                }
            }
        }
    }

    /// <summary>
    /// Same walk as BuildIntMap with string keys, but top-level pairs come from the
    /// GetString(1580230524) entry.
    /// </summary>
    public static DefaultValueDictionary<string, T> BuildStringMap<T>(IStreamObject source, ItemFactory<T> factory)
        where T : class
    {
        DefaultValueDictionary<string, T> result = new DefaultValueDictionary<string, T>();
        IChannelState stream = (object)source as IChannelState;
        INamedValueMap dictionary = (object)source as INamedValueMap;
        if (stream is not null)
        {
            AddFromNameTree<T>(result, new OrderedMemberBuilder(stream), factory);
        }
        else if (dictionary is not null && dictionary[StringDecoder2.GetString(1580231742)] is not null)
        {
            AddFromNameKids<T>(result, dictionary[StringDecoder2.GetString(1580231742)].GetSdl(), factory);
        }
        else if (dictionary is not null && dictionary[StringDecoder2.GetString(1580230524)] is not null)
        {
            AddFromNamePairs<T>(result, dictionary[StringDecoder2.GetString(1580230524)].GetSdl(), factory);
        }

        return result;
    }

    private static void AddFromNameTree<T>(DefaultValueDictionary<string, T> result, ITreeNode2 node, ItemFactory<T> factory)
        where T : class
    {
        if (node is not null)
        {
            INamedValueMap dictionary;
            IMutableNodeList kids;
            if (node.GetChildren() is not null)
            {
                foreach (ITreeNode2 child in node.GetChildren())
                {
                    AddFromNameTree<T>(result, child, factory);
                }

                return;
            }

            if (node.GetEntries() is not null)
            {
                foreach (ValuePair4 entry in node.GetEntries())
                {
                    // Keys are the string form from ExpressionHelper.ToStringOrDefault, with null
                    // as the fallback.
                    result.Add(ExpressionHelper.ToStringOrDefault(entry.First(), null), factory(entry.Second()));
                }

                return;
            }

            dictionary = node.GetNamedMap();
            kids = dictionary is not null && dictionary[StringDecoder2.GetString(1580231742)] is not null ? dictionary[StringDecoder2.GetString(1580231742)].GetSdl() : null;
            if (kids is not null)
            {
                AddFromNameKids<T>(result, kids, factory);
            }
        }
    }

    private static void AddFromNameKids<T>(DefaultValueDictionary<string, T> result, IMutableNodeList kids, ItemFactory<T> factory)
        where T : class
    {
        if (kids is null)
        {
            return;
        }

        foreach (IStreamObject kid in kids)
        {
            INamedValueMap dictionary = kid.GetNamedMap();
            if (dictionary is null)
            {
                continue;
            }

            // Kids are read through the same pairs entry that BuildStringMap reads at the top
            // level, not the entry the number map uses.
            if (dictionary[StringDecoder2.GetString(1580230524)] is not null)
            {
                AddFromNamePairs<T>(result, dictionary[StringDecoder2.GetString(1580230524)].GetSdl(), factory);
                continue;
            }

            if (dictionary[StringDecoder2.GetString(1580231742)] is not null)
            {
                AddFromNameKids<T>(result, dictionary[StringDecoder2.GetString(1580231742)].GetSdl(), factory);
            }
        }
    }

    private static void AddFromNamePairs<T>(DefaultValueDictionary<string, T> result, IMutableNodeList pairs, ItemFactory<T> factory)
        where T : class
    {
        if (pairs is null || pairs.GetCount() % 2 == 1)
        {
            return;
        }

        for (int index = 0; index < pairs.GetCount() - 1; index += 2)
        {
            // A key that converts to null is skipped, as is any pair whose value is null.
            string key = ExpressionHelper.ToStringOrDefault(pairs[index], null);
            IStreamObject value = pairs[index + 1];
            if (key is not null)
            {
                if (value is not null)
                {
                    result.Add(key, factory(value));
                }
            }
        }
    }

    /// <summary>
    /// Converts one stored object into a map value; called once for each pair added.
    /// </summary>
    internal delegate T0 ItemFactory<T0>(IStreamObject item)
        where T0 : class;
}
