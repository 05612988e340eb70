/*
 * Maps a locale id to a CultureInfo, falling back to a culture built from fewer low bits of the id
 * when no exact culture exists. Results are cached in one shared sorted list. Each entry there is
 * the id shifted left three bits plus a fallback level, where 0 means exact and 5 means the
 * invariant culture. Lookups run without a lock; the list is changed only while locked on itself.
 */
using System.Globalization;
using System.Threading;
using Aspose.Cells;

internal sealed class LcidCultureResolver
{
    private static readonly SortedIntList cache;
    
    public static CultureInfo ResolveCulture(int lcid) {
        // Ids the mapper can name skip the cache and are built directly.
        if (LocaleCodeMapper.GetCultureName(lcid) != null) {
            return new CultureInfo(lcid, false);
        }
        lcid &= 0xFFFFF;
        // The low three bits stay free for the level; e.g. id 0x10409 gives key 0x82048, and a
        // cached level-1 fallback for it would be 0x82049.
        int key = lcid << 3;
        SortedIntList list = LcidCultureResolver.cache;
        int index = list.IndexOf(key);
        if (index > -1) {
            return new CultureInfo(lcid, false);
        }
        // No exact entry, so the negative result becomes the insertion point, where a cached
        // fallback entry for this id would sort right after the bare key.
        index = -index - 1;
        if (index < list.GetCount()) {
            int entry = list[index];
            if (entry < key) {
                ++index;
                while (index < list.GetCount()) {
                    entry = list[index];
                    if (entry == key) {
                        return new CultureInfo(lcid, false);
                    }
                    if (entry > key) {
                        break;
                    }
                    ++index;
                }
            }
            else if (entry == key) {
                return new CultureInfo(lcid, false);
            }
            // A cached fallback for the same id rebuilds the culture from its stored level without
            // scanning.
            if (entry >> 3 == lcid) {
                return CreateCulture(lcid, entry & 0x7);
            }
        }
        // Level 5 means no match yet; lower levels are closer matches, and once one is found only
        // strictly closer levels are tried.
        int level = 5;
        // Levels 1 to 4 compare the id's low 16, 12, 11 and 8 bits against each installed
        // culture's LCID.
        int lcid16 = lcid & 0xFFFF;
        int lcid12 = lcid & 0xFFF;
        int lcid11 = lcid & 0x7FF;
        int lcid8 = lcid & 0xFF;
        CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
        for (int i = 0; i < cultures.Length; ++i) {
            int cultureLcid = cultures[i].LCID;
            if (cultureLcid == lcid) {
                bool lockTaken = false;
                try {
                    Monitor.Enter(list, ref lockTaken);
                    // The list is searched again under the lock because it may have changed since
                    // the unlocked lookup.
                    index = list.IndexOf(key, index);
                    if (index < 0) {
                        index = -index - 1;
                        // 0x7FFFF8 clears the level bits, so this tests whether the neighbouring
                        // entry belongs to the same id; if it does, the exact key overwrites that
                        // fallback entry.
                        if (index == list.GetCount() || (list[index] & 0x7FFFF8) != key) {
                            list.TryAdd(key, index);
                        }
                        else {
                            if (ExceptionFormatter.ShouldLog()) {
                                ExceptionFormatter.LogMessage(StringTable.GetString(-301236598) + lcid.ToString() + StringTable.GetString(-301236491));
                            }
                            list[index] = key;
                        }
                    }
                }
                finally {
                    if (lockTaken) {
                        Monitor.Exit(list);
                    }
                }
                return new CultureInfo(lcid, false);
            }
            if (level <= 1) {
                continue;
            }
            if (lcid16 == cultureLcid) {
                level = 1;
            }
            else {
                if (level <= 2) {
                    continue;
                }
                if (lcid12 == cultureLcid) {
                    level = 2;
                }
                else {
                    if (level <= 3) {
                        continue;
                    }
                    if (lcid11 == cultureLcid) {
                        level = 3;
                    }
                    else {
                        if (level <= 4 || lcid8 != cultureLcid) {
                            continue;
                        }
                        level = 4;
                    }
                }
            }
        }
        bool lockTaken2 = false;
        try {
            Monitor.Enter(list, ref lockTaken2);
            index = list.IndexOf(key, index);
            if (index < 0) {
                index = -index - 1;
                // No entry for this id yet: cache the key plus the best level found, which stays 5
                // when nothing matched.
                if (index == list.GetCount() || (list[index] & 0x7FFFF8) != key) {
                    list.TryAdd(key + level, index);
                }
                else if (list[index] > key + level) {
                    if (ExceptionFormatter.ShouldLog()) {
                        ExceptionFormatter.LogMessage(StringTable.GetString(-301236543) + lcid.ToString() + StringTable.GetString(-301236694));
                    }
                    list[index] = key + level;
                }
                else {
                    if (ExceptionFormatter.ShouldLog() && list[index] < key + level) {
                        ExceptionFormatter.LogMessage(StringTable.GetString(-301236543) + lcid.ToString() + StringTable.GetString(-301236613));
                    }
                }
            }
            else {
                if (ExceptionFormatter.ShouldLog()) {
                    ExceptionFormatter.LogMessage(StringTable.GetString(-301236661) + lcid.ToString() + StringTable.GetString(-301236312));
                }
                // The exact key was cached in the meantime, so the exact culture is returned.
                level = 0;
            }
        }
        finally {
            if (lockTaken2) {
                Monitor.Exit(list);
            }
        }
        return CreateCulture(lcid, level);
    }
    
    /// <summary>
    /// Level 0 uses the id unchanged, levels 1 to 4 apply the matching bit mask, and any other
    /// level, such as 5, gives the invariant culture.
    /// </summary>
    private static CultureInfo CreateCulture(int lcid, int level) {
        switch (level) {
            case 0: {
                return new CultureInfo(lcid, false);
            }
            case 1: {
                return new CultureInfo(lcid & 0xFFFF, false);
            }
            case 2: {
                return new CultureInfo(lcid & 0xFFF, false);
            }
            case 3: {
                return new CultureInfo(lcid & 0x7FF, false);
            }
            case 4: {
                return new CultureInfo(lcid & 0xFF, false);
            }
            default: {
                return CultureInfo.InvariantCulture;
            }
        }
    }
    
    internal static CultureInfo ResolveCountryCulture(CountryCode countryCode) {
        int lcid = LocaleCodeMapper.CountryToLcid(countryCode);
        if (lcid != 0) {
            return CustomImplementationFactory.Instance.CreateCultureInfo(lcid);
        }
        return CultureInfo.InvariantCulture;
    }
    
    static LcidCultureResolver() {
        cache = new SortedIntList(4);
    }
}
