internal sealed class RangeHeader : NumberFormatterBase {
    /// <summary>
    /// Holds the same pattern string that Parse compiles in range mode. Group 1 carries the start
    /// number and group 2, when the pattern has one, the end number.
    /// </summary>
    public static readonly System.Text.RegularExpressions.Regex ValuePattern = new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1581198271));

    private int number;
    private bool isRange;
    /// <summary>
    /// A value of -1 means no end number has been parsed, and Accept skips it. ToString still
    /// prints the -1 when range mode is on and nothing was parsed.
    /// </summary>
    private int endNumber = -1;

    public RangeHeader() { }

    /// <summary>
    /// The flag picks how Parse reads its text: with the regular expression in range mode, or by
    /// trimming fixed characters otherwise. It cannot be changed after construction.
    /// </summary>
    public RangeHeader(bool isRange) {
        this.isRange = isRange;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return StringDecoder2.GetString(1581197928);
    }

    public int GetNumber() {
        return this.number;
    }

    public void SetNumber(int value) {
        this.number = value;
    }

    /// <summary>
    /// Always returns 0, whatever happens. In range mode, text that fails the pattern leaves both
    /// numbers as they were. Match.Groups.Count reflects the pattern's group count, not whether
    /// group 2 took part in this match. An unmatched group 2 has an empty Value, so ParseNumber
    /// turns it into 0.
    /// </summary>
    public override int Parse(string text) {
        if (this.isRange) {
            System.Text.RegularExpressions.Match match = new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1581198271)).Match(text);
            if (!match.Success) {
                return 0;
            }
            string part = match.Groups[1].Value;
            this.number = this.ParseNumber(part);
            if (match.Groups.Count > 2) {
                part = match.Groups[2].Value;
                this.endNumber = this.ParseNumber(part);
            }
        } else {
            // Drops the first two characters and the last one. For "ab123c" (length 6) this is
            // Substring(2, 3), giving "123". Text shorter than three characters makes Substring
            // throw ArgumentOutOfRangeException.
            string inner = text.Substring(2, text.Length - 1 - 2);
            this.number = this.ParseNumber(inner);
        }

        return 0;
    }

    /// <summary>
    /// An empty string maps to 0, so an optional group that captured nothing still yields a number.
    /// Anything else goes to int.Parse, which throws FormatException for non-digits and
    /// OverflowException outside the int range.
    /// </summary>
    private int ParseNumber(string text) {
        int value;
        if (text.Length == 0) {
            value = 0;
        } else {
            value = int.Parse(text);
        }

        return value;
    }

    public override void Accept(IGraphicsContext3 context) {
        // The start number is passed on only when it is a multiple of 90. So 0, 90, 180, 270 and
        // -90 pass, while 45 is silently ignored. The default 0 also passes, so an unparsed header
        // still calls SetPrecision(0).
        if (this.number % 90 == 0) {
            context.SetPrecision(this.number);
        }

        // The end number has no multiple-of-90 check. It is sent after the start number, so a
        // range can produce two SetPrecision calls in that order.
        if (this.isRange && this.endNumber != -1) {
            context.SetPrecision(this.endNumber);
        }
    }

    public override string ToString() {
        // In range mode the placeholder is replaced by "start", a separator, and "end". Otherwise
        // it is replaced by the start number alone.
        if (this.isRange) {
            return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197922).Replace(StringDecoder2.GetString(1580711850), this.number.ToString() + StringDecoder2.GetString(1580716535) + this.endNumber.ToString());
        }

        return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197922).Replace(StringDecoder2.GetString(1580711850), this.number.ToString());
    }
}

internal sealed class StringList : Pair6 {
    private string[] segments;

    public StringList(string[] segments) : base(1, 13) {
        this.segments = segments;
    }

    public string[] GetSegments() {
        return this.segments;
    }

