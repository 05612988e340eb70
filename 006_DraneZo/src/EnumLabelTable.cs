/// <summary>
/// Maps each ItemKey value from 0 to 62 to a display string and gives null for any other value. The
/// table is filled once, when the type is first used, so every later GetLabel call is only a
/// dictionary lookup.
/// </summary>
internal sealed class EnumLabelTable {
    /// <summary>
    /// Sixty-three entries, one for each ItemKey value 0 through 62. The listing order does not
    /// follow the numbers, which has no effect on lookups. The collection initializer calls Add, so
    /// a repeated key would throw while the type is being initialized and leave the class unusable.
    /// Each string is fetched from StringTable5 once, at that point, not on every call.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<ItemKey, string> Labels = new System.Collections.Generic.Dictionary<ItemKey, string>(){{ (ItemKey)0, StringTable5.Lookup(-844737079) }, { (ItemKey)1, StringTable5.Lookup(-844737054) }, { (ItemKey)2, StringTable5.Lookup(-844737029) }, { (ItemKey)3, StringTable5.Lookup(-844737131) }, { (ItemKey)4, StringTable5.Lookup(-844737118) }, { (ItemKey)5, StringTable5.Lookup(-844737089) }, { (ItemKey)6, StringTable5.Lookup(-844736948) }, { (ItemKey)7, StringTable5.Lookup(-844736933) }, { (ItemKey)8, StringTable5.Lookup(-844736920) }, { (ItemKey)9, StringTable5.Lookup(-844737020) }, { (ItemKey)10, StringTable5.Lookup(-844737006) }, { (ItemKey)11, StringTable5.Lookup(-844749415) }, { (ItemKey)21, StringTable5.Lookup(-844736985) }, { (ItemKey)22, StringTable5.Lookup(-844736982) }, { (ItemKey)23, StringTable5.Lookup(-844736966) }, { (ItemKey)24, StringTable5.Lookup(-844736820) }, { (ItemKey)12, StringTable5.Lookup(-844736801) }, { (ItemKey)13, StringTable5.Lookup(-844736787) }, { (ItemKey)14, StringTable5.Lookup(-844736771) }, { (ItemKey)25, StringTable5.Lookup(-844736884) }, { (ItemKey)15, StringTable5.Lookup(-844736871) }, { (ItemKey)16, StringTable5.Lookup(-844736841) }, { (ItemKey)26, StringTable5.Lookup(-844736838) }, { (ItemKey)27, StringTable5.Lookup(-844736689) }, { (ItemKey)19, StringTable5.Lookup(-844736675) }, { (ItemKey)20, StringTable5.Lookup(-844736650) }, { (ItemKey)28, StringTable5.Lookup(-844736768) }, { (ItemKey)29, StringTable5.Lookup(-844736749) }, { (ItemKey)30, StringTable5.Lookup(-844736721) }, { (ItemKey)31, StringTable5.Lookup(-844736707) }, { (ItemKey)32, StringTable5.Lookup(-844736566) }, { (ItemKey)33, StringTable5.Lookup(-844736551) }, { (ItemKey)35, StringTable5.Lookup(-844736535) }, { (ItemKey)36, StringTable5.Lookup(-844736520) }, { (ItemKey)34, StringTable5.Lookup(-844736617) }, { (ItemKey)37, StringTable5.Lookup(-844736616) }, { (ItemKey)38, StringTable5.Lookup(-844736598) }, { (ItemKey)39, StringTable5.Lookup(-844738491) }, { (ItemKey)40, StringTable5.Lookup(-844738478) }, { (ItemKey)41, StringTable5.Lookup(-844738450) }, { (ItemKey)42, StringTable5.Lookup(-844738436) }, { (ItemKey)43, StringTable5.Lookup(-844738537) }, { (ItemKey)44, StringTable5.Lookup(-844738536) }, { (ItemKey)17, StringTable5.Lookup(-844738505) }, { (ItemKey)46, StringTable5.Lookup(-844738367) }, { (ItemKey)47, StringTable5.Lookup(-844748791) }, { (ItemKey)45, StringTable5.Lookup(-844738339) }, { (ItemKey)48, StringTable5.Lookup(-844738328) }, { (ItemKey)18, StringTable5.Lookup(-844738425) }, { (ItemKey)49, StringTable5.Lookup(-844738421) }, { (ItemKey)50, StringTable5.Lookup(-844738407) }, { (ItemKey)51, StringTable5.Lookup(-844738389) }, { (ItemKey)52, StringTable5.Lookup(-844738376) }, { (ItemKey)55, StringTable5.Lookup(-844738221) }, { (ItemKey)53, StringTable5.Lookup(-844738193) }, { (ItemKey)54, StringTable5.Lookup(-844738297) }, { (ItemKey)56, StringTable5.Lookup(-844738286) }, { (ItemKey)57, StringTable5.Lookup(-844755432) }, { (ItemKey)61, StringTable5.Lookup(-844738257) }, { (ItemKey)58, StringTable5.Lookup(-844738108) }, { (ItemKey)59, StringTable5.Lookup(-844738075) }, { (ItemKey)60, StringTable5.Lookup(-844738174) }, { (ItemKey)62, StringTable5.Lookup(-844738152) }};
    public static string GetLabel(ItemKey key) {
        string label;
        // A key outside 0–62, for example (ItemKey)63, is not found, so the method returns null
        // rather than throwing; callers must be ready for a null label.
        if (!Labels.TryGetValue(key, out label)) {
            label = null;
        }
        return label;
    }
}
