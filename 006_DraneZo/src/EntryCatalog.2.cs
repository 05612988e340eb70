/*
 * Builds catalog entries by resolving a key through a replaceable lookup into a scorer and pairing
 * it with a name. The listing method does this for a fixed sequence of 35 key/name pairs. It
 * creates fresh entries on every call, so it always uses whichever lookup is installed at that
 * moment.
 */
using System;
using System.Collections.Generic;

internal sealed class EntryCatalog : INameRegistry
{
    /// <summary>
    /// Defaults to an fpd instance. SetFactory can replace it, and a null replacement makes
    /// FindEntry throw NullReferenceException after its argument checks.
    /// </summary>
    private IEntityLookup factory = new fpd();

    public CatalogEntry FindEntry(string key, string name)
    {
        // Both arguments are checked before any lookup, so a null key or name never reaches the
        // factory.
        if (key == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844395942));
        }

        if (name == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844395921));
        }

        IScorer scorer = GetFactory().Lookup(key);
        // Each call resolves the key anew; nothing is cached here.
        return new CatalogEntry(name, scorer);
    }

    public IList<CatalogEntry> __n81b837a4db4bbea2ace8a093()
    {
        // Entries are appended in a fixed order, and the returned list keeps that order.
        List<CatalogEntry> list = new List<CatalogEntry>(34);
        // A null string from the table would make FindEntry throw ArgumentNullException here and
        // abort the whole list.
        list.Add(FindEntry(StringTable5.Lookup(-844395916), StringTable5.Lookup(-844396031)));
        list.Add(FindEntry(StringTable5.Lookup(-844396010), StringTable5.Lookup(-844395996)));
        list.Add(FindEntry(StringTable5.Lookup(-844395991), StringTable5.Lookup(-844395834)));
        list.Add(FindEntry(StringTable5.Lookup(-844395829), StringTable5.Lookup(-844395816)));
        list.Add(FindEntry(StringTable5.Lookup(-844395795), StringTable5.Lookup(-844395782)));
        list.Add(FindEntry(StringTable5.Lookup(-844395904), StringTable5.Lookup(-844395874)));
        list.Add(FindEntry(StringTable5.Lookup(-844395868), StringTable5.Lookup(-844395854)));
        list.Add(FindEntry(StringTable5.Lookup(-844395848), StringTable5.Lookup(-844752831)));
        // The same key appears again on the next line with a different name, and likewise further
        // down. Keys are therefore not unique across the list, and each duplicate triggers its own
        // lookup.
        list.Add(FindEntry(StringTable5.Lookup(-844395700), StringTable5.Lookup(-844715329)));
        list.Add(FindEntry(StringTable5.Lookup(-844395700), StringTable5.Lookup(-844727583)));
        list.Add(FindEntry(StringTable5.Lookup(-844395696), StringTable5.Lookup(-844728657)));
        list.Add(FindEntry(StringTable5.Lookup(-844395676), StringTable5.Lookup(-844395663)));
        list.Add(FindEntry(StringTable5.Lookup(-844395656), StringTable5.Lookup(-844395755)));
        list.Add(FindEntry(StringTable5.Lookup(-844395749), StringTable5.Lookup(-844395736)));
        list.Add(FindEntry(StringTable5.Lookup(-844395714), StringTable5.Lookup(-844395573)));
        list.Add(FindEntry(StringTable5.Lookup(-844395567), StringTable5.Lookup(-844395538)));
        list.Add(FindEntry(StringTable5.Lookup(-844395532), StringTable5.Lookup(-844395647)));
        list.Add(FindEntry(StringTable5.Lookup(-844395625), StringTable5.Lookup(-844395612)));
        list.Add(FindEntry(StringTable5.Lookup(-844395656), StringTable5.Lookup(-844395606)));
        list.Add(FindEntry(StringTable5.Lookup(-844395676), StringTable5.Lookup(-844395599)));
        list.Add(FindEntry(StringTable5.Lookup(-844393401), StringTable5.Lookup(-844393388)));
        list.Add(FindEntry(StringTable5.Lookup(-844393382), StringTable5.Lookup(-844393353)));
        list.Add(FindEntry(StringTable5.Lookup(-844393347), StringTable5.Lookup(-844393462)));
        list.Add(FindEntry(StringTable5.Lookup(-844393456), StringTable5.Lookup(-844393427)));
        list.Add(FindEntry(StringTable5.Lookup(-844393421), StringTable5.Lookup(-844393280)));
        list.Add(FindEntry(StringTable5.Lookup(-844393258), StringTable5.Lookup(-844393246)));
        list.Add(FindEntry(StringTable5.Lookup(-844393225), StringTable5.Lookup(-844393341)));
        list.Add(FindEntry(StringTable5.Lookup(-844393336), StringTable5.Lookup(-844393318)));
        list.Add(FindEntry(StringTable5.Lookup(-844393311), StringTable5.Lookup(-844684072)));
        list.Add(FindEntry(StringTable5.Lookup(-844393293), StringTable5.Lookup(-844393137)));
        list.Add(FindEntry(StringTable5.Lookup(-844393132), StringTable5.Lookup(-844393120)));
        list.Add(FindEntry(StringTable5.Lookup(-844393099), StringTable5.Lookup(-844393215)));
        list.Add(FindEntry(StringTable5.Lookup(-844393194), StringTable5.Lookup(-844393182)));
        list.Add(FindEntry(StringTable5.Lookup(-844393161), StringTable5.Lookup(-844393022)));
        list.Add(FindEntry(StringTable5.Lookup(-844393002), StringTable5.Lookup(-844392991)));
        return list;
    }

    public IEntityLookup GetFactory()
    {
        return factory;
    }

    public void SetFactory(IEntityLookup value)
    {
        // Affects only later FindEntry calls; entries built earlier were resolved with the
        // previous lookup.
        factory = value;
    }
}