    /// <summary>
    /// Reads records until the stream reports its end. Each record is an Int32 character count
    /// followed by that many characters. A count of 0 yields an empty string, and an empty stream
    /// yields an empty array.
    /// </summary>
    public static StringList ReadStrings(ReaderStream reader) {
        System.Collections.Generic.List<string> strings = new System.Collections.Generic.List<string>();
        while (!reader.IsAtEnd()) {
            int length = reader.ReadInt32();
            // A negative count cannot describe a string, so the data is rejected before any
            // characters are consumed.
            if (length < 0) {
                throw new System.IO.InvalidDataException();
            }

            System.Text.StringBuilder chars = new System.Text.StringBuilder();
            for (int i = 0; i < length; i++) {
                // The end is checked before every character. A record cut short throws
                // EndOfStreamException instead of returning a partial string.
                if (reader.IsAtEnd()) {
                    throw new System.IO.EndOfStreamException();
                }

                chars.Append(reader.ReadChar());
            }

            strings.Add(chars.ToString());
        }

        return new StringList(strings.ToArray());
    }
}

internal sealed class EmptyNode2 : ConfigNode {
    internal override ConfigNode ParentNode() {
        // Each call builds a new instance rather than returning this. No parent object is shared
        // between calls.
        return new EmptyNode2();
    }

    internal static string GetDefaultName() {
        return StringDecoder2.GetString(1580919467);
    }

    internal override string GetName() {
        return GetDefaultName();
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLTextAreaElement")]
[Scope(ElementKind.Html)]
internal sealed class TextAreaElement : DomElement {
    private FormElement2 form;
    private bool valueInitialized;
    private string currentValue;

    [Tag("defaultValue")]
    public string DefaultValue {
        get {
            return this.TextContent;
        }

        set {
            // Takes a snapshot of the old default before replacing it, if Value has not yet been
            // read or set. Example: text "a", then DefaultValue = "b" before any read of Value.
            // Value still returns "a".
            this.EnsureValue();
            this.TextContent = value;
        }
    }

    /// <summary>
    /// Value is lazily seeded from DefaultValue exactly once. After valueInitialized is set,
    /// changes to DefaultValue no longer reach Value.
    /// </summary>
    private void EnsureValue() {
        if (this.valueInitialized) {
            return;
        }

        this.currentValue = this.DefaultValue;
        this.valueInitialized = true;
    }

    [Tag("accessKey")]
    public string AccessKey {
        get {
            return this.GetAttribute(Config2.CatalogKeys.CatalogKey013, string.Empty);
        }

        set {
            this.SetAttribute(Config2.CatalogKeys.CatalogKey013, value);
        }
    }

    /// <summary>
    /// Cols, Rows and TabIndex are write-only here: they store an attribute but expose no getter.
    /// </summary>
    [Tag("cols")]
    public int Cols {
        set {
            this.SetAttribute(Config2.CatalogKeys.CatalogKey051, value);
        }
    }

    [Tag("disabled")]
    public bool Disabled {
        get {
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey042);
        }

        set {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey042, value);
        }
    }

    [Tag("name")]
    public string Name {
        get {
            return this.GetAttribute(Config2.CatalogKeys.CatalogKey009, string.Empty);
        }

        set {
            this.SetAttribute(Config2.CatalogKeys.CatalogKey009, value);
        }
    }

    [Tag("readOnly")]
    public bool ReadOnly {
        get {
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey059);
        }

        set {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey059, value);
        }
    }

    [Tag("rows")]
    public int Rows {
        set {
            this.SetAttribute(Config2.CatalogKeys.CatalogKey052, value);
        }
    }

    [Tag("tabIndex")]
    public int TabIndex {
        set {
            this.SetAttribute(Config2.CatalogKeys.CatalogKey012, value);
        }
    }

    [Tag("type")]
    public string Type {
        get {
            // Returns a fixed decoded string rather than reading any attribute, so setting a type
            // attribute does not change it.
            return StringDecoder2.GetString(1580487073);
        }
    }

    [Tag("value")]
    public string Value {
        get {
            this.EnsureValue();
            return this.currentValue;
        }

        set {
            // Marks the value as initialized so a later EnsureValue does not overwrite it with the
            // default.
            this.currentValue = value;
            this.valueInitialized = true;
        }
    }

    [Tag("blur")]
    internal void Blur() { }

    [Tag("focus")]
    internal void Focus() { }

    [Tag("select")]
    internal void Select() { }
}

