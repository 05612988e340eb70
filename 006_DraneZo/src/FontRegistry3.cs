/// <summary>
/// Maps font descriptors (family, style, weight, variant) to registered font names, and maps those
/// names to loaded GuessGame fonts. It also resolves requests that have no exact registration.
/// Register and AddLoadedFont fill the two lookups. ResolveCore tries an exact name, then a stored
/// substitution, then LoadSystemFont. LoadSystemFont takes bytes from HashedFileIndex or a
/// FontConfiguration font and registers the result under a generated name. After that, ResolveCore
/// tries FindFallback, which searches nearby weights, the default style and one fixed family. Each
/// new substitution is stored and reported to the logger set by SetHandler, and GetInstance builds
/// cached GlyphMetrics on top of these maps.
/// </summary>
internal sealed class FontRegistry3 {
    /// <summary>
    /// Keyed like loadedFonts; holds each font that PromoteFont or GetFont has handed out,
    /// including the ones GetInstance and ToString look up.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, GuessGame> promotedFonts;

    private System.Collections.Generic.Dictionary<SymbolInfo, string> namesByDescriptor;

    /// <summary>
    /// Priority of each registered descriptor; Register fills it only until TryFreezeIndex sets it
    /// to null.
    /// </summary>
    private System.Collections.Generic.Dictionary<SymbolInfo, int> priorities;

    private System.Collections.Generic.Dictionary<string, GuessGame> loadedFonts;

    /// <summary>
    /// Built lazily by GetInstanceCache: descriptor, then a (first, second) pair, then one shared
    /// GlyphMetrics.
    /// </summary>
    private System.Collections.Generic.Dictionary<SymbolInfo, System.Collections.Generic.Dictionary<FontRegistry3.FontKey, GlyphMetrics>> instanceCache;

    private IErrorLogger logger;

    /// <summary>
    /// Requested descriptor mapped to the descriptor that served it; ResolveCore checks this only
    /// after the exact name lookup fails.
    /// </summary>
    private System.Collections.Generic.Dictionary<SymbolInfo, SymbolInfo> substitutions;

    /// <summary>
    /// Fonts made by FontConfiguration, keyed by normalized family plus FontStyle text; entries
    /// stay even when LoadSystemFont rejects the font.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, TextFont> fontCache = new();

    public FontRegistry3() {
        namesByDescriptor = new();
        priorities = new();
        loadedFonts = new();
        promotedFonts = new();
        substitutions = new();
    }

    /// <summary>
    /// AddLoadedFont passes the current logger to each font as it is added, so fonts added before
    /// this call never receive it.
    /// </summary>
    public void SetHandler(IErrorLogger handler) {
        logger = handler;
    }

    /// <summary>
    /// After this runs, Register stops computing priorities; the result tells whether
    /// GlyphMetrics.DefaultFont already has a name.
    /// </summary>
    public bool TryFreezeIndex() {
        priorities = null;
        return namesByDescriptor.ContainsKey(GlyphMetrics.DefaultFont);
    }

    /// <summary>
    /// One name gets two descriptors that differ only in variant, DefaultQuality and
    /// DefaultCharset, so a request with either variant finds it.
    /// </summary>
    public void RegisterFamily(string name, string family, string style, int weight) {
        Register(name, CreateDescriptor(family, style, weight, GlyphMetrics.DefaultQuality));
        Register(name, CreateDescriptor(family, style, weight, GlyphMetrics.DefaultCharset));
    }

    public void RegisterFamilies(string name, string[] families, string style, int weight) {
        for (var i = 0; i < families.Length; i++) {
            RegisterFamily(name, families[i], style, weight);
        }
    }

    /// <summary>
    /// Dictionary.Add throws if an equal descriptor is already registered, so each descriptor maps
    /// to exactly one name.
    /// </summary>
    public void Register(string name, SymbolInfo descriptor) {
        namesByDescriptor.Add(descriptor, name);
        if (priorities != null) {
            var priority = descriptor.Priority();
            priorities.Add(descriptor, priority);
        }
    }

