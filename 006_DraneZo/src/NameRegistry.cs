/// <summary>
/// Maps registered names to lists of font hosts kept in a bounded cache, and finds a font by name,
/// by PostScript name or, for an empty name, the first one registered.
/// </summary>
internal sealed class NameRegistry {
    private readonly ResourceRegistry.BoundedCache<string, System.Collections.Generic.List<IFontHost>> fontsByName = new ResourceRegistry.BoundedCache<string, System.Collections.Generic.List<IFontHost>>();

    public NameRegistry() {
    }

    public void Add(string name, IFontHost font) {
        // A known name gets the font appended under a lock, and a font already in the list is
        // ignored; an unknown name gets a new one-element list.
        if (fontsByName.TryGetValue (name, out System.Collections.Generic.List<IFontHost> fonts)) {

            lock (fontsByName) {
                if (fonts.Contains (font)) {
                    return;
                }

                fonts.Add (font);
                return;
            }
        }

        fontsByName.Add (name, new System.Collections.Generic.List<IFontHost>() {font});
    }

    public IFontHost Find(string name) {
        // A null or empty name returns the first font of whichever key the cache enumerates first,
        // or null when it holds nothing.
        if (string.IsNullOrEmpty (name)) {

            using (System.Collections.Generic.IEnumerator<string> keys = fontsByName.GetEntries ().GetKeys ().GetEnumerator ()) {
                if (keys.MoveNext () && fontsByName.TryGetValue (keys.Current, out System.Collections.Generic.List<IFontHost> first)) {
                    return first[0];
                }
            }

            return null;
        }

        if (fontsByName.TryGetValue (name, out System.Collections.Generic.List<IFontHost> fonts)) {
            return fonts[0];
        }

        // With no exact key match, every registered font is scanned for an equal PostScript name.
        lock (fontsByName) {
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.List<IFontHost>> entry in fontsByName.GetEntries ()) {
                foreach (IFontHost font in entry.Value) {
                    if (font.GetPostScriptName () == name) {
                        return font;
                    }
                }
            }
        }

        return null;
    }

    public void ParseSuffix(string name, out string suffix) {
        suffix = name;
        // Strips a prefix of six capitals and a hyphen: "ABCDEF-Arial" gives "Arial", while a
        // non-capital within the first six characters or no hyphen at index 6 leaves the name
        // unchanged.
        if (name.Length > 6) {
            for (int index = 0; index <= 6; index++) {
                if (index == 6 && name[index] == '-') {
                    suffix = name.Substring (index + 1, name.Length - index - 1);
                    break;
                }

                if (!char.IsUpper (name[index])) {
                    break;
                }
            }
        }
    }

    public void Clear() {
        fontsByName.Clear ();
    }
}