internal sealed class ChildSelector : NodeResolver2 {
    /// <summary>
    /// Picks a child by which marker substring the column name contains, testing the markers in a
    /// fixed order so the first hit wins. Missing positions fall back to lower indices. For the
    /// fourth marker, 4+ children give index 3, 2 or 3 children give index 1, and 1 child gives
    /// index 0.
    /// </summary>
    protected override Value2 ResolveFirstMatch(int index, Value2 node, ResolverNode resolver, ParseContext context) {
        string name = ColumnResolver.GetName(index);
        Value2 child = null;
        int count = node.GetChildren().Count;

        if (name.IndexOf(StringDecoder2.GetString(1579517236)) >= 0) {
            child = this.ChildAt(node, 0);
        } else if (name.IndexOf(StringDecoder2.GetString(1579517385)) >= 0) {
            child = this.ChildAt(node, count > 1 ? 1 : 0);
        } else if (name.IndexOf(StringDecoder2.GetString(1579517404)) >= 0) {
            child = this.ChildAt(node, count > 2 ? 2 : 0);
        } else if (name.IndexOf(StringDecoder2.GetString(1579517394)) >= 0) {
            child = this.ChildAt(node, count > 3 ? 3 : count > 1 ? 1 : 0);
        }

        if (child != null) {
            // Only a found child is passed to the resolver's alias step. A name with no marker
            // returns null directly.
            return resolver.ResolveAlias(context, child, null);
        }

        return child;
    }
}

internal static class StreamExtensions {
    /// <summary>
    /// Succeeds only if the current node is a T, and only then advances. On a mismatch the cursor
    /// stays where it was, so the caller can try another type.
    /// </summary>
    public static bool TryConsume<T>(this IStyleSource source, out T result) where T : TwoOperandNode {
        if (!source.TryRead<T>(out result)) {
            return false;
        }

        source.MoveNext();
        return true;
    }

    /// <summary>
    /// Requires a T at the current position but does not advance past it. The error message
    /// includes the current node's type and first operand when there is one, or only the wanted
    /// type name when there is none.
    /// </summary>
    public static T Read<T>(this IStyleSource source) where T : TwoOperandNode {
        T result;
        if (!source.TryRead<T>(out result)) {
            TwoOperandNode current = source.GetCurrent();
            if (current == null) {
                throw new ConversionException(string.Format(StringDecoder2.GetString(1579427511), typeof(T).Name));
            }

            throw new ConversionException(current.GetFirst(), current.GetSecond(), string.Format(StringDecoder2.GetString(1579426128), typeof(T).Name, current.GetType().Name, current.GetFirst()));
        }

        return result;
    }

    public static bool TryRead<T>(this IStyleSource source, out T result) where T : TwoOperandNode {
        T current;
        // Primes the cursor: when there is no current node, it moves once. If that also fails, the
        // input is exhausted and EndOfStreamException is thrown. Every helper below inherits this,
        // so "OrDefault" variants still throw at the end of input.
        if (source.GetCurrent() == null && !source.MoveNext()) {
            throw new System.IO.EndOfStreamException();
        }

        // TryRead never moves past a matching node, so repeated calls see the same node until
        // MoveNext or TryConsume runs.
        current = source.GetCurrent() as T;
        if (current != null) {
            result = current;
            return true;
        }

        result = default(T);
        return false;
    }

    /// <summary>
    /// Returns null when the current node is not a T, because T is constrained to a reference type.
    /// A null result therefore means "not consumed".
    /// </summary>
    public static T ConsumeOrDefault<T>(this IStyleSource source) where T : TwoOperandNode {
        T result;
        if (source.TryConsume<T>(out result)) {
            return result;
        }

        return default(T);
    }

