/*
 * Resolves family names and styles to FontData2 objects, building per-family entries on demand
 * from font records loaded from a stream. A lookup tries the requested name first, then a fixed
 * six-name alias table, then, if allowed, the name System.Drawing reports for that family, caching
 * that answer per name. Family entries are created on first use under syncRoot and stored in gsxr;
 * each gathers the records whose keys share more than two leading characters with the family name.
 * Entries are not rebuilt when records change, so LoadFonts has to run before the families it
 * should feed are first requested.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using System.Drawing;
internal sealed class FontCache6 : FontCacheBase2
{
    /// <summary>
    /// Caches, per requested family name, the name System.Drawing resolved for it, including null
    /// when it could not, so repeated misses skip the system lookup.
    /// </summary>
    private ConcurrentDictionary<string, string> substituteNames ;
    /// <summary>
    /// Guards creation of family entries in FindOrCreateFont.
    /// </summary>
    private readonly object syncRoot ;
    /// <summary>
    /// Font records keyed by each record's GetValue(); LoadFonts fills it, and CreateFamilyEntry
    /// and GetFirstAvailableFont scan it.
    /// </summary>
    private readonly OrderedMap2<ItemRecord> fontRecords ;
    private readonly IDictionary<string, FontFamilyEntry> familyEntries ;
    /// <summary>
    /// Returns null when neither the name nor any alias or substitute resolves. The alias table is
    /// checked first, and a name found there never reaches the System.Drawing lookup even when
    /// allowSubstitute is true.
    /// </summary>
    public override FontData2 GetFontByFamilyName(string familyName, FontStyle fontStyle, bool allowSubstitute)
    {
        FontData2 a;
        string text;
        bool mapped;
        a = this.FindOrCreateFont(familyName, fontStyle);
        text = null;
        if (a == null)
        {
            mapped = false;
            if (familyName != null)
            {
                // The static alias table is built lazily on the first miss; each of its six names
                // maps to an index that the switch below turns into a fixed replacement name.
                if (CharMapTables.CharMapTable35 == null)
                {
                    Dictionary<string, int> dictionary;
                    dictionary = new Dictionary<string, int>(6);
                    dictionary.Add(StringTable5.Lookup(-844999423), 0);
                    dictionary.Add(StringTable5.Lookup(-844999407), 1);
                    dictionary.Add(StringTable5.Lookup(-844665066), 2);
                    dictionary.Add(StringTable5.Lookup(-844999387), 3);
                    dictionary.Add(StringTable5.Lookup(-844999384), 4);
                    dictionary.Add(StringTable5.Lookup(-843618968), 5);
                    CharMapTables.CharMapTable35 = dictionary;
                }
                int num;
                // The dictionary uses the default string comparer, so alias matching is
                // case-sensitive.
                if (CharMapTables.CharMapTable35.TryGetValue(familyName, out num))
                {
                    switch (num)
                    {
                        case 0:
                        {
                            text = StringTable5.Lookup(-844734844);
                            mapped = true;
                            break;
                        }
                        case 1:
                        {
                            text = StringTable5.Lookup(-844999364);
                            mapped = true;
                            break;
                        }
                        case 2:
                        {
                            text = StringTable5.Lookup(-844999219);
                            mapped = true;
                            break;
                        }
                        case 3:
                        {
                            text = StringTable5.Lookup(-844999216);
                            mapped = true;
                            break;
                        }
                        case 4:
                        {
                            text = StringTable5.Lookup(-844999200);
                            mapped = true;
                            break;
                        }
                        case 5:
                        {
                            text = StringTable5.Lookup(-843619069);
                            mapped = true;
                            break;
                        }
                    }
                }
            }
            if (!mapped && allowSubstitute)
            {
                // A cached null means an earlier system lookup failed; it is reused here rather
                // than retried.
                if (this.substituteNames.ContainsKey(familyName))
                {
                    text = this.substituteNames[familyName];
                }
                else
                {
                    // The bool result is ignored; on failure text is null, and that null is what
                    // gets cached.
                    TryLoadFamily(familyName, out text);
                    ConcurrentDictionary<string, string> concurrentDictionary;
                    concurrentDictionary = this.substituteNames;
                    concurrentDictionary.TryAdd(familyName, text);
                }
            }
            // The retry happens only when StreamCopier.beqi accepts text, and it goes through the
            // same gsxr cache as the first attempt.
            if (StreamCopier.beqi(text))
            {
                a = this.FindOrCreateFont(text, fontStyle);
            }
        }
        return a;
    }

    public override FontData2 GetDefaultFont(FontStyle fontStyle)
    {
        // Resolves a fixed family name from the string table, with no alias or substitute
        // fallback.
        return this.FindOrCreateFont(StringTable5.Lookup(-844735122), fontStyle);
    }

    /// <summary>
    /// Takes the first record, in the map's Values order, whose key resolves to a font in regular
    /// style; returns null if none does or there are no records.
    /// </summary>
    public override FontData2 GetFirstAvailableFont()
    {
        FontData2 result;
        foreach (ItemRecord b in this.fontRecords.Values)
        {
            result = this.FindOrCreateFont(b.GetKey(), FontStyle.Regular);
            if (result == null)
            {
                continue;
            }
            return result;
        }
        return null;
    }

    public IList<string> GetFontNames()
    {
        IList<string> result;
        // Null only when fontRecords was never set; otherwise the map's key collection is returned
        // as is.
        if (this.fontRecords == null)
        {
            return null;
        }
        result = this.fontRecords.Keys;
        return result;
    }

    /// <summary>
    /// Removes only the records; family entries already stored in gsxr stay and are not rebuilt.
    /// </summary>
    public void ClearFonts()
    {
        if (this.fontRecords == null)
        {
            return;
        }
        this.fontRecords.Clear();
    }

    /// <summary>
    /// Merges records read by gsxv into fontRecords keyed by GetValue(). An existing record is
    /// replaced when the incoming one is flagged resolved or has a different GetKey(); otherwise
    /// the first one stays. Any exception ends the loop silently, keeping records merged before it.
    /// </summary>
    protected override void LoadFonts(StreamSource reader)
    {
        ItemRecord[] array;
        int num;
        ItemRecord record;
        ItemRecord b;
        try
        {
            array = this.gsxv(reader);
            if (array == null)
            {
                return;
            }
            for (num = 0; num < array.Length; num++)
            {
                record = array[num];
                b = null;
                this.fontRecords.TryGetValue(record.GetValue(), out b);
                if (b == null || record.IsResolvedFlag() || record.GetKey() != b.GetKey())
                {
                    this.fontRecords[record.GetValue()] = record;
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Asks System.Drawing for the family; a name that isn't available makes the constructor throw,
    /// which becomes false with a null name. The family object is disposed before returning.
    /// </summary>
    protected static bool TryLoadFamily(string familyName, out string foundFamilyName)
    {
        try
        {
            using (System.Drawing.FontFamily fontFamily = new System.Drawing.FontFamily(familyName))
            {
                foundFamilyName = fontFamily.Name;
                return true;
            }
        }
        catch (Exception)
        {
            foundFamilyName = null;
            return false;
        }
    }

    /// <summary>
    /// The first TryGetValue avoids the lock for known families; the second, inside the lock, stops
    /// two threads that both missed from building the same entry. If building throws, null is
    /// returned and nothing is stored, so the next call tries again.
    /// </summary>
    [ElementTag(false)]
    protected FontData2 FindOrCreateFont(string familyName, FontStyle fontStyle)
    {
        FontFamilyEntry ltd;
        ltd = null;
        this.gsxr.TryGetValue(familyName, out ltd);
        if (ltd == null)
        {
            lock (this.syncRoot)
            {
                this.gsxr.TryGetValue(familyName, out ltd);
                if (ltd == null)
                {
                    try
                    {
                        ltd = this.CreateFamilyEntry(familyName);
                        this.gsxr[familyName] = ltd;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
        }
        return ltd.eboq(fontStyle, false);
    }

    /// <summary>
    /// Length of the case-insensitive common prefix: "Arial" and "ARIAL Black" give 5, "Arial" and
    /// "Arno" give 2. Null or empty input gives 0, and the same instance gives its full length
    /// without comparing.
    /// </summary>
    private static int CommonPrefixLength(string v1, string v2)
    {
        int result;
        if (string.IsNullOrEmpty(v1) || string.IsNullOrEmpty(v2))
        {
            return 0;
        }
        if (object.ReferenceEquals(v1, v2))
        {
            return v1.Length;
        }
        for (result = 0; result < Math.Min(v1.Length, v2.Length); result++)
        {
            if (char.ToLowerInvariant(v1[result]) != char.ToLowerInvariant(v2[result]))
            {
                break;
            }
        }
        return result;
    }

    private FontFamilyEntry CreateFamilyEntry(string familyName)
    {
        FontFamilyEntry entry;
        FontData2 font;
        entry = new FontFamilyEntry(familyName);
        foreach (ItemRecord record in this.fontRecords.Values)
        {
            // Records sharing two or fewer leading characters are skipped before parsing, so
            // "Arial" never parses "Arno", while "Arial Narrow" passes with 5.
            if (CommonPrefixLength(familyName, record.GetKey()) <= 2)
            {
                continue;
            }
            new FontParser();
            try
            {
                // A record that fails to parse is skipped without affecting the others.
                font = this.gsxw(record.GetTarget(), record.GetValue());
            }
            catch (Exception)
            {
                continue;
            }
            // crzd decides membership; the entry is returned and cached even if no record was
            // added.
            if (font.crzd(familyName))
            {
                entry.ebop(font);
            }
        }
        return entry;
    }
}