    public void AddLoadedFont(string name, ITextProvider font) {
        if (font is GuessGame) {
            var source = (GuessGame)font;
            source.SetListener(logger);
        }

        loadedFonts.Add(name, (GuessGame)font);
    }

    /// <summary>
    /// Returns the requested descriptor itself when an exact name exists or LoadSystemFont
    /// registers one; returns another descriptor only through the substitution cache or
    /// FindFallback; returns null when nothing fits.
    /// </summary>
    private SymbolInfo ResolveCore(string family, string style, int weight, int variant, bool useFallback) {
        var requested = CreateDescriptor(family, style, weight, variant);
        var resolved = requested;
        var name = GetName(resolved);
        if (name == null) {
            // The cache is keyed only by the requested descriptor, whatever useFallback was, so a
            // stored answer also skips LoadSystemFont on later calls.
            if (substitutions.ContainsKey(resolved)) {
                return substitutions[resolved];
            }

            name = LoadSystemFont(resolved);
        }

        if (name == null) {
            resolved = FindFallback(family, style, weight, variant, requested, useFallback);
        }

        if (resolved != null) {
            // Only a FindFallback result differs by reference from requested, so only those
            // results are stored and reported.
            if (!ReferenceEquals(resolved, requested)) {
                if (!substitutions.ContainsKey(requested)) {
                    substitutions.Add(requested, resolved);
                }

                // Later requests for the same descriptor return at the cache check, so each
                // substitution is reported once.
                NotifySubstitution(requested, resolved);
            }

            return resolved;
        }

        return null;
    }

    /// <summary>
    /// Lowercases the input first. Names starting with one prefix get null, six exact names get
    /// fixed fallbacks, and any other name containing a space drops its last word, e.g. "abc def
    /// ghi" gives "abc def"; a single word gives null.
    /// </summary>
    private string GetFallbackFamily(string family) {
        string fallback = null;
        family = family.ToLower(System.Globalization.CultureInfo.InvariantCulture);
        if (family.StartsWith(StringDecoder2.GetString(1580691066))) {
            return null;
        }

        if (family == StringDecoder2.GetString(1580665639)) {
            fallback = StringDecoder2.GetString(1580728209);
        }
        else if (family == StringDecoder2.GetString(1580411695)) {
            fallback = StringDecoder2.GetString(1580462996);
        }
        else if (family == StringDecoder2.GetString(1580651853)) {
            fallback = StringDecoder2.GetString(1580463013);
        }
        else if (family == StringDecoder2.GetString(1579544684)) {
            fallback = StringDecoder2.GetString(1580463032);
        }
        else if (family == StringDecoder2.GetString(1580665812)) {
            fallback = StringDecoder2.GetString(1580727886);
        }
        else if (family == StringDecoder2.GetString(1579544675)) {
            fallback = StringDecoder2.GetString(1580462664);
        }
        else {
            var index = family.LastIndexOf(' ');
            if (index >= 0) {
                fallback = family.Substring(0, index);
            }
        }

        return fallback;
    }

    /// <summary>
    /// Swaps five exact lowercased aliases for fixed names; any other family comes back lowercased,
    /// e.g. "Abc Def" gives "abc def".
    /// </summary>
    private string NormalizeFamily(string family) {
        string normalized = null;
        family = family.ToLower(System.Globalization.CultureInfo.InvariantCulture);
        if (family == StringDecoder2.GetString(1580367477)) {
            normalized = StringDecoder2.GetString(1580224417);
        }
        else if (family == StringDecoder2.GetString(1580462580)) {
            normalized = StringDecoder2.GetString(1580728209);
        }
        else if (family == StringDecoder2.GetString(1580249633)) {
            normalized = StringDecoder2.GetString(1579544695);
        }
        else if (family == StringDecoder2.GetString(1580249655)) {
            normalized = StringDecoder2.GetString(1579544579);
        }
        else if (family == StringDecoder2.GetString(1580249797)) {
            normalized = StringDecoder2.GetString(1580498014);
        }
        else {
            normalized = family;
        }

        return normalized;
    }