    public static T PeekOrDefault<T>(this IStyleSource source) where T : TwoOperandNode {
        T result;
        if (source.TryRead<T>(out result)) {
            return result;
        }

        return default(T);
    }

    public static bool CanRead<T>(this IStyleSource source) where T : TwoOperandNode {
        T result;
        return source.TryRead<T>(out result);
    }
}

internal sealed class LookupTable4 : DataBlock7 {
    private ComponentRecord2 primaryEntry;
    /// <summary>
    /// Keys come from string.Format with the platform id and encoding id. Entries for the same pair
    /// share one list, and every lookup and removal goes through BuildKey.
    /// </summary>
    private string keyFormat = StringDecoder2.GetString(1580695684);
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<LookupTable4.TableEntry>> entries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<LookupTable4.TableEntry>>();

    internal LookupTable4(FallbackChainNode source, uint tag, uint offset, uint length) : base(source, tag, offset, length) { }

    /// <summary>
    /// Starts a new table with three entries, each holding a fresh CmapSubtable. Their
    /// platform/encoding pairs are exactly the ones VisitUnicodeEntries filters on.
    /// </summary>
    internal LookupTable4(ComponentRegistry3 registry, OpenTypeFont font) : base(registry, font) {
        this.AddEntry(0, 3, 4);
        this.AddEntry(1, 0, 4);
        this.AddEntry(3, 1, 4);
    }

    /// <summary>
    /// Appends without checking for an existing entry, so calling it twice for one pair keeps both
    /// entries under the same key.
    /// </summary>
    internal void AddEntry(int platformId, int encodingId, int languageId) {
        LookupTable4.TableEntry entry = new LookupTable4.TableEntry((ushort)platformId, (ushort)encodingId, languageId, this);
        string key = this.BuildKey((ushort)platformId, (ushort)encodingId);
        if (!this.entries.ContainsKey(key)) {
            this.entries[key] = new System.Collections.Generic.List<LookupTable4.TableEntry>();
        }

        this.entries[key].Add(entry);
    }

    public static string GetTableName() {
        return StringDecoder2.GetString(1580594602);
    }

    /// <summary>
    /// Load runs first so entries parsed from the source are included. An unknown pair returns an
    /// empty array, not null. The results follow the order in which entries were added to the
    /// pair's list.
    /// </summary>
    public ComponentRecord2[] GetEntries(ushort platformId, ushort encodingId) {
        this.Load();
        string key = this.BuildKey(platformId, encodingId);
        if (!this.entries.ContainsKey(key)) {
            return new ComponentRecord2[0];
        }

        System.Collections.Generic.List<LookupTable4.TableEntry> list = this.entries[key];
        System.Collections.Generic.List<ComponentRecord2> result = new System.Collections.Generic.List<ComponentRecord2>();
        foreach (LookupTable4.TableEntry entry in list.ToArray()) {
            result.Add(entry.subtable);
        }

        return result.ToArray();
    }

