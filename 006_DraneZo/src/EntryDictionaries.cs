/*
 * Builds a map from the keys of a tree of key/value entries to values converted by a
 * caller-supplied ValueSelector, in one variant with integer keys and one with string keys. Each
 * Build method picks a starting point from its input: a flow node is wrapped and walked as a tree,
 * and otherwise a dictionary is read through its child-list entry or, failing that, its flat pair
 * list. The Tree, Kids and Pairs helpers call one another recursively and all add into the single
 * map created by the Build call. Input that matches none of these yields an empty map, not null.
 */
using System;

internal static class EntryDictionaries
{
    /// <summary>
    /// The IFlowNode test comes first, so a value that is both a flow node and a dictionary is
    /// walked as a tree. Among dictionary entries, the child-list key is tried before the pair-list
    /// key.
    /// </summary>
    public static ResourceMap<int, T> BuildIntIndex<T>(PdfObject value, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        ResourceMap<int, T> namedDestinations = new ResourceMap<int, T>();
        IFlowNode treeNode = value as IFlowNode;
        INamedNodeCollection dictionary = value as INamedNodeCollection;
        if (treeNode != null)
        {
            EntryDictionaries.CollectIntTree<T>(namedDestinations, new PageNumberTree(treeNode), factory);
        }
        else if ((dictionary != null) && (dictionary[StringTable5.Lookup(-845035597)] != null))
        {
            EntryDictionaries.CollectIntKids<T>(namedDestinations, dictionary[StringTable5.Lookup(-845035597)].GetList(), factory);
        }
        else if ((dictionary != null) && (dictionary[StringTable5.Lookup(-844161039)] != null))
        {
            EntryDictionaries.CollectIntPairs<T>(namedDestinations, dictionary[StringTable5.Lookup(-844161039)].GetList(), factory);
        }

        return namedDestinations;
    }

    /// <summary>
    /// Walks a node depth first. A node with kids counts as inner, so its own values are not read.
    /// A leaf's values are added. A node with neither falls back to the child-list entry of its
    /// dictionary. Null nodes are ignored.
    /// </summary>
    private static void CollectIntTree<T>(ResourceMap<int, T> namedDestinations, IFieldNode value, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        if (value != null)
        {
            if (value.Kids() != null)
            {
                foreach (IFieldNode child in value.Kids())
                {
                    EntryDictionaries.CollectIntTree<T>(namedDestinations, child, factory);
                }
                return;
            }

            if (value.Values() != null)
            {
                foreach (NamedValue4 pair in value.Values())
                {
                    // Keys go through AsNumber().GetInt(), and each value goes through the factory
                    // before it is stored.
                    namedDestinations.Add(pair.GetKey().AsNumber().GetInt(), factory(pair.GetValue()));
                }
                return;
            }

            INamedNodeCollection ctx = value.AsDictionary();
            IItemList3 localDests = (ctx != null) && (ctx[StringTable5.Lookup(-845035597)] != null) ? ctx[StringTable5.Lookup(-845035597)].GetList() : null;
            if (localDests != null)
            {
                EntryDictionaries.CollectIntKids<T>(namedDestinations, localDests, factory);
            }
        }
    }

    /// <summary>
    /// Visits each item of a child list and skips items that are not dictionaries. A child with a
    /// pair list is read as a leaf, and its child list, if any, is not visited. Otherwise its own
    /// child list is walked recursively.
    /// </summary>
    private static void CollectIntKids<T>(ResourceMap<int, T> namedDestinations, IItemList3 values, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        INamedNodeCollection ctx;
        if (values == null)
            return;
        foreach (PdfObject item in values)
        {
            ctx = item.AsDictionary();
            if (ctx == null)
                continue;
            if (ctx[StringTable5.Lookup(-844161039)] != null)
            {
                EntryDictionaries.CollectIntPairs<T>(namedDestinations, ctx[StringTable5.Lookup(-844161039)].GetList(), factory);
                continue;
            }
            if (ctx[StringTable5.Lookup(-845035597)] != null)
            {
                EntryDictionaries.CollectIntKids<T>(namedDestinations, ctx[StringTable5.Lookup(-845035597)].GetList(), factory);
            }
        }
    }