    /// <summary>
    /// Returns null when the system supplies a different family; otherwise registers the descriptor
    /// under a new generated name and returns that name.
    /// </summary>
    private string LoadSystemFont(SymbolInfo descriptor) {
        string style;
        string family = descriptor.Name();
        var fontStyle = default(System.Drawing.FontStyle);
        var weight = descriptor.Start();
        style = descriptor.Alias();
        // Weight 700 or more sets Bold, e.g. 600 stays regular and 700 is bold; either of two
        // style strings adds Italic.
        if (weight >= 700) {
            fontStyle |= System.Drawing.FontStyle.Bold;
        }

        if (style == StringDecoder2.GetString(1580697696) || style == StringDecoder2.GetString(1580669411)) {
            fontStyle |= System.Drawing.FontStyle.Italic;
        }

        family = NormalizeFamily(family);
        TextFont font;
        // The index is searched with the normalized family but with the style and weight taken
        // from the descriptor.
        var data = HashedFileIndex.GetInstance().FindEntryData(family, style, weight);
        if (data != null) {
            font = new TextFont(1f, fontStyle, data);
        }
        else {
            var fallback = GetFallbackFamily(family);
            // The key is the family followed by the FontStyle text, e.g. family "abc" with Bold
            // and Italic gives "abcBold, Italic", and with neither flag gives "abcRegular".
            System.Text.StringBuilder key = new(family);
            key.Append(fontStyle);
            if (!fontCache.TryGetValue(key.ToString(), out font)) {
                font = FontConfiguration.GetInstance().CreateFormat(family, 1f, fontStyle, fallback);
                fontCache.Add(key.ToString(), font);
            }

            // FontConfiguration may return another face; it is accepted only if its name matches
            // the family or the fallback, ignoring case.
            if (!StringUtilities.EqualsIgnoreCase(font.GetFontName(), family)) {
                if (fallback == null || !StringUtilities.EqualsIgnoreCase(font.GetFontName(), fallback)) {
                    return null;
                }
            }

            // The accepted font's bytes are stored in HashedFileIndex under the same family, style
            // and weight that FindEntryData used; exceptions from ReplaceEntry are swallowed.
            using (var stream = font.GetFont().GetSession().__nca85de61dbd5f0b7cc04b3a5()) {
                if (stream is System.IO.FileStream fileStream) {
                    // Rewinds first so the whole file is read, not just the part after the current
                    // position.
                    fileStream.Seek(0, System.IO.SeekOrigin.Begin);
                    byte[] bytes = UtilityHelpers.ReadAllBytes(fileStream);
                    try {
                        HashedFileIndex.GetInstance().ReplaceEntry(family, style, weight, bytes);
                    }
                    catch { }
                }
                else {
                    // A stream that is not a FileStream is cast to MemoryStream; ToArray copies
                    // the whole buffer whatever the position, so no seek is needed.
                    byte[] bytes = ((System.IO.MemoryStream)stream).ToArray();
                    try {
                        HashedFileIndex.GetInstance().ReplaceEntry(family, style, weight, bytes);
                    }
                    catch { }
                }
            }
        }

        // The suffix is one more than the number of loaded fonts, e.g. 3 loaded fonts give suffix
        // 4; AddLoadedFont throws if that name already exists.
        var name = StringDecoder2.GetString(1580565794) + (loadedFonts.Count + 1);
        AddLoadedFont(name, new FontMetricsProvider(font, family));
        Register(name, descriptor);
        return name;
    }