    /// <summary>
    /// The result is cached. Because the cache is only set when a candidate exists, a table with no
    /// usable entry recomputes on every call.
    /// </summary>
    public ComponentRecord2 GetPrimaryEntry() {
        this.Load();
        if (this.primaryEntry != null) {
            return this.primaryEntry;
        }

        // GetKind and GetIndex are compared like platform and encoding ids (RemoveEntry relies on
        // the same pairing). Some entries are pushed to the front of the list, others appended,
        // and kinds other than 0, 2 and 3 are ignored.
        System.Collections.Generic.List<ComponentRecord2> candidates = new System.Collections.Generic.List<ComponentRecord2>();
        bool found = false;
        foreach (string key in this.entries.Keys) {
            System.Collections.Generic.List<LookupTable4.TableEntry> list = this.entries[key];
            foreach (LookupTable4.TableEntry entry in list) {
                ComponentRecord2 subtable = entry.subtable;
                switch (subtable.GetKind()) {
                case 0:
                    ushort index = subtable.GetIndex();
                    if (index == 4) {
                        candidates.Insert(0, subtable);
                    } else {
                        candidates.Add(subtable);
                    }

                    break;

                case 2:
                    candidates.Add(subtable);
                    break;

                // Kind 3 with index 0 or 10 goes to the front and ends both loops at once.
                // Example: (0,4) is inserted first and (3,10) is inserted after it. (3,10) ends up
                // at position 0 and is chosen. The outcome still depends on the dictionary's key
                // enumeration order.
                case 3:
                    if (subtable.GetIndex() == 0) {
                        candidates.Insert(0, subtable);
                        found = true;
                    } else if (subtable.GetIndex() == 1) {
                        candidates.Add(subtable);
                    } else if (subtable.GetIndex() == 10) {
                        candidates.Insert(0, subtable);
                        found = true;
                    } else if (subtable.GetIndex() == 4) {
                        candidates.Add(subtable);
                    }

                    break;
                }

                if (found) {
                    break;
                }
            }

            if (found) {
                break;
            }
        }

        if (candidates.Count > 0) {
            this.primaryEntry = candidates[0];
        }

        return this.primaryEntry;
    }

    /// <summary>
    /// Sends the pair to OnRange, but only on the subtables of the three pairs VisitUnicodeEntries
    /// accepts.
    /// </summary>
    internal void VisitPair(uint first, uint second) {
        LookupTable4.PairArgs args = new LookupTable4.PairArgs();
        args.firstValue = first;
        args.secondValue = second;
        this.VisitUnicodeEntries(new LookupTable4.EntryVisitor(args.ApplyPair));
    }

    /// <summary>
    /// Sends the value to OnSize on every subtable, whatever its platform or encoding.
    /// </summary>
    internal void VisitSingle(uint value) {
        LookupTable4.ValueHolder holder = new LookupTable4.ValueHolder();
        holder.value = value;
        this.VisitAllEntries(new LookupTable4.EntryVisitor(holder.ApplyValue));
    }

    internal override void Read(BigEndianReader reader) {
        base.Read(reader);
    }

    internal override void LoadFrom(BigEndianReader reader) {
        base.LoadFrom(reader);
        // Parsing only happens while the table still reflects its source. After RemoveEntry marks
        // it owned, the in-memory entries are authoritative.
        if (!this.GetOwnsSource()) {
            // Record offsets are relative to the table start, here taken from GetLength. The first
            // uint16 (version) is read and discarded, then the record count follows.
            reader.Seek(this.GetLength());
            reader.ReadUInt16();
            ushort count = reader.ReadUInt16();
            ComponentRecord2 subtable;
            ushort platformId, encodingId;
            int i;
            uint offset;
            long position;
            ushort format;
            string key;
            LookupTable4.TableEntry entry;
            for (i = 0; i < count; i++) {
                platformId = reader.ReadUInt16();
                encodingId = reader.ReadUInt16();
                offset = reader.ReadUInt32();
                // Each record is 8 bytes: platform, encoding and a 32-bit offset. The record
                // position is saved so the reader can return after jumping to the subtable.
                position = reader.GetPosition();
                reader.Seek(this.GetLength() + offset);
                format = reader.ReadUInt16();
                // Formats above 6 carry an extra 16-bit field after the format number, so it is
                // skipped to keep the subtable reader aligned.
                if (format > 6) {
                    reader.ReadUInt16();
                }

                subtable = null;
                switch (format) {
                case 0:
                    subtable = new EncodingTable(platformId, encodingId, this);
                    break;

                case 2:
                    subtable = new CmapTable(platformId, encodingId, this);
                    break;

                case 4:
                    subtable = new CmapSubtable(platformId, encodingId, this);
                    break;

                case 6:
                    subtable = new GlyphIndexTable4(platformId, encodingId, this);
                    break;

                case 8:
                    subtable = new RangeMapper(platformId, encodingId, this);
                    break;

                case 10:
                    subtable = new GlyphIndexMap(platformId, encodingId, this);
                    break;

                case 12:
                    subtable = new RangeCodeMap(platformId, encodingId, this);
                    break;
                }

                // Formats outside the switch produce no entry and are dropped. The seek back below
                // still runs, so the following records are read correctly.
                if (subtable != null) {
                    subtable.Read(reader);
                    entry = new LookupTable4.TableEntry(platformId, encodingId, format, this);
                    entry.subtable = subtable;
                    key = this.BuildKey(platformId, encodingId);
                    if (!this.entries.ContainsKey(key)) {
                        this.entries[key] = new System.Collections.Generic.List<LookupTable4.TableEntry>();
                    }

                    this.entries[key].Add(entry);
                }

                reader.Seek(position);
            }
        }
    }

