using System.Collections.Generic;

/// <summary>
/// Holds a font name in crll and an action in crlj. UpdateState derives crlm from them, and the
/// constructor sets crlo to true.
/// </summary>
internal sealed class ContentTypeResolver : ResourceBase2 {
    public ContentTypeResolver(string boldTypeface, ActionBase typewriter) {
        crll = boldTypeface;
        crlj = typewriter;
        crlo = true;
    }

    private static readonly string defaultFontName = StringTable3.fnyf(-1480042585);

    /// <summary>
    /// Returns the name used for a known font family, otherwise the default font name.
    /// </summary>
    ///
    /// <param name="fontTypeface">The font.</param>
    /// <param name="defaultTypeface">The default typeface.</param>
    public static string ResolveKind(string fontTypeface, string defaultTypeface) {
        // fontTypeface wins whenever it is non-null, and defaultTypeface is only a fallback. With
        // both null the default font name is returned.
        var fontFamily = fontTypeface ?? defaultTypeface;

        if (fontFamily == null) {
            return defaultFontName;
        }

        // The table is built on the first call and kept in a static field, so later calls reuse
        // the same six entries. Lookup here is case-sensitive, unlike UpdateState, which lowers
        // the name first.
        if ((NameIdGroup02.acyd) == null) {
            var fontNames = new Dictionary<string, int>(6) {
                { StringTable3.fnyf(-1479918345), 0 },
                { StringTable3.fnyf(-1479928916), 1 },
                { StringTable3.fnyf(-1479918744), 2 },
                { StringTable3.fnyf(-1479918078), 3 },
                { StringTable3.fnyf(-1479871791), 4 },
                { StringTable3.fnyf(-1479905241), 5 }
            };
            NameIdGroup02.acyd = fontNames;
        }
        int i;
        if ((NameIdGroup02.acyd).TryGetValue(fontFamily, out i)) {
            // Not every key maps to itself: entries 3 and 4 return the names of entries 1 and 2.
            switch (i) {
                case 0:
                    return StringTable3.fnyf(-1479918345);

                case 1:
                    return StringTable3.fnyf(-1479928916);

                case 2:
                    return StringTable3.fnyf(-1479918744);

                case 3:
                    return StringTable3.fnyf(-1479928916);

                case 4:
                    return StringTable3.fnyf(-1479918744);

                case 5:
                    return StringTable3.fnyf(-1479905241);
            }
        }
        return defaultFontName;
    }

    override public void UpdateState() {
        crlm = StringTable3.fnyf(-1479918078);
        // This name is compared before lowering and with exact case. A match takes its value from
        // PathResolver instead of the table.
        if ((crll).Equals(StringTable3.fnyf(-1479930747))) {
            crlm = PathResolver.dcrz(crlj.gpwg, StringTable3.fnyf(-1479928562));
            return;
        }
        // ToLower uses the current culture, and only lowercase table keys can match.
        string fontFamily =
            crll.ToLower();
        // A separate table with two extra keys, 5 and 6, which also map to the names of entries 1
        // and 2.
        if ((NameIdGroup02.acye) == null) {
            var fontNames = new Dictionary<string, int>(8) {
                { StringTable3.fnyf(-1479918345), 0 },
                { StringTable3.fnyf(-1479928916), 1 },
                { StringTable3.fnyf(-1479918744), 2 },
                { StringTable3.fnyf(-1479918078), 3 },
                { StringTable3.fnyf(-1479871791), 4 },
                { StringTable3.fnyf(-1479897642), 5 },
                { StringTable3.fnyf(-1479897603), 6 },
                { StringTable3.fnyf(-1479905241), 7 }
            };
            NameIdGroup02.acye = fontNames;
        }
        int i;
        if ((NameIdGroup02.acye).TryGetValue(fontFamily, out i)) {
            switch (i) {
                case 0:
                    crlm = StringTable3.fnyf(-1479918345);
                    return;

                case 1:
                    crlm = StringTable3.fnyf(-1479928916);
                    return;

                case 2:
                    crlm = StringTable3.fnyf(-1479918744);
                    return;

                case 3:
                    crlm = StringTable3.fnyf(-1479928916);
                    return;

                case 4:
                    crlm = StringTable3.fnyf(-1479918744);
                    return;

                case 5:
                    crlm = StringTable3.fnyf(-1479928916);
                    return;

                case 6:
                    crlm = StringTable3.fnyf(-1479918744);
                    return;

                case 7:
                    crlm = StringTable3.fnyf(-1479905241);
                    return;
            }
        }
        // Unknown names fall back to the name of entry 1, not to defaultFontName as ResolveKind
        // does.
        crlm = StringTable3.fnyf(-1479928916);
    }

    override public void OnContextChanged(ActionBase it) {
    }
}
