/*
 * Holds a fixed table that maps key strings to message strings and returns messages by key, either
 * as they are or formatted with arguments. The static constructor fills the table before any
 * member is used. After that the table is only read, by Lookup and by LookupFormat, which formats
 * the text that Lookup returns.
 */
using System.Collections;
using Aspose.Diagram;

namespace Aspose.Diagram {
internal sealed class LocalizedStrings {
    /// <summary>
    /// Non-generic Hashtable whose keys and values are strings. It is written only in the static
    /// constructor, so later concurrent reads never race with a write. Keys compare with string
    /// equality, so lookups are case-sensitive.
    /// </summary>
    static Hashtable table;

    /// <summary>
    /// The runtime runs this once, before the first call to Lookup or LookupFormat. If it throws,
    /// the type becomes unusable and every later call fails with TypeInitializationException.
    /// </summary>
    static LocalizedStrings() {
        // The 63 pairs below each take both their key and their message from
        // StringTable.GetString2, using the paired ids.
        LocalizedStrings.table = new Hashtable();
        // Hashtable.Add throws ArgumentException when the key is already present, so two ids that
        // resolve to the same key text would abort the static constructor. A null key throws
        // ArgumentNullException.
        LocalizedStrings.table.Add(StringTable.GetString2(-231285200), StringTable.GetString2(-231285243));
        LocalizedStrings.table.Add(StringTable.GetString2(-231466403), StringTable.GetString2(-231285017));
        LocalizedStrings.table.Add(StringTable.GetString2(-231421885), StringTable.GetString2(-231285045));
        LocalizedStrings.table.Add(StringTable.GetString2(-231454882), StringTable.GetString2(-231285082));
        LocalizedStrings.table.Add(StringTable.GetString2(-231285385), StringTable.GetString2(-231285438));
        LocalizedStrings.table.Add(StringTable.GetString2(-231285456), StringTable.GetString2(-231285502));
        LocalizedStrings.table.Add(StringTable.GetString2(-231285273), StringTable.GetString2(-231285264));
        LocalizedStrings.table.Add(StringTable.GetString2(-231437214), StringTable.GetString2(-231285337));
        LocalizedStrings.table.Add(StringTable.GetString2(-231454929), StringTable.GetString2(-231285352));
        LocalizedStrings.table.Add(StringTable.GetString2(-231285728), StringTable.GetString2(-231285712));
        LocalizedStrings.table.Add(StringTable.GetString2(-231285508), StringTable.GetString2(-231285558));
        LocalizedStrings.table.Add(StringTable.GetString2(-231424016), StringTable.GetString2(-231285630));
        LocalizedStrings.table.Add(StringTable.GetString2(-231285890), StringTable.GetString2(-231285943));
        LocalizedStrings.table.Add(StringTable.GetString2(-231385223), StringTable.GetString2(-231285972));
        LocalizedStrings.table.Add(StringTable.GetString2(-231385303), StringTable.GetString2(-231286001));
        LocalizedStrings.table.Add(StringTable.GetString2(-231385339), StringTable.GetString2(-231285778));
        LocalizedStrings.table.Add(StringTable.GetString2(-231421850), StringTable.GetString2(-231285816));
        LocalizedStrings.table.Add(StringTable.GetString2(-231421548), StringTable.GetString2(-231285852));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435536), StringTable.GetString2(-231362711));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435580), StringTable.GetString2(-231362696));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435560), StringTable.GetString2(-231350198));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435604), StringTable.GetString2(-231362744));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286192), StringTable.GetString2(-231286212));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286252), StringTable.GetString2(-231286047));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286106), StringTable.GetString2(-231286093));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286457), StringTable.GetString2(-231286488));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286287), StringTable.GetString2(-231286312));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286681), StringTable.GetString2(-231286711));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286768), StringTable.GetString2(-231286536));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286656), StringTable.GetString2(-231286936));
        LocalizedStrings.table.Add(StringTable.GetString2(-231287036), StringTable.GetString2(-231287024));
        LocalizedStrings.table.Add(StringTable.GetString2(-231286877), StringTable.GetString2(-231286907));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435664), StringTable.GetString2(-231287249));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435683), StringTable.GetString2(-231287265));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435544), StringTable.GetString2(-231287096));
        LocalizedStrings.table.Add(StringTable.GetString2(-231287133), StringTable.GetString2(-231287153));
        LocalizedStrings.table.Add(StringTable.GetString2(-231454780), StringTable.GetString2(-231287476));
        LocalizedStrings.table.Add(StringTable.GetString2(-231287547), StringTable.GetString2(-231287529));
        LocalizedStrings.table.Add(StringTable.GetString2(-231287380), StringTable.GetString2(-231287365));
        LocalizedStrings.table.Add(StringTable.GetString2(-231392662), StringTable.GetString2(-231287708));
        LocalizedStrings.table.Add(StringTable.GetString2(-231287722), StringTable.GetString2(-231287746));
        LocalizedStrings.table.Add(StringTable.GetString2(-231392655), StringTable.GetString2(-231287576));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435726), StringTable.GetString2(-231287630));
        LocalizedStrings.table.Add(StringTable.GetString2(-231435746), StringTable.GetString2(-231287945));
        LocalizedStrings.table.Add(StringTable.GetString2(-231392256), StringTable.GetString2(-231288006));
        LocalizedStrings.table.Add(StringTable.GetString2(-231287827), StringTable.GetString2(-231287815));
        LocalizedStrings.table.Add(StringTable.GetString2(-231392677), StringTable.GetString2(-231287854));
        LocalizedStrings.table.Add(StringTable.GetString2(-231392359), StringTable.GetString2(-231288220));
        LocalizedStrings.table.Add(StringTable.GetString2(-231392237), StringTable.GetString2(-231288238));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288294), StringTable.GetString2(-231288070));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288158), StringTable.GetString2(-231288183));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288453), StringTable.GetString2(-231288509));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288561), StringTable.GetString2(-231288553));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288381), StringTable.GetString2(-231288406));
        LocalizedStrings.table.Add(StringTable.GetString2(-231364198), StringTable.GetString2(-231288428));
        LocalizedStrings.table.Add(StringTable.GetString2(-231364405), StringTable.GetString2(-231288758));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288777), StringTable.GetString2(-231288802));
        LocalizedStrings.table.Add(StringTable.GetString2(-231434579), StringTable.GetString2(-231288632));
        LocalizedStrings.table.Add(StringTable.GetString2(-231362312), StringTable.GetString2(-231288703));
        LocalizedStrings.table.Add(StringTable.GetString2(-231363083), StringTable.GetString2(-231289012));
        LocalizedStrings.table.Add(StringTable.GetString2(-231362540), StringTable.GetString2(-231289060));
        LocalizedStrings.table.Add(StringTable.GetString2(-231288879), StringTable.GetString2(-231288898));
        // A new message needs another Add pair here, and its key text must be exactly the string
        // that callers pass to Lookup.
        LocalizedStrings.table.Add(StringTable.GetString2(-231466656), StringTable.GetString2(-231288929));
    }

    /// <summary>
    /// Returns null for a key that is not in the table, because the Hashtable indexer yields null
    /// for missing keys and the cast to string keeps that null. A null key makes the indexer throw
    /// ArgumentNullException.
    /// </summary>
    public static string Lookup(string key) {
        return (string)table[key];
    }

    /// <summary>
    /// Looks up the format text by key and fills its placeholders from args. The string array
    /// converts to the object array that string.Format takes, so args[0] fills {0}, args[1] fills
    /// {1}, and so on. For example, the format text "{0}-{1}" with args {"a","b"} gives "a-b".
    /// </summary>
    public static string LookupFormat(string key, string[] args) {
        // A missing key hands null to string.Format, which throws ArgumentNullException, and a
        // null args array also throws. A placeholder numbered at or past args.Length throws
        // FormatException.
        return string.Format(LocalizedStrings.Lookup(key), args);
    }
}
}