    internal override void Serialize(out byte[] data, out uint length, out uint checksum) {
        if (this.GetOwnsSource()) {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
                using (FontWriter3 writer = new FontWriter3(stream, true)) {
                    // Entries sharing a platform/encoding pair are grouped under one key. The
                    // sorted keys fix the order in which records are written.
                    System.Collections.Generic.SortedList<string, System.Collections.Generic.List<LookupTable4.TableEntry>> sorted = new System.Collections.Generic.SortedList<string, System.Collections.Generic.List<LookupTable4.TableEntry>>();
                    // Rebuilds only from the in-memory entries when the table is owned. Otherwise
                    // the base class writes the source bytes unchanged.
                    foreach (string key in this.entries.Keys) {
                        foreach (LookupTable4.TableEntry entry in this.entries[key]) {
                            if (!sorted.ContainsKey(key)) {
                                sorted.Add(key, new System.Collections.Generic.List<LookupTable4.TableEntry>());
                            }

                            sorted[key].Add(entry);
                        }
                    }

                    System.Collections.Generic.List<LookupTable4.TableEntry> ordered = new System.Collections.Generic.List<LookupTable4.TableEntry>();
                    foreach (string key in sorted.Keys) {
                        ordered.AddRange(sorted[key]);
                    }

                    LookupTable4.TableEntry[] items = ordered.ToArray();
                    writer.WriteUInt16(0);
                    writer.WriteUInt16((ushort)items.Length);

                    // Offsets assume a 4-byte header and 8-byte records. Example: three subtables
                    // of 20, 30 and 40 bytes get offsets 28, 48 and 78.
                    int dataOffset = 0;
                    for (int i = 0; i < items.Length; i++) {
                        // PrepareData must run before the offset of the next record is computed,
                        // because it fills the length added to dataOffset.
                        items[i].PrepareData();
                        writer.WriteUInt16(items[i].GetPlatformId());
                        writer.WriteUInt16(items[i].GetEncodingId());
                        uint offset = (uint)(4 + items.Length * 8 + dataOffset);
                        writer.WriteTag(offset);
                        dataOffset += (int)items[i].length;
                    }

                    // All subtable bodies are written only after every record, in the same order,
                    // so each body lands at the offset written for it.
                    for (int i = 0; i < items.Length; i++) {
                        writer.WriteBytes(items[i].data);
                    }

                    this.FinishWrite(writer, stream, out data, out length, out checksum);
                    return;
                }
            }
        }