    /// <summary>
    /// Tries the nearest weight first. When useFallback is true it then tries the default style at
    /// the same weight, then the default style at the nearest weight, and finally one fixed family.
    /// </summary>
    private SymbolInfo FindFallback(string family, string style, int weight, int variant, SymbolInfo requested, bool useFallback) {
        string name = null;
        SymbolInfo candidate;
        // Runs only when family differs from requested.Name(), as in the recursive call with the
        // fixed family.
        if (!family.Equals(requested.Name())) {
            candidate = CreateDescriptor(family, style, weight, variant);
            name = GetName(candidate);
            if (name != null) {
                return candidate;
            }
        }

        // Without useFallback this is the last attempt, so a miss here returns null.
        candidate = FindNearestWeight(family, style, weight, variant);
        if (candidate != null) {
            name = GetName(candidate);
        }

        if (!useFallback && name == null) {
            return null;
        }

        if (name == null && style != GlyphMetrics.DefaultFontName) {
            candidate = CreateDescriptor(family, GlyphMetrics.DefaultFontName, weight, variant);
            name = GetName(candidate);
        }

        if (name == null && style != GlyphMetrics.DefaultFontName) {
            candidate = FindNearestWeight(family, GlyphMetrics.DefaultFontName, weight, variant);
            if (candidate != null) {
                name = GetName(candidate);
            }
        }

        // The retry uses useFallback false, so it stops after its own nearest-weight step and the
        // recursion goes only one level deep.
        if (name == null) {
            return FindFallback(StringDecoder2.GetString(1580680687), style, weight, variant, requested, false);
        }

        if (candidate == null && name == null) {
            candidate = GlyphMetrics.DefaultFont;
            name = GetName(candidate);
        }

        if (name != null) {
            return candidate;
        }

        return null;
    }

    /// <summary>
    /// The indexer throws KeyNotFoundException for a name that has no loaded font.
    /// </summary>
    public void PromoteFont(string name) {
        this.promotedFonts[name] = loadedFonts[name];
    }

    private System.Collections.Generic.Dictionary<SymbolInfo, System.Collections.Generic.Dictionary<FontRegistry3.FontKey, GlyphMetrics>> GetInstanceCache() {
        if (instanceCache == null) {
            instanceCache = new System.Collections.Generic.Dictionary<SymbolInfo, System.Collections.Generic.Dictionary<FontRegistry3.FontKey, GlyphMetrics>>();
        }

        return instanceCache;
    }

    /// <summary>
    /// Repeated calls with the same descriptor and pair return the same object. On a miss, the
    /// descriptor must already map to a loaded font name, because PromoteFont and GetFont index
    /// loadedFonts with that name.
    /// </summary>
    public GlyphMetrics GetInstance(SymbolInfo descriptor, int first, int second) {
        if (!GetInstanceCache().TryGetValue(descriptor, out var instances)) {
            instances = new System.Collections.Generic.Dictionary<FontRegistry3.FontKey, GlyphMetrics>();
            GetInstanceCache().Add(descriptor, instances);
        }

        FontRegistry3.FontKey key = new FontRegistry3.FontKey(first, second);
        if (!instances.TryGetValue(key, out var metrics)) {
            var name = GetName(descriptor);
            PromoteFont(name);
            var font = GetFont(name);
            metrics = new GlyphMetrics(name, descriptor, font, first, second);
            instances.Add(key, metrics);
        }

        return metrics;
    }

    /// <summary>
    /// The last parameter is never read; a single family goes straight to the pass that allows
    /// fallbacks.
    /// </summary>
    public SymbolInfo Resolve(string family, string style, int weight, int variant, int unused) {
        return ResolveCore(family, style, weight, variant, true);
    }

