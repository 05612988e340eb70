/*
 * Loads font objects by name and caches them in four maps, one per kind, and finds font files on
 * disk through a static index built once from the system font directories. Lookup, Find and
 * Resolve each check the cache for their own kind, load the font through FontLoader on a miss, and
 * store the result with Set, which picks the map from the font's runtime type. If a name is not an
 * existing file, FindFontFile maps it to a path by normalizing the name, choosing the index entry
 * whose marks agree, and falling back to the first entry. The index is static, so all instances
 * share it, and it is built on the first GetEntries call.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FontResolver : IKeyedStore {
    private readonly INodeBase fontResources;
    /// <summary>
    /// Because this field is static, every instance shares one map from normalized family names to
    /// lists of (full face name, file path) pairs.
    /// </summary>
    private static AttributeMap<string, List<KeyValuePair<string, string>>> fontIndex;

    /// <summary>
    /// Fonts are cached under the name the caller passed in, and Set uses each font's runtime type
    /// to decide which of these maps it goes into.
    /// </summary>
    private readonly AttributeMap<string, IElementStyle2> sourceFonts = new AttributeMap<string, IElementStyle2>();
    private readonly AttributeMap<string, IElementStyle2> namedFonts = new AttributeMap<string, IElementStyle2>();
    private readonly AttributeMap<string, IElementStyle2> trueTypeFonts = new AttributeMap<string, IElementStyle2>();
    private readonly AttributeMap<string, IElementStyle2> fileFonts = new AttributeMap<string, IElementStyle2>();

    public FontResolver(INodeBase fontResources) {
        if (fontResources == null)
            throw new ArgumentNullException(StringTable.bcuv(516457308));
        this.fontResources = fontResources;
    }

    /// <summary>
    /// Returns a face for only two extensions. For the first one, it does so only when the path
    /// came from the index, so an existing file with that extension, or a file with any other
    /// extension, yields null. A name that is neither an existing file nor in the index makes
    /// FindFontFile throw.
    /// </summary>
    public IFontFace2 Locate(string fontFileName) {
        string text;
        if (File.Exists(fontFileName))
            text = fontFileName;
        else
            text = this.FindFontFile(fontFileName);
        string extension = Path.GetExtension(text);

        if (extension.ToLower() == (StringTable.bcuv(516538186))) {
            if (text != fontFileName) {
                return FontLoader.aptj(text, fontFileName);
            }
        }

        if (extension.ToLower() == (StringTable.bcuv(516006762))) {
            return FontLoader.aptk(text);
        }

        return null;
    }

    public AttributeMap<string, List<KeyValuePair<string, string>>> GetEntries() {
        if (fontIndex == null) {
            BuildIndex();
        }

        return fontIndex;
    }

    /// <summary>
    /// The first font stored under a name in a map is kept, and later calls with the same name
    /// leave it in place. A font that is none of the handled types raises ArgumentException.
    /// </summary>
    public void Set(string name, IElementStyle2 font) {
        AttributeMap<string, IElementStyle2> source;

        if ((font is sel) || (font is lmh)) {
            source = this.sourceFonts;
        } else if (font is jhi) {
            source = this.fileFonts;
        } else {
            if (!(font is ContextResult)) {
                throw new ArgumentException(StringTable.bcuv(516457377));
            }
            source = this.trueTypeFonts;
        }

        if (!source.ContainsKey(name)) {
            source.Add(name, font);
        }
    }

    /// <summary>
    /// An unknown kind raises ArgumentOutOfRangeException instead of returning false.
    /// </summary>
    public bool ContainsKind(string name, FontKind fontType) {
        switch (fontType) {
            case FontKind.Source:
                return this.sourceFonts.ContainsKey(name);
            case FontKind.Named:
                return this.namedFonts.ContainsKey(name);
            case FontKind.File:
                return this.fileFonts.ContainsKey(name);
            case FontKind.TrueType:
                return this.trueTypeFonts.ContainsKey(name);
            default:
                throw new ArgumentOutOfRangeException(StringTable.bcuv(516457401));
        }
    }

    public bool Contains(string name) {
        if (!this.sourceFonts.ContainsKey(name) && !this.namedFonts.ContainsKey(name) && !this.fileFonts.ContainsKey(name)) {
            return this.trueTypeFonts.ContainsKey(name);
        }
        return true;
    }

    /// <summary>
    /// Reads the map directly by key, so callers check ContainsKind first, as Get, Lookup, Find and
    /// Resolve all do.
    /// </summary>
    public IElementStyle2 GetOrDefault(string name, FontKind fontType) {
        switch (fontType) {
            case FontKind.Source:
                return this.sourceFonts[name];
            case FontKind.Named:
                return this.namedFonts[name];
            case FontKind.File:
                return this.fileFonts[name];
            case FontKind.TrueType:
                return this.trueTypeFonts[name];
            default:
                throw new ArgumentOutOfRangeException(StringTable.bcuv(516457358));
        }
    }

    /// <summary>
    /// Searches the Source, File and TrueType maps in that order and never consults the Named map.
    /// If all three miss, it returns null.
    /// </summary>
    public IElementStyle2 Get(string name) {
        if (this.ContainsKind(name, FontKind.Source)) {
            return this.GetOrDefault(name, FontKind.Source);
        }

        if (this.ContainsKind(name, FontKind.File)) {
            return this.GetOrDefault(name, FontKind.File);
        }

        if (this.ContainsKind(name, FontKind.TrueType)) {
            return this.GetOrDefault(name, FontKind.TrueType);
        }

        return null;
    }

    /// <summary>
    /// Both the cache check and Set use the caller's name rather than the resolved path, so one
    /// file reached through two different names is loaded twice.
    /// </summary>
    public IElementStyle2 Lookup(string fontFileName) {
        if (this.ContainsKind(fontFileName, FontKind.File)) {
            return this.GetOrDefault(fontFileName, FontKind.File);
        }

        string text;
        if (File.Exists(fontFileName))
            text = fontFileName;
        else 
            text = this.FindFontFile(fontFileName);
        IElementStyle2 font = FontLoader.aptt(this.fontResources, text);
        this.Set(fontFileName, font);
        return font;
    }

    public IElementStyle2 Find(string fontFileName) {
        if (this.ContainsKind(fontFileName, FontKind.TrueType)) {
            return this.GetOrDefault(fontFileName, FontKind.TrueType);
        }

        string text;
        if (File.Exists(fontFileName))
            text = fontFileName;
        else
            text = this.FindFontFile(fontFileName);
        // The file is always opened as a TrueType program, whatever its extension.
        IFontFace2 face = EventArgsA.fvpu(
            new FontInfo(FontProgramType.TTF, new FileData(new FileInfo(text))));
        IElementStyle2 font = FontLoader.apts(FontLoader.aptr(this.fontResources, face));
        this.Set(fontFileName, font);
        return font;
    }

    public IElementStyle2 Resolve(FontSourceRecord supplier) {
        // NameResolver.guln derives the cache key from the supplier record, so suppliers that
        // yield the same key share one loaded font.
        String fontKey = NameResolver.guln(supplier);
        if (this.ContainsKind(fontKey, FontKind.Source)) {
            return this.GetOrDefault(fontKey, FontKind.Source);
        }

        IElementStyle2 font = FontLoader.aptg(this.fontResources, supplier);
        this.Set(fontKey, font);
        return font;
    }

    private String FindFontFile(string fontName) {
        string fontKey = NormalizeName(fontName);
        List<KeyValuePair<string, string>> list = this.GetEntries()[fontKey];

        if (list == null)
            throw new ArgumentException(StringTable.bcuv(516457363));

        // An entry matches when it agrees with the requested name on both marks that
        // AngleHelper.gdvn tests, the one stored in isItalic and the one stored in isBold. For
        // example, a request carrying only the isBold mark, checked against entries with no mark,
        // with that mark, and with both marks, picks the second entry. Checked against entries
        // with no mark and with only the isItalic mark, nothing matches and list[0] is used.
        bool isItalic = AngleHelper.gdvn(fontName, StringTable.bcuv(515973613));
        bool isBold = AngleHelper.gdvn(fontName, StringTable.bcuv(516137006));
        bool keyItalic;
        bool keyBold;

        var pair = new KeyValuePair<string, string>();
        for (int i = 0; i < list.Count; i++) {
            KeyValuePair<string, string> entry = list[i];
            string key = entry.Key;
            keyBold = AngleHelper.gdvn(key, StringTable.bcuv(516137006));
            keyItalic = AngleHelper.gdvn(key, StringTable.bcuv(515973613));

            if ((isItalic && keyItalic) || (!isItalic && !keyItalic)) {
                if ((isBold && keyBold) || (!isBold && !keyBold)) {
                    pair = entry;
                    break;
                }
            }
        }

        // A default KeyValuePair has a null Value, so when no entry matches, the first entry is
        // used. Every list that BuildIndex creates holds at least one pair, so list[0] always
        // exists.
        if (pair.Value == null) {
            pair = list[0];
        }

        return pair.Value;
    }

    private static void BuildIndex() {
        if (fontIndex != null) {
            return;
        }
        
        AttributeMap<string, string> dictionary = new AttributeMap<string, string>();
        
        foreach (string directoryPath in FontDirectories.ahua) {
            if (!Directory.Exists(directoryPath))
            {
                continue;
            }
            // Two patterns per directory: files2 entries are each read as one TTF face, files
            // entries are scanned for several faces. The first path seen for a full name wins,
            // following directory order and then files2 before files. Faces that fail to read are
            // skipped, as are files entries whose scanner construction or GetShapes fails.
            string[] files = Directory.GetFiles(directoryPath, (StringTable.bcuv(516457451)));
            string[] files2 = Directory.GetFiles(directoryPath, (StringTable.bcuv(516457471)));
            for (int i = 0; i < files2.Length; i++) {
                try {
                    EventArgsA face = EventArgsA.fvpu(new FontInfo(FontProgramType.TTF, new FileContentSource(files2[i])));
                    if (!dictionary.ContainsKey(face.GetFullName())) {
                        dictionary.Add(face.GetFullName(), files2[i]);
                    }
                } catch (Exception) {
                }
            }
            for (int j = 0; j < files.Length; j++) {
                FontInfo[] array;
                try {
                    IShapeProvider scanner = new FontFileScanner(new FileContentSource(files[j]));
                    array = scanner.GetShapes();
                } catch (Exception) {
                    continue;
                }
                for (int k = 0; k < array.Length; k++) {
                    try {
                        EventArgsA face2 = EventArgsA.fvpu(array[k]);
                        if (!dictionary.ContainsKey(face2.GetFullName())) {
                            dictionary.Add(face2.GetFullName(), files[j]);
                        }
                    } catch (Exception) {
                    }
                }
            }
        }

        // Groups the full names by NormalizeName, so faces that differ only in the removed
        // substrings share one list. Each item keeps its full name so FindFontFile can check its
        // marks.
        fontIndex = new AttributeMap<string, List<KeyValuePair<string, string>>>();
        foreach (KeyValuePair<string, string> keyValuePair in dictionary) {
            string fontKey = NormalizeName(keyValuePair.Key);
            List<KeyValuePair<string, string>> list;
            if (!fontIndex.ContainsKey(fontKey)) {
                list = new List<KeyValuePair<string, string>>();
                fontIndex.Add(fontKey, list);
            } else {
                list = fontIndex[fontKey];
            }
            list.Add(keyValuePair);
        }
    }

    /// <summary>
    /// Removes four fixed substrings wherever they occur in the name, the first two being the marks
    /// FindFontFile tests, and then trims trailing spaces only, so spaces inside the name stay in
    /// the key.
    /// </summary>
    private static string NormalizeName(string fontName) {
        return fontName.Replace(StringTable.bcuv(516137006), string.Empty)
                .Replace(StringTable.bcuv(515973613), string.Empty).Replace(StringTable.bcuv(515998045),
                        string.Empty).Replace(StringTable.bcuv(516006230), string.Empty)
                .TrimEnd(' ');
    }
}