        base.Serialize(out data, out length, out checksum);
    }

    private string BuildKey(ushort platformId, ushort encodingId) {
        return string.Format(this.keyFormat, platformId, encodingId);
    }

    /// <summary>
    /// Removes every entry for the pair at once and returns false if there were none. The cached
    /// primary entry is cleared only when it belongs to that pair.
    /// </summary>
    internal bool RemoveEntry(ushort platformId, ushort encodingId) {
        this.Load();
        string key = this.BuildKey(platformId, encodingId);
        if (!this.entries.ContainsKey(key)) {
            return false;
        }

        this.entries.Remove(key);
        if (this.primaryEntry != null && this.primaryEntry.GetKind() == platformId && this.primaryEntry.GetIndex() == encodingId) {
            this.primaryEntry = null;
        }

        // Marks the table as owned so Serialize rebuilds it from the remaining entries and
        // LoadFrom no longer reparses the source.
        this.SetOwnsSource(true);
        return true;
    }

    /// <summary>
    /// The items are the live TableEntry objects, typed as EntryKey, grouped by key in dictionary
    /// order.
    /// </summary>
    public LookupTable4.EntryKey[] GetAllEntries() {
        this.Load();
        System.Collections.Generic.List<LookupTable4.EntryKey> result = new System.Collections.Generic.List<LookupTable4.EntryKey>();
        foreach (string key in this.entries.Keys) {
            System.Collections.Generic.List<LookupTable4.TableEntry> list = this.entries[key];
            foreach (LookupTable4.TableEntry entry in list) {
                result.Add(entry);
            }
        }

        return result.ToArray();
    }

    private void VisitUnicodeEntries(LookupTable4.EntryVisitor visitor) {
        foreach (string key in this.entries.Keys) {
            System.Collections.Generic.List<LookupTable4.TableEntry> list = this.entries[key];
            foreach (LookupTable4.TableEntry entry in list) {
                if (entry.GetPlatformId() == 0 && entry.GetEncodingId() == 3 || (entry.GetPlatformId() == 1 && entry.GetEncodingId() == 0 || entry.GetPlatformId() == 3 && entry.GetEncodingId() == 1)) {
                    visitor.Invoke(entry.subtable);
                }
            }
        }
    }

    private void VisitAllEntries(LookupTable4.EntryVisitor visitor) {
        foreach (string key in this.entries.Keys) {
            System.Collections.Generic.List<LookupTable4.TableEntry> list = this.entries[key];
            foreach (LookupTable4.TableEntry entry in list) {
                visitor.Invoke(entry.subtable);
            }
        }
    }

    private sealed class ValueHolder {
        public uint value;

        internal void ApplyValue(ComponentRecord2 target) {
            target.OnSize(this.value);
        }
    }

    public abstract class EntryKey {
        private ushort platformId;
        private ushort encodingId;
        private ushort languageId;

        internal EntryKey(ushort platformId, ushort encodingId, ushort languageId) {
            this.platformId = platformId;
            this.encodingId = encodingId;
            this.languageId = languageId;
        }

        public ushort GetPlatformId() {
            return this.platformId;
        }

        public ushort GetEncodingId() {
            return this.encodingId;
        }

        public ushort GetLanguageId() {
            return this.languageId;
        }
    }

    /// <summary>
    /// data and length stay empty until PrepareData runs. Serialize calls it for each entry before
    /// writing.
    /// </summary>
    internal sealed class TableEntry : LookupTable4.EntryKey {
        public byte[] data;
        public uint length;
        public ComponentRecord2 subtable;

        public TableEntry(ushort platformId, ushort encodingId, int languageId, LookupTable4 owner) : base(platformId, encodingId, (ushort)languageId) {
            // Every entry starts with its own fresh CmapSubtable. LoadFrom and SetSubtable replace
            // it afterwards.
            this.subtable = new CmapSubtable(platformId, encodingId, owner);
        }

        /// <summary>
        /// Only CmapSubtable instances get Apply(this) before their bytes are produced. For every
        /// subtable, GetBytes then fills data and length.
        /// </summary>
        public void PrepareData() {
            if (this.subtable is CmapSubtable) {
                this.subtable.Apply(this);
            }

            this.subtable.GetBytes(out this.data, out this.length);
        }

        public void SetSubtable(ComponentRecord2 subtable) {
            this.subtable = subtable;
        }
    }

    private sealed class PairArgs {
        public uint firstValue;
        public uint secondValue;

        internal void ApplyPair(ComponentRecord2 target) {
            target.OnRange(this.firstValue, this.secondValue);
        }
    }

    private delegate void EntryVisitor(ComponentRecord2 target);
}