    /// <summary>
    /// Keeps the order of families and skips the ones that resolve to null.
    /// </summary>
    private System.Collections.Generic.List<SymbolInfo> ResolveCore(string[] families, string style, int weight, int variant, bool useFallback) {
        System.Collections.Generic.List<SymbolInfo> result = new();
        SymbolInfo resolved = null;
        for (var i = 0; i < families.Length; i++) {
            resolved = ResolveCore(families[i], style, weight, variant, useFallback);
            if (resolved != null) {
                result.Add(resolved);
            }
        }

        return result;
    }

    public SymbolInfo[] Resolve(string[] families, string style, int weight, int variant) {
        if (families.Length == 0) {
            families = [
                StringDecoder2.GetString(1580463081)
            ];
        }

        // Matches found without fallbacks win over fallback matches. E.g. if family A resolves
        // only through the default style and family B has a nearby weight, the result is just B's
        // descriptor and the second pass never runs.
        var result = ResolveCore(families, style, weight, variant, false);
        if (result.Count == 0) {
            result = ResolveCore(families, style, weight, variant, true);
        }

        if (result.Count == 0) {
            System.Text.StringBuilder builder = new();
            for (int i = 0, count = families.Length; i < count; i++) {
                if (i > 0) {
                    builder.Append(StringDecoder2.GetString(1580704150));
                }

                builder.Append(families[i]);
            }

            // The message lists all requested families joined by a separator.
            throw new System.InvalidOperationException(StringDecoder2.GetString(1579544593) + builder.ToString());
        }

        return result.ToArray();
    }

    private void NotifySubstitution(SymbolInfo requested, SymbolInfo resolved) {
        if (this.logger != null) {
            this.logger.LogEntry(this, requested, resolved);
        }
    }

    public void NotifyMissing(string name) {
        if (logger != null) {
            logger.LogTrace(this, name);
        }
    }

    /// <summary>
    /// Searches in 100 steps and returns the first registered descriptor it finds, or null if none
    /// is registered.
    /// </summary>
    public SymbolInfo FindNearestWeight(string family, string style, int weight, int variant) {
        SymbolInfo candidate = null;
        string name = null;
        var current = weight;
        // Below 400, it tries lighter weights first and then heavier ones up to 400, e.g. 300
        // tries 200, 100, then 400.
        if (current < 400) {
            while (name == null && current > 100) {
                current -= 100;
                candidate = CreateDescriptor(family, style, current, variant);
                name = GetName(candidate);
            }

            current = weight;
            while (name == null && current < 400) {
                current += 100;
                candidate = CreateDescriptor(family, style, current, variant);
                name = GetName(candidate);
            }
        }
        else if (current == 400 || current == 500) {
            candidate = CreateDescriptor(family, style, 400, variant);
            name = GetName(candidate);
        }
        else if (current > 500) {
            while (name == null && current < 1000) {
                current += 100;
                candidate = CreateDescriptor(family, style, current, variant);
                name = GetName(candidate);
            }

            current = weight;
            while (name == null && current > 400) {
                current -= 100;
                candidate = CreateDescriptor(family, style, current, variant);
                name = GetName(candidate);
            }
        }

        // Also covers weights between 400 and 500, such as 450, which no branch above handles.
        if (name == null && weight != 400) {
            candidate = CreateDescriptor(family, style, 400, variant);
            name = GetName(candidate);
        }

        if (name != null) {
            return candidate;
        }

        return null;
    }

    public bool Contains(string family, string style, int weight, int variant) {
        return namesByDescriptor.ContainsKey(CreateDescriptor(family, style, weight, variant));
    }

    public string GetName(SymbolInfo descriptor) {
        if (!namesByDescriptor.ContainsKey(descriptor)) {
            return null;
        }

        return namesByDescriptor[descriptor];
    }

    public static SymbolInfo CreateDescriptor(string family, string style, int weight, int variant) {
        return new SymbolInfo(family, style, weight, variant);
    }

    public System.Collections.Generic.Dictionary<string, GuessGame> GetLoadedFonts() {
        return loadedFonts;
    }