    private static void CollectIntPairs<T>(ResourceMap<int, T> namedDestinations, IItemList3 names, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        INumericValue name;
        PdfObject value;
        // The list alternates key, value, key, value, so an odd length is rejected as a whole.
        // Five items add nothing, while four items give the pairs at indexes 0/1 and 2/3.
        if ((names == null) || ((names.Count() % 2) == 1))
            return;
        for (int nameIndex = 0; nameIndex < (names.Count() - 1); nameIndex += 2)
        {
            name = names[nameIndex].AsNumber();
            value = names[nameIndex + 1];
            // A key that is not a number, or a missing value, skips only that pair; the remaining
            // pairs are still added.
            if (name != null)
            {
                if (value != null)
                {
                    namedDestinations.Add(name.AsNumber().GetInt(), factory(value));
                }
            }
        }
    }

    /// <summary>
    /// Uses the same order of checks as BuildIntIndex, but a flow node is wrapped in StringAdapter
    /// and keys stay strings.
    /// </summary>
    public static ResourceMap<string, T> BuildStringIndex<T>(PdfObject value, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        ResourceMap<string, T> namedDestinations = new ResourceMap<string, T>();
        IFlowNode treeNode = value as IFlowNode;
        INamedNodeCollection dictionary = value as INamedNodeCollection;
        if (treeNode != null)
        {
            EntryDictionaries.CollectStringTree<T>(namedDestinations, new StringAdapter(treeNode), factory);
        }
        else if ((dictionary != null) && (dictionary[StringTable5.Lookup(-845035597)] != null))
        {
            EntryDictionaries.CollectStringKids<T>(namedDestinations, dictionary[StringTable5.Lookup(-845035597)].GetList(), factory);
        }
        else if ((dictionary != null) && (dictionary[StringTable5.Lookup(-845039371)] != null))
        {
            EntryDictionaries.CollectStringPairs<T>(namedDestinations, dictionary[StringTable5.Lookup(-845039371)].GetList(), factory);
        }

        return namedDestinations;
    }

    private static void CollectStringTree<T>(ResourceMap<string, T> namedDestinations, IFieldNode value, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        if (value != null)
        {
            if (value.Kids() != null)
            {
                foreach (IFieldNode child in value.Kids())
                {
                    EntryDictionaries.CollectStringTree<T>(namedDestinations, child, factory);
                }
                return;
            }

            if (value.Values() != null)
            {
                foreach (NamedValue4 pair in value.Values())
                {
                    // Keys are turned into strings by ElementFactory.GetString, with null as its
                    // second argument.
                    namedDestinations.Add(ElementFactory.GetString(pair.GetKey(), null), factory(pair.GetValue()));
                }
                return;
            }

            INamedNodeCollection ctx = value.AsDictionary();
            IItemList3 localDests = (ctx != null) && (ctx[StringTable5.Lookup(-845035597)] != null) ? ctx[StringTable5.Lookup(-845035597)].GetList() : null;
            if (localDests != null)
            {
                EntryDictionaries.CollectStringKids<T>(namedDestinations, localDests, factory);
            }
        }
    }

    /// <summary>
    /// Works like CollectIntKids: a pair list wins over a child list, and non-dictionary items are
    /// skipped.
    /// </summary>
    private static void CollectStringKids<T>(ResourceMap<string, T> namedDestinations, IItemList3 values, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        INamedNodeCollection ctx;
        if (values == null)
            return;
        foreach (PdfObject item in values)
        {
            ctx = item.AsDictionary();
            if (ctx == null)
                continue;
            if (ctx[StringTable5.Lookup(-844161039)] != null)
            {
                EntryDictionaries.CollectStringPairs<T>(namedDestinations, ctx[StringTable5.Lookup(-844161039)].GetList(), factory);
                continue;
            }
            if (ctx[StringTable5.Lookup(-845035597)] != null)
            {
                EntryDictionaries.CollectStringKids<T>(namedDestinations, ctx[StringTable5.Lookup(-845035597)].GetList(), factory);
            }
        }
    }

    private static void CollectStringPairs<T>(ResourceMap<string, T> namedDestinations, IItemList3 names, EntryDictionaries.ValueSelector<T> factory) where T : class
    {
        string name;
        PdfObject value;
        if ((names == null) || ((names.Count() % 2) == 1))
            return;
        for (int nameIndex = 0; nameIndex < (names.Count() - 1); nameIndex += 2)
        {
            // A key that ElementFactory.GetString returns null for is skipped together with its
            // value. Odd-length lists add nothing, as in CollectIntPairs.
            name = ElementFactory.GetString(names[nameIndex], null);
            value = names[nameIndex + 1];
            if (name != null)
            {
                if (value != null)
                {
                    namedDestinations.Add(name, factory(value));
                }
            }
        }
    }

    /// <summary>
    /// Converts one raw entry value into the stored type; T1 is limited to reference types.
    /// </summary>
    internal delegate T1 ValueSelector<T1>(PdfObject value) where T1 : class;
}
