/// <summary>
/// Holds three static lookup tables that the static constructor fills once: a scale factor per
/// small signed key, a name string per integer key, and a code page number per encoding name.
/// GetScale and GetEncoding fall back to fixed defaults when a key is missing. LookupName tries the
/// key itself, then the same key raised by multiples of 4096, then its low byte. FindKeyByName maps
/// a name back to a key. RegisterName can add names later but never replaces one, so entries from
/// the constructor keep their names.
/// </summary>
internal sealed class FormatTables {
    private static System.Collections.Generic.Dictionary<int, float> scales;
    /// <summary>
    /// Keys below 4096 and keys above it share this table, and LookupName treats key + n*4096 as a
    /// variant of a key below 4096; for example, 4099 pairs with 3 and 4148 with 52.
    /// </summary>
    private static System.Collections.Generic.Dictionary<int, string> names;
    /// <summary>
    /// Maps names to code page numbers that are handed to Encoding.GetEncoding; several names map
    /// to the same number.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, int> encodings;

    static FormatTables() {
        scales = new System.Collections.Generic.Dictionary<int, float>();
        names = new System.Collections.Generic.Dictionary<int, string>();
        encodings = new System.Collections.Generic.Dictionary<string, int>();
        // Every key from -7 to -3 shares smallScale and every key from 5 to 7 shares largeScale,
        // so the scale stays flat at both ends of the range.
        float smallScale = 0.5f;
        float largeScale = 2.75f;
        // Keys run from -7 to 7. GetScale returns 0 for any missing key, and GetScale(2) is 2.
        scales.Add(-7, smallScale);
        scales.Add(-6, smallScale);
        scales.Add(-5, smallScale);
        scales.Add(-4, smallScale);
        scales.Add(-3, smallScale);
        scales.Add(-2, 0.75f);
        scales.Add(-1, 0.875f);
        scales.Add(0, 1f);
        scales.Add(1, 1.25f);
        scales.Add(2, 2f);
        scales.Add(3, 2.25f);
        scales.Add(4, 2.5f);
        scales.Add(5, largeScale);
        scales.Add(6, largeScale);
        scales.Add(7, largeScale);
        // Dictionary.Add throws on a repeated key, so any entry added here needs a new key. Some
        // keys share one string ID, for example 3 and 4099, 5 and 16901, and 52 and 4148.
        names.Add(0, StringTable2.GetString2(-1500219940));
        names.Add(3, StringTable2.GetString2(-1499679526));
        names.Add(4, StringTable2.GetString2(-1499939102));
        names.Add(5, StringTable2.GetString2(-1499679077));
        names.Add(52, StringTable2.GetString2(-1500230215));
        names.Add(4362, StringTable2.GetString2(-1500230217));
        names.Add(4168, StringTable2.GetString2(-1500230236));
        names.Add(16602, StringTable2.GetString2(-1499679483));
        names.Add(4113, StringTable2.GetString2(-1500230328));
        names.Add(4101, StringTable2.GetString2(-1500230279));
        names.Add(4140, StringTable2.GetString2(-1500230282));
        names.Add(4116, StringTable2.GetString2(-1500230298));
        names.Add(4099, StringTable2.GetString2(-1499679526));
        names.Add(4197, StringTable2.GetString2(-1500230380));
        names.Add(48, StringTable2.GetString2(-1500230339));
        names.Add(4102, StringTable2.GetString2(-1500219864));
        names.Add(4297, StringTable2.GetString2(-1500230366));
        names.Add(16901, StringTable2.GetString2(-1499679077));
        names.Add(16686, StringTable2.GetString2(-1499688671));
        names.Add(4148, StringTable2.GetString2(-1500230215));
        names.Add(31402, StringTable2.GetString2(-1499513607));
        encodings.Add(StringTable2.GetString2(-1500230547), 20127);
        encodings.Add(StringTable2.GetString2(-1500230556), 20127);
        encodings.Add(StringTable2.GetString2(-1500230625), 437);
        encodings.Add(StringTable2.GetString2(-1500230647), 865);
        encodings.Add(StringTable2.GetString2(-1500230653), 850);
        encodings.Add(StringTable2.GetString2(-1500230595), 852);
        encodings.Add(StringTable2.GetString2(-1500230601), 20127);
        encodings.Add(StringTable2.GetString2(-1500230623), 770);
        encodings.Add(StringTable2.GetString2(-1500230693), 1250);
        encodings.Add(StringTable2.GetString2(-1500230702), 1111);
        encodings.Add(StringTable2.GetString2(-1500230707), 920);
        encodings.Add(StringTable2.GetString2(-1500230716), 919);
        encodings.Add(StringTable2.GetString2(-1500230657), 28605);
        encodings.Add(StringTable2.GetString2(-1500230666), 808);
        encodings.Add(StringTable2.GetString2(-1500230688), 813);
        encodings.Add(StringTable2.GetString2(-1500230758), 1254);
        encodings.Add(StringTable2.GetString2(-1500230763), 857);
        encodings.Add(StringTable2.GetString2(-1500230772), 882);
        encodings.Add(StringTable2.GetString2(-1500230777), 20106);
        encodings.Add(StringTable2.GetString2(-1500230722), 737);
        encodings.Add(StringTable2.GetString2(-1500230743), 111);
        encodings.Add(StringTable2.GetString2(-1500230752), 813);
        encodings.Add(StringTable2.GetString2(-1500230822), 854);
        encodings.Add(StringTable2.GetString2(-1500230827), 866);
        encodings.Add(StringTable2.GetString2(-1500230836), 1124);
        encodings.Add(StringTable2.GetString2(-1500230841), 916);
        encodings.Add(StringTable2.GetString2(-1500230786), 856);
        encodings.Add(StringTable2.GetString2(-1500230807), 862);
        encodings.Add(StringTable2.GetString2(-1500230813), 151);
        encodings.Add(StringTable2.GetString2(-1500230886), 1256);
        encodings.Add(StringTable2.GetString2(-1500230891), 916);
    }
    public static float GetScale(int key) {
        if (scales.ContainsKey(key)) {
            return scales[key];
        }

        return 0f;
    }
    /// <summary>
    /// An existing key keeps its name and the new one is dropped without notice. A null name is
    /// stored as given, and LookupName then treats that key as having no name.
    /// </summary>
    public static void RegisterName(int key, string name) {
        if (!names.ContainsKey(key)) {
            names[key] = name;
        }
    }
    public static string LookupName(int key) {
        string text = null;
        if (names.ContainsKey(key)) {
            text = names[key];
        }

        // The fallbacks run only when the direct lookup gave nothing and the key is below 4096,
        // which includes negative keys. A missing key of 4096 or more returns null.
        if (text == null && key < 4096) {
            // Probes key + 4096 through key + 8*4096 and stops at the first hit; for key 17 the
            // first probe finds 4113.
            for (int i = 1; i < 9; i++) {
                text = null;
                if (names.ContainsKey(key + i * 4096)) {
                    text = names[key + i * 4096];
                }

                if (text != null) {
                    break;
                }
            }

            if (text == null) {
                // BinaryWriter writes the short little-endian, so array[0] is the low byte. Key
                // 260 (0x0104) gives 4 and returns names[4], while key -1 gives 255, which is
                // absent, so the result is null.
                byte[] array = new byte[2];
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(array);
                try {
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(memoryStream);
                    try {
                        binaryWriter.Write((short)key);
                    } finally {
                        if (binaryWriter != null) {
                            ((System.IDisposable)binaryWriter).Dispose();
                        }
                    }
                } finally {
                    if (memoryStream != null) {
                        ((System.IDisposable)memoryStream).Dispose();
                    }
                }

                text = null;
                if (names.ContainsKey(array[0])) {
                    text = names[array[0]];
                }
            } else {
                // When any probed variant exists, the result is the name stored under key 3, not
                // the variant's own entry. So LookupName(17) returns names[3] even though 4113 has
                // its own entry.
                text = names[3];
            }
        }

        return text;
    }
    /// <summary>
    /// A null name makes ContainsKey throw ArgumentNullException.
    /// </summary>
    internal static System.Text.Encoding GetEncoding(string name) {
        // This is the default used when the name is not in the table.
        int codePage = 20127;
        if (encodings.ContainsKey(name)) {
            codePage = encodings[name];
        }

        // Encoding.GetEncoding throws for a code page the runtime does not provide; on .NET Core,
        // many code pages need a registered encoding provider first.
        return System.Text.Encoding.GetEncoding(codePage);
    }
    /// <summary>
    /// Scans the names table linearly. Because some keys share a string, several keys can match,
    /// and the result is whichever one the enumeration meets first. A null name throws
    /// NullReferenceException, and a name with no match returns 3.
    /// </summary>
    public static int FindKeyByName(string name) {
        foreach (System.Collections.Generic.KeyValuePair<int, string> item in names) {
            if (name.Equals(item.Value)) {
                return item.Key;
            }
        }

        return 3;
    }
}