    public System.Collections.Generic.Dictionary<SymbolInfo, string> GetNamesByDescriptor() {
        return this.namesByDescriptor;
    }

    public System.Collections.Generic.Dictionary<string, GuessGame> GetPromotedFonts() {
        return promotedFonts;
    }

    /// <summary>
    /// Every lookup here also marks the font as promoted; an unknown name throws
    /// KeyNotFoundException.
    /// </summary>
    public ITextProvider GetFont(string name) {
        GuessGame font = loadedFonts[name];
        promotedFonts[name] = font;
        return font;
    }

    /// <summary>
    /// Linear scan over all registrations, comparing names ordinally and with case.
    /// </summary>
    public System.Collections.Generic.List<SymbolInfo> FindByName(string name) {
        SymbolInfo descriptor;
        System.Collections.Generic.List<SymbolInfo> result = new();
        foreach (var entry in namesByDescriptor) {
            descriptor = entry.Key;
            if (!name.Equals(entry.Value)) {
                continue;
            }

            result.Add(descriptor);
        }

        return result;
    }

    public SymbolInfo FindFirst(string name) {
        var descriptors = FindByName(name);
        if (descriptors.Count > 0) {
            // The order comes from SymbolInfo's default comparison; the first element after
            // sorting is returned.
            descriptors.Sort();
            return descriptors[0];
        }

        return null;
    }

    public string GetFirstStyle(string name) {
        var descriptor = FindFirst(name);
        if (descriptor != null) {
            return descriptor.Alias();
        }

        // Empty string when the name has no descriptors, as GetFirstWeight returns 0.
        return string.Empty;
    }

    public int GetFirstWeight(string name) {
        var descriptor = FindFirst(name);
        if (descriptor != null) {
            return descriptor.Start();
        }

        return 0;
    }

    public void PrintToConsole() {
        System.Console.Out.WriteLine(this);
    }

    /// <summary>
    /// Calls GetFont for every registered name, so building this text marks every font as promoted.
    /// Lines are sorted with the default string comparer before they are joined.
    /// </summary>
    public override string ToString() {
        System.Text.StringBuilder builder;
        SymbolInfo descriptor;
        System.Collections.Generic.List<string> lines = [];
        foreach (var key in namesByDescriptor.Keys) {
            descriptor = key;
            var name = GetName(descriptor);
            var font = GetFont(name);
            lines.Add(descriptor + StringDecoder2.GetString(1579635205) + name + StringDecoder2.GetString(1579635205) + font.__n7f608efe64cefa7b4fc1efc8() + StringDecoder2.GetString(1580706464));
        }

        lines.Sort();
        builder = new System.Text.StringBuilder();
        foreach (var line in lines) {
            builder.Append(line);
        }

        return builder.ToString();
    }


    /// <summary>
    /// Value key for the inner level of instanceCache, so two keys built from the same pair find
    /// the same GlyphMetrics.
    /// </summary>
    private sealed class FontKey {
        private readonly int first;

        private readonly int second;

        public FontKey(int first, int second) {
            this.first = first;
            this.second = second;
        }

        public override bool Equals(object obj) {
            var candidate = obj as FontKey;
            FontKey other;
            if (candidate == null) {
                return false;
            }

            other = candidate;

            // FontKey has no == overload, so this is a reference check that skips the field
            // comparison.
            if (this == other) {
                return true;
            }

            // Equality compares both ints, so (0,37) and (1,0) are distinct keys even though both
            // hash to 23310.
            return other.first == first && other.second == second;
        }

        /// <summary>
        /// E.g. (2, 3): 37*17 = 629, plus 2 is 631, times 37 is 23347, plus 3 is 23350.
        /// </summary>
        public override int GetHashCode() {
            var hash = 17;
            hash = 37 * hash + first.GetHashCode();
            hash = 37 * hash + second.GetHashCode();
            return hash;
        }
    }
}
