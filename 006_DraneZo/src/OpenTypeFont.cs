/// <summary>
/// Models a font whose data lives in a ComponentRegistry3 of table components, either built from
/// defaults by the parameterless constructor or wrapped around an already-parsed FontFile2 whose
/// tables arrive through AddTableByTag. The family, style and full name strings are mirrored both
/// ways: the Store methods write them into the Panel resource table, and OnResourceChanged reads
/// Panel changes back into the fields. Glyph reads go through SharedCache, then a lazily loaded
/// fallback font built from the Archive packet, else the NavigatorCopy writer. AddGlyphRecord
/// appends glyphs and keeps offsets and the Cursor, Clipboard and Journal counts in step, and
/// CopyGlyphs and CopyGlyphRange feed it source glyphs in index order. CreateCopy builds a default
/// font and transfers selected table values and name resources from an existing one.
/// </summary>
internal class OpenTypeFont : PdfElement {
    /// <summary>
    /// Returned by Encoding; both working constructors create it bound to this font.
    /// </summary>
    private GlyphMapper2 glyphMapper;
    private ChartSeriesAdapter seriesAdapter;
    /// <summary>
    /// Every table read goes through the virtual GetTables rather than this field, so a subclass
    /// override changes where all table access lands.
    /// </summary>
    private ComponentRegistry3 tables;
    private FontFile2 fontFile;
    /// <summary>
    /// Read at most once from the Archive packet by EnsureFallbackLoaded; when set, name and index
    /// glyph lookups are delegated to it.
    /// </summary>
    private PdfElement fallbackFont;
    /// <summary>
    /// Set after the first load attempt even when there was no packet, so a null fallback is cached
    /// and not retried.
    /// </summary>
    private bool fallbackLoaded;
    private string fullName;
    private string familyName;
    private string styleName;
    /// <summary>
    /// Derived from styleName through PdfElement.ParseKind whenever the style changes; the
    /// file-based constructor starts it at Regular.
    /// </summary>
    private ElementKind6 kind;
    /// <summary>
    /// Handler and renderer hold LocaleTable2 records taken from the Panel on change events, or
    /// built on demand from Author() when still unset.
    /// </summary>
    private LocaleTable2 handler;
    private LocaleTable2 renderer;
    /// <summary>
    /// When true and no Journal exists, Depth reports the fallback font's count instead of 0.
    /// </summary>
    private bool subsetted;
    /// <summary>
    /// ConvertFormatSubset uses GlyphCopier when this is FontFormat2.Default and NodeVisitor4 for
    /// any other value.
    /// </summary>
    private FontFormat2 kerning;
    /// <summary>
    /// Separate lock objects let the fallback, handler and renderer initialisations run without
    /// blocking one another.
    /// </summary>
    private object fallbackLock = new object();
    private object handlerLock = new object();
    private object rendererLock = new object();

    internal OpenTypeFont(OpenTypeFont source) {
    }

    /// <summary>
    /// Each default component is constructed with the registry and this font, and the Panel's
    /// changed handler is attached before any resource is written, so later name edits reach
    /// OnResourceChanged.
    /// </summary>
    internal OpenTypeFont() {
        glyphMapper = new GlyphMapper2(this);
        tables = ComponentRegistry3.Create();
        tables.SetTimer(new CheckpointRecord(tables, this));
        // The Timer component is created first, and its step is fixed at 1 before the other tables
        // are registered.
        tables.GetTimer().SetStep(1);
        tables.SetCursor(new MetricsTable(tables, this));
        tables.SetClipboard(new PairTable(tables, this));
        tables.SetJournal(new LayoutRecord(tables, this));
        tables.SetTheme(new EncryptionContext(tables, this));
        tables.SetPanel(new ResourceTable3(tables, this));
        tables.GetPanel().AddChangedHandler(new System.EventHandler(OnResourceChanged));
        tables.SetLoader(new StringTable6(tables, this));
        tables.SetMenu(new LookupTable4(tables, this));
        tables.SetLogger(new LocaTable(tables, this));
        tables.SetNavigator(new GlyphTableWriter(tables, this));
        // AddGlyphRecord reads the Navigator offsets, Cursor, Clipboard and Journal, so this
        // initial glyph can only be added after all of those are registered above.
        ShapeContainer notdef = CellHelper.CreateChart(this);
        AddGlyphRecord(notdef);
        tables.GetMenu().VisitPair(65535u, 0u);
    }

    /// <summary>
    /// Shares the caller's registry instead of building one and attaches no Panel handler;
    /// AddTableByTag attaches it when a Panel table is registered.
    /// </summary>
    internal OpenTypeFont(FontFile2 file, ComponentRegistry3 registry) {
        glyphMapper = new GlyphMapper2(this);
        tables = registry;
        fontFile = file;
        kind = ElementKind6.Regular;
    }

    /// <summary>
    /// The cast assumes the Panel raises ResourceChangedEventArgs; any other args type throws
    /// InvalidCastException.
    /// </summary>
    private void OnResourceChanged(object sender, System.EventArgs e) {
        ResourceTable3.ResourceChangedEventArgs args = (ResourceTable3.ResourceChangedEventArgs)e;
        // The new value is read back from the Panel rather than taken from the event;
        // PostScriptName refreshes only renderer, FullName refreshes fullName and handler,
        // SubfamilyName also recomputes kind, and other ids are ignored.
        switch (args.Resource) {
        case ResourceTable3.ResourceId.FamilyName:
            familyName = GetTables().GetPanel().GetResourceText(ResourceTable3.ResourceId.FamilyName);
            break;
        case ResourceTable3.ResourceId.PostScriptName:
            renderer = GetTables().GetPanel().GetRecords(ResourceTable3.ResourceId.PostScriptName);
            break;
        case ResourceTable3.ResourceId.FullName:
            fullName = GetTables().GetPanel().GetResourceText(ResourceTable3.ResourceId.FullName);
            handler = GetTables().GetPanel().GetRecords(ResourceTable3.ResourceId.FullName);
            break;
        case ResourceTable3.ResourceId.SubfamilyName:
            styleName = GetTables().GetPanel().GetResourceText(ResourceTable3.ResourceId.SubfamilyName);
            kind = PdfElement.ParseKind(styleName);
            break;
        }
    }

    internal bool NeedsCompatibilityFix() {
        // A globally forced compatibility flag short-circuits the signature checks.
        if (SharedServices.GetService().IsCompatibilityForced()) {
            return true;
        }
        return MatchesCompatibilitySignature();
    }

    /// <summary>
    /// The character map is the parent of the NavigatorCopy's container; CreateCopy uses
    /// SetCharacterMap to reparent a copy's glyph writer onto the original's Timer container.
    /// </summary>
    internal FallbackChainNode GetCharacterMap() {
        return GetTables().GetNavigatorCopy().GetContainer().GetParent();
    }

    internal void SetCharacterMap(FallbackChainNode map) {
        GetTables().GetNavigatorCopy().GetContainer().SetParent(map);
    }

    public virtual ComponentRegistry3 GetTables() {
        return tables;
    }

    internal virtual void SetTables(ComponentRegistry3 registry) {
        tables = registry;
    }

    /// <summary>
    /// May return null; the first call performs the one-time load.
    /// </summary>
    public virtual PdfElement GetFallbackFont() {
        EnsureFallbackLoaded();
        return fallbackFont;
    }

    public override FontFormat Id() {
        return FontFormat.TrueType;
    }

    public override string Subject() {
        return familyName;
    }

    public override void SetSubject(string value) {
        StoreFamilyName(value, true);
    }

    /// <summary>
    /// The field is updated even for null, but the Panel is written only when it exists and the
    /// value is non-null, so a null clears the field and leaves the earlier resource in place;
    /// markDirty false writes without flagging the Panel.
    /// </summary>
    internal void StoreFamilyName(string value, bool markDirty) {
        familyName = value;
        if (GetTables().GetPanel() != null) {
            if (value != null) {
                GetTables().GetPanel().SetResource(ResourceTable3.ResourceId.FamilyName, familyName);
                if (markDirty) {
                    GetTables().GetPanel().SetDirty(true);
                }
            }
        }
    }

    public override string Title() {
        return styleName;
    }

    public override void SetTitle(string value) {
        StoreStyleName(value, true);
    }

    /// <summary>
    /// Unlike the family and full name setters, kind is recomputed before the Panel check, so it
    /// follows the field even when no Panel is registered.
    /// </summary>
    internal void StoreStyleName(string value, bool markDirty) {
        styleName = value;
        kind = PdfElement.ParseKind(styleName);
        if (GetTables().GetPanel() != null) {
            if (value != null) {
                GetTables().GetPanel().SetResource(ResourceTable3.ResourceId.SubfamilyName, styleName);
                if (markDirty) {
                    GetTables().GetPanel().SetDirty(true);
                }
            }
        }
    }

    public override ElementKind6 Kind() {
        return kind;
    }

    public override string Author() {
        return fullName;
    }

    public override void SetAuthor(string value) {
        StoreFullName(value, true);
    }

    /// <summary>
    /// Does not touch handler; handler changes only through OnResourceChanged, SetHandler, or
    /// Handler() when it is unset.
    /// </summary>
    internal void StoreFullName(string value, bool markDirty) {
        fullName = value;
        if (GetTables().GetPanel() != null) {
            if (fullName != null) {
                GetTables().GetPanel().SetResource(ResourceTable3.ResourceId.FullName, fullName);
                if (markDirty) {
                    GetTables().GetPanel().SetDirty(true);
                }
            }
        }
    }

    /// <summary>
    /// Double-checked initialisation: the outer test skips the lock on the common path, and the
    /// inner test stops a second thread from replacing a value built while it waited.
    /// </summary>
    public override LocaleTable2 Handler() {
        if (handler == (string)null) {
            lock (handlerLock) {
                if (handler == (string)null) {
                    handler = new LocaleTable2(Author());
                }
            }
        }
        return handler;
    }

    internal override void SetHandler(LocaleTable2 value) {
        handler = value;
    }

    /// <summary>
    /// Uses the same double-checked pattern under its own lock.
    /// </summary>
    public override LocaleTable2 Renderer() {
        if (renderer == (string)null) {
            lock (rendererLock) {
                if (renderer == (string)null) {
                    renderer = new LocaleTable2(Author());
                }
            }
        }
        return renderer;
    }

    internal override void SetRenderer(LocaleTable2 value) {
        renderer = value;
    }

    /// <summary>
    /// Glyph count precedence: Journal flags whenever a Journal exists (a Journal reporting 5 gives
    /// 5 even when subsetted), otherwise the fallback font's count when subsetted with an Archive
    /// present, otherwise 0.
    /// </summary>
    public override int Depth() {
        if (GetTables().GetJournal() != null) {
            return GetTables().GetJournal().GetFlags();
        }
        if (subsetted && GetTables().GetArchive() != null) {
            if (GetFallbackFont() != null) {
                return GetFallbackFont().Depth();
            }
        }
        return 0;
    }

    /// <summary>
    /// True when the Menu returns at least one entry for the pair (3, 0).
    /// </summary>
    public bool HasUniqueId() {
        return GetTables().GetMenu().GetEntries(3, 0).Length != 0;
    }

    /// <summary>
    /// Created on the first call and reused afterwards.
    /// </summary>
    public override IShapeStyle FontSet() {
        if (seriesAdapter == null) {
            seriesAdapter = new ChartSeriesAdapter(this);
        }
        return seriesAdapter;
    }

    public override IObjectTable Encoding() {
        return glyphMapper;
    }

    public override FontFileKind Level() {
        return FontFileKind.TrueType;
    }

    public override FontFile2 Context() {
        return fontFile;
    }

    internal bool IsSubsetted() {
        return subsetted;
    }

    internal void SetSubsetted(bool value) {
        subsetted = value;
    }

    internal FontFormat2 GetKerning() {
        return kerning;
    }

    internal void SetKerning(FontFormat2 value) {
        kerning = value;
    }

    /// <summary>
    /// Requires Renderer and Transport to be present and ready, and Channel to be present;
    /// ParseGlyphs checks the same Renderer and Transport pair but not Channel.
    /// </summary>
    internal bool HasRequiredTables() {
        if (tables.GetRenderer() != null && tables.GetRenderer().IsReady() && tables.GetTransport() != null && tables.GetTransport().IsReady()) {
            return tables.GetChannel() != null;
        }
        return false;
    }

    internal static PdfElement Create() {
        return new OpenTypeFont();
    }

    /// <summary>
    /// The copy always starts as a fully default font, so a source that is not an OpenTypeFont
    /// yields a default font untouched.
    /// </summary>
    internal static PdfElement CreateCopy(PdfElement source, ToggleState4 options) {
        OpenTypeFont copy = new OpenTypeFont();
        OpenTypeFont original = source as OpenTypeFont;
        if (original == null) {
            return copy;
        }
        // With IsEnabled set, the character map is reparented and Overlay, Toolbar and Wallet are
        // duplicated by serializing the original and assigning the bytes to fresh components owned
        // by the copy; the offset and length outputs are not used.
        if (options != null && options.GetIsEnabled()) {
            if (original.GetTables().GetTimer() != null) {
                copy.SetCharacterMap(original.GetTables().GetTimer().GetContainer());
            }
            byte[] data;
            uint offset, length;
            if (original.GetTables().GetOverlay() != null) {
                copy.GetTables().SetOverlay(new ShortTableResource(copy.GetTables(), copy));
                original.GetTables().GetOverlay().Serialize(out data, out offset, out length);
                copy.GetTables().GetOverlay().Data = data;
            }
            if (original.GetTables().GetToolbar() != null) {
                copy.GetTables().SetToolbar(new BinaryPayload2(copy.GetTables(), copy));
                original.GetTables().GetToolbar().Serialize(out data, out offset, out length);
                copy.GetTables().GetToolbar().Payload = data;
            }
            if (original.GetTables().GetWallet() != null) {
                copy.GetTables().SetWallet(new PackedBlob(copy.GetTables(), copy));
                original.GetTables().GetWallet().Serialize(out data, out offset, out length);
                copy.GetTables().GetWallet().Data = data;
            }
        }
        // The copy's Journal and Timer are not null-checked because the default constructor always
        // creates them; their values are copied field by field.
        if (original.GetTables().GetJournal() != null) {
            copy.GetTables().GetJournal().SetRed(original.GetTables().GetJournal().GetRed());
            copy.GetTables().GetJournal().SetGreen(original.GetTables().GetJournal().GetGreen());
            copy.GetTables().GetJournal().SetTolerance(original.GetTables().GetJournal().GetTolerance());
            copy.GetTables().GetJournal().SetPadding(original.GetTables().GetJournal().GetPadding());
            copy.GetTables().GetJournal().SetBlue(original.GetTables().GetJournal().GetBlue());
            copy.GetTables().GetJournal().SetAlpha(original.GetTables().GetJournal().GetAlpha());
        }
        if (original.GetTables().GetTimer() != null) {
            copy.GetTables().GetTimer().SetLevel(original.GetTables().GetTimer().GetLevel());
            copy.GetTables().GetTimer().SetTag(original.GetTables().GetTimer().GetTag());
            copy.GetTables().GetTimer().SetShiftA(original.GetTables().GetTimer().GetShiftA());
            copy.GetTables().GetTimer().SetShiftB(original.GetTables().GetTimer().GetShiftB());
            copy.GetTables().GetTimer().SetLimit(original.GetTables().GetTimer().GetLimit());
            copy.GetTables().GetTimer().SetBound(original.GetTables().GetTimer().GetBound());
            copy.GetTables().GetTimer().SetLead(original.GetTables().GetTimer().GetLead());
            copy.GetTables().GetTimer().SetWidth(original.GetTables().GetTimer().GetWidth());
        }
        // When the original has a Theme, its content is copied and the block size then forced to
        // 8; otherwise, if only a Timer exists, the copy's default Theme is scaled by that Timer's
        // bound.
        if (original.GetTables().GetTheme() != null) {
            copy.GetTables().GetTheme().CopyFrom(original.GetTables().GetTheme());
            copy.GetTables().GetTheme().SetBlockSize(8);
        } else if (original.GetTables().GetTimer() != null) {
            copy.GetTables().GetTheme().ScaleParameters(original.GetTables().GetTimer().GetBound());
        }
        // Six resources are copied, and the copy's Panel has OnResourceChanged attached, so any
        // change events it raises update the copy's name fields.
        if (original.GetTables().GetPanel() != null) {
            CopyResource(copy, original, ResourceTable3.ResourceId.FamilyName);
            CopyResource(copy, original, ResourceTable3.ResourceId.SubfamilyName);
            CopyResource(copy, original, ResourceTable3.ResourceId.UniqueId);
            CopyResource(copy, original, ResourceTable3.ResourceId.FullName);
            CopyResource(copy, original, ResourceTable3.ResourceId.Version);
            CopyResource(copy, original, ResourceTable3.ResourceId.PostScriptName);
        }
        // IsVisible makes the copy refer to the same FontFile2 as the original.
        if (options != null && options.GetIsVisible()) {
            copy.fontFile = original.Context();
        }
        return copy;
    }

    /// <summary>
    /// A null source text is skipped so a missing resource does not overwrite the copy's existing
    /// value.
    /// </summary>
    private static void CopyResource(OpenTypeFont target, OpenTypeFont source, ResourceTable3.ResourceId id) {
        string text = source.GetTables().GetPanel().GetResourceText(id);
        if (text != null) {
            target.GetTables().GetPanel().SetResource(id, text);
        }
    }

    public override Binder2 BuildMetrics() {
        return new TrackedDocument(this);
    }

    /// <summary>
    /// Returns the glyph's index, whether newly added or already known.
    /// </summary>
    internal ushort AddGlyphRecord(ShapeContainer glyph) {
        ushort glyphIndex;
        uint lastOffset;
        ushort count;
        // Components are added first, so every glyph a composite refers to already has a record
        // when the composite itself is added.
        if (glyph is ItemCollection20 composite) {
            foreach (OperandInstruction component in composite.GetItems()) {
                AddGlyphRecord(component.GetTarget());
            }
        }
        if (!GetTables().GetNavigatorCopy().ContainsGlyph(glyph)) {
            if (GetTables().GetNavigatorCopy() != null) {
                // The new glyph's index is the Journal count before the increment below, so the
                // first new glyph in a font holding 4 gets index 4.
                glyphIndex = GetTables().GetJournal().GetFlags();
                byte[] bytes;
                bool added;
                GetTables().GetNavigatorCopy().BuildGlyphBytes(glyph, out bytes, out added);
                // Seeding the offsets list with 0 gives the first glyph a start offset of 0.
                if (GetTables().GetNavigator().GetOffsets().Count == 0) {
                    GetTables().GetNavigator().GetOffsets().Add(0);
                }
                // Each offset entry is the previous end plus this glyph's byte length: offsets [0,
                // 120] and a 40-byte glyph append 160. When BuildGlyphBytes reports nothing added,
                // the index is still returned but no counters change.
                if (added) {
                    lastOffset = GetTables().GetNavigator().GetOffsets()[GetTables().GetNavigator().GetOffsets().Count - 1];
                    GetTables().GetNavigator().GetOffsets().Add((uint)(lastOffset + bytes.Length));
                    MetricsTable metrics = GetTables().GetCursor();
                    metrics.SetFlags((ushort)(metrics.GetFlags() + 1));
                    GetTables().GetClipboard().GetEntries().Add(new PairTable.PairEntry((ushort)glyph.GetOffsetX(), (short)glyph.GetLeft()));
                    LayoutRecord journal = GetTables().GetJournal();
                    count = journal.GetFlags();
                    // The ushort cast wraps the Journal count to 0 when it is already 65535.
                    journal.SetFlags((ushort)(count + 1));
                    manager.IncrementGlyphsAdded(1);
                }
                return glyphIndex;
            }
        } else {
            return GetTables().GetNavigatorCopy().GetGlyphIndex(glyph);
        }
        // Reached only when NavigatorCopy is null.
        return 0;
    }

    /// <summary>
    /// Returns how many non-null source glyphs were passed to AddGlyphRecord, as a ushort.
    /// </summary>
    internal ushort CopyGlyphs(PdfElement source) {
        uint index;
        System.Collections.Generic.Dictionary<uint, string> pending;
        ShapeContainer glyph;
        ushort copied = 0;
        pending = new System.Collections.Generic.Dictionary<uint, string>();
        uint componentIndex;
        uint start = 0u;
        // Starts at 1 when this font already holds a glyph 0, such as the one the default
        // constructor adds, so source glyph 0 is not added a second time.
        if (Depth() > 0) {
            if (FindGlyph(0u) != null) {
                start = 1u;
            }
        }
        for (index = start; index < (uint)source.Depth(); index++) {
            SymbolKey key = new SymbolKey(index);
            glyph = source.FindGlyph(key);
            if (glyph != null) {
                if (glyph is ItemCollection20 composite) {
                    foreach (OperandInstruction component in composite.GetItems()) {
                        // Components with a higher index than the current glyph are registered
                        // with NavigatorCopy ahead of time and their keys kept in pending; only
                        // the first level of components is scanned here, unlike CopyGlyphRange.
                        componentIndex = ((SymbolKey)component.GetTarget().GetStyle().GetKey()).GetRawValue();
                        if (componentIndex > index && !pending.ContainsKey(componentIndex)) {
                            pending.Add(componentIndex, GetTables().GetNavigatorCopy().RegisterGlyph(component.GetTarget()));
                        }
                    }
                }
                // When the loop reaches a reserved index, its early registration is removed before
                // the glyph is added normally: glyph 3 referencing 7 sets pending[7], and at index
                // 7 that key is removed first.
                if (pending.ContainsKey(index)) {
                    GetTables().GetNavigatorCopy().RemoveKey(pending[index]);
                    pending.Remove(index);
                }
                AddGlyphRecord(glyph);
                copied++;
            }
        }
        return copied;
    }

    /// <summary>
    /// Same process as CopyGlyphs over an IdRemapper, except that components nested at any depth
    /// are reserved through CollectComponents.
    /// </summary>
    internal ushort CopyGlyphRange(IdRemapper source) {
        uint index;
        System.Collections.Generic.Dictionary<uint, string> pending;
        ShapeContainer glyph;
        ushort copied = 0;
        pending = new System.Collections.Generic.Dictionary<uint, string>();
        uint start = 0u;
        if (Depth() > 0) {
            if (FindGlyph(0u) != null) {
                start = 1u;
            }
        }
        for (index = start; index < (uint)source.GetCount(); index++) {
            SymbolKey key = new SymbolKey(index);
            glyph = source.LookupValue(key);
            if (glyph != null) {
                if (glyph is ItemCollection20 composite) {
                    CollectComponents(index, composite, pending);
                }
                if (pending.ContainsKey(index)) {
                    GetTables().GetNavigatorCopy().RemoveKey(pending[index]);
                    pending.Remove(index);
                }
                AddGlyphRecord(glyph);
                copied++;
            }
        }
        return copied;
    }

    /// <summary>
    /// Only indices above the current one are reserved, since lower ones were already processed; a
    /// nested composite is descended only when its index is newly added, so each index is reserved
    /// at most once.
    /// </summary>
    private void CollectComponents(uint index, ItemCollection20 composite, System.Collections.Generic.Dictionary<uint, string> pending) {
        foreach (OperandInstruction component in composite.GetItems()) {
            uint componentIndex = ((SymbolKey)component.GetTarget().GetStyle().GetKey()).GetRawValue();
            if (componentIndex <= index) {
                continue;
            }
            if (!pending.ContainsKey(componentIndex)) {
                pending.Add(componentIndex, GetTables().GetNavigatorCopy().RegisterGlyph(component.GetTarget()));
                if (component.GetTarget() is ItemCollection20 nested) {
                    CollectComponents(index, nested, pending);
                }
            }
        }
    }

    /// <summary>
    /// Keys other than SymbolKey and LabelValue2 yield null, and only successful reads increment
    /// the read counter.
    /// </summary>
    public override ShapeContainer FindGlyph(GlyphInfo info) {
        ShapeContainer glyph = null;
        if (info is SymbolKey key) {
            glyph = FindGlyph(key.GetRawValue());
        } else if (info is LabelValue2 label) {
            glyph = FindGlyph(label.GetText());
        }
        if (glyph != null) {
            manager.IncrementGlyphsRead(1);
        }
        return glyph;
    }

    /// <summary>
    /// The fallback font takes precedence; otherwise the Loader maps the name to an index, and with
    /// neither the result is null.
    /// </summary>
    public ShapeContainer FindGlyph(string name) {
        ShapeContainer glyph = null;
        if (GetFallbackFont() != null) {
            glyph = ((ScriptSession)GetFallbackFont()).FindGlyph(name);
        } else if (GetTables().GetLoader() != null) {
            uint index = GetTables().GetLoader().GetIndex(name);
            glyph = FindGlyph(index);
        }
        return glyph;
    }

    /// <summary>
    /// SharedCache is consulted only when enabled; on a miss the result from the fallback font or
    /// NavigatorCopy, null included, is passed to SharedCache.Set.
    /// </summary>
    public ShapeContainer FindGlyph(uint index) {
        ShapeContainer glyph = null;
        if (SharedCache.IsEnabled()) {
            glyph = SharedCache.Get(this, index);
        }
        if (glyph == null) {
            if (GetFallbackFont() != null) {
                glyph = ((ScriptSession)GetFallbackFont()).FindGlyph(index);
            } else {
                glyph = GetTables().GetNavigatorCopy().GetGlyph(index);
            }
            SharedCache.Set(this, index, glyph);
        }
        return glyph;
    }

    /// <summary>
    /// Returns one SymbolKey per index from 0 to Depth() - 1, in order.
    /// </summary>
    public override GlyphInfo[] GetItems() {
        GlyphInfo[] items = new GlyphInfo[Depth()];
        int position = 0;
        for (uint index = 0u; index < Depth(); index++) {
            items[position] = new SymbolKey(index);
            position++;
        }
        return items;
    }

    public virtual void GetComponents(GlyphInfo info, ObservableItemList components) {
        if (info is SymbolKey key) {
            GetComponents(key.GetRawValue(), components);
            return;
        }
        if (info is LabelValue2 label) {
            GetComponents(label.GetText(), components);
        }
    }

    /// <summary>
    /// Component listing is not supported while a fallback font exists; without a Loader nothing is
    /// added to the list.
    /// </summary>
    public void GetComponents(string name, ObservableItemList components) {
        if (GetFallbackFont() != null) {
            throw new System.NotImplementedException(StringDecoder2.GetString(1580469315));
        }
        if (GetTables().GetLoader() != null) {
            uint index = GetTables().GetLoader().GetIndex(name);
            GetComponents(index, components);
        }
    }

    /// <summary>
    /// Indexes are passed to VisitComponents as int.
    /// </summary>
    public void GetComponents(uint index, ObservableItemList components) {
        if (GetFallbackFont() != null) {
            throw new System.NotImplementedException(StringDecoder2.GetString(1580469315));
        }
        GlyphTableWriter writer = GetTables().GetNavigatorCopy();
        writer.VisitComponents((int)index, components);
    }

    /// <summary>
    /// Falls back to the base parsing unless Renderer and Transport are both present and ready;
    /// otherwise the text is shaped and the owner of every item in every run is returned in run
    /// order.
    /// </summary>
    public override GlyphInfo[] ParseGlyphs(string text) {
        if (tables.GetRenderer() == null || !tables.GetRenderer().IsReady() || tables.GetTransport() == null || !tables.GetTransport().IsReady()) {
            return base.ParseGlyphs(text);
        }
        System.Collections.Generic.List<GlyphInfo> glyphs;
        LayoutItem5 layout = GlyphShaping.ShapeTextWithOptions(this, text, true);
        glyphs = new System.Collections.Generic.List<GlyphInfo>();
        foreach (AnnotationCollection2 run in layout.GetItems()) {
            foreach (ElementState3 state in run.AllItems()) {
                glyphs.Add(state.GetOwner());
            }
        }
        return glyphs.ToArray();
    }

    public LayoutItem5 GetFeature(string text) {
        return GlyphShaping.ShapeText(this, text);
    }

    /// <summary>
    /// Only FontFormat.TrueType is accepted; any other format throws ElementNotFoundException.
    /// </summary>
    public override PdfElement Attach(FontFormat format) {
        if (format != FontFormat.TrueType) {
            throw new ElementNotFoundException();
        }
        IPathProvider provider = Platform2.GetInstance().GetPathProvider();
        return provider.CreatePath(this, Options2.None).CreateFont();
    }

    /// <summary>
    /// Applies the same format check, then chooses the subset builder by the kerning value.
    /// </summary>
    public PdfElement ConvertFormatSubset(FontFormat format, System.Collections.Generic.ICollection<uint> glyphIds) {
        if (format != FontFormat.TrueType) {
            throw new ElementNotFoundException();
        }
        GlyphCopier copier;
        if (kerning == FontFormat2.Default) {
            copier = new GlyphCopier(this);
            return copier.CreateGlyph(glyphIds);
        }
        NodeVisitor4 visitor = new NodeVisitor4(this);
        return visitor.CreateGlyph(glyphIds);
    }

    /// <summary>
    /// Double-checked on fallbackLoaded; the Archive packet is read as a CompactFontFormat program
    /// and given this font's annotation. If Read throws, the flag stays false and the next call
    /// tries again.
    /// </summary>
    private void EnsureFallbackLoaded() {
        if (!fallbackLoaded) {
            lock (fallbackLock) {
                if (!fallbackLoaded) {
                    if (GetTables().GetArchive() != null && GetTables().GetArchive().GetPacket() != null) {
                        FontFile2 file = new FontFile2(FontFormat.CompactFontFormat, GetTables().GetArchive().GetPacket());
                        BaseHandler reader = BaseHandler.CreateFontProgram(file.GetFormat());
                        fallbackFont = reader.Read(file);
                        ((IAnnotationHolder)fallbackFont).SetAnnotation(((IAnnotationHolder)this).GetAnnotation());
                    }
                    fallbackLoaded = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for anything it cannot resolve, so an unresolved name cannot be told apart from
    /// glyph 0.
    /// </summary>
    internal uint GetGlyphIndex(GlyphInfo info) {
        if (info is SymbolKey key) {
            return key.GetRawValue();
        }
        if (GetTables().GetLoader() != null) {
            if (info is LabelValue2 label) {
                return GetTables().GetLoader().GetIndex(label.GetText());
            }
        }
        return 0u;
    }

    /// <summary>
    /// Matches in three ways: no Panel with a Wallet of exactly 441 table entries and 36963 bytes,
    /// a family name containing either of two decoded strings, or one containing a third string
    /// while the Theme tail block starts with the four given bytes.
    /// </summary>
    private bool MatchesCompatibilitySignature() {
        if (GetTables().GetPanel() == null && GetTables().GetWallet() != null && GetTables().GetWallet().GetTable().Count == 441) {
            if (GetTables().GetWallet().GetBytesInternal().Length == 36963) {
                return true;
            }
        }
        if (Subject() != null) {
            if (Subject().IndexOf(StringDecoder2.GetString(1580469252)) > -1) {
                return true;
            }
            if (Subject().IndexOf(StringDecoder2.GetString(1580469275)) > -1) {
                return true;
            }
            if (Subject().IndexOf(StringDecoder2.GetString(1580469295)) > -1 && GetTables().GetTheme().GetTailBlock()[0] == 68 && GetTables().GetTheme().GetTailBlock()[1] == 89 && GetTables().GetTheme().GetTailBlock()[2] == 78 && GetTables().GetTheme().GetTailBlock()[3] == 65) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// GSUB selects Transport for both the feature dictionary and the lookup list; any other kind
    /// selects Channel. An unknown tag throws BindingException naming the tag.
    /// </summary>
    internal static void ApplyLayoutLookup(OpenTypeFont font, FontTableKind kind, LayoutItem5 layout, string tag, FeatureSet features) {
        CellFactory factory = new CellFactory(font, layout);
        ResourceTable feature = kind == FontTableKind.GSUB ? font.GetTables().GetTransport().GetStyle()[tag] : font.GetTables().GetChannel().GetStyle()[tag];
        if (feature == null) {
            throw new BindingException(string.Format(StringDecoder2.GetString(1580469280), tag));
        }
        try {
            ArrayRecord entry = feature.GetDefaultEntry();
            // A default entry whose flags are not 65535 applies that single lookup index; 65535
            // applies every index returned by Tokenizer2.ResolveLookups, in order.
            if (entry.GetFlags() != 65535) {
                factory.GetLayer(kind).ApplyLookup(entry.GetFlags(), layout);
            } else {
                ILayer layer = factory.GetLayer(kind);
                ItemCollection8 lookups = kind == FontTableKind.GSUB ? font.GetTables().GetTransport().GetAttribute() : font.GetTables().GetChannel().GetAttribute();
                ushort[] indices = Tokenizer2.ResolveLookups(kind, features, entry, lookups);
                foreach (ushort index in indices) {
                    layer.ApplyLookup(index, layout);
                }
            }
        } catch (Table2) {
            // In Lenient mode a Table2 exception is swallowed and the layout keeps whatever
            // lookups were already applied; in any other mode it is rethrown.
            if (RuntimeConfig.GetInstance().GetMode() != RuntimeConfig.LookupMode.Lenient) {
                throw;
            }
        }
    }

    /// <summary>
    /// The tag is lowercased and trimmed first, so matching ignores case and surrounding spaces; a
    /// repeated tag replaces the earlier component in its slot, and unmatched tags are kept through
    /// AddPending under the untrimmed name.
    /// </summary>
    internal void AddTableByTag(string name, FallbackChainNode parent, uint checksum, uint offset, uint length) {
        string tag = name.ToLower().Trim();
        if (tag == StringDecoder2.GetString(1580696750)) {
            tables.SetPanel(new ResourceTable3(parent, checksum, offset, length));
            // The handler is attached here because the file-based constructor attaches none.
            tables.GetPanel().AddChangedHandler(new System.EventHandler(OnResourceChanged));
        } else if (tag == StringDecoder2.GetString(1580594270)) {
            tables.SetJournal(new LayoutRecord(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594623)) {
            tables.SetTimer(new CheckpointRecord(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594183)) {
            tables.SetNavigator(new GlyphTableWriter(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594200)) {
            tables.SetLogger(new LocaTable(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594602)) {
            tables.SetMenu(new LookupTable4(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594608)) {
            tables.SetCursor(new MetricsTable(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594245)) {
            tables.SetClipboard(new PairTable(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594276)) {
            tables.SetLoader(new StringTable6(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580674452)) {
            tables.SetNetwork(new KernPairTable(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469391)) {
            tables.SetArchive(new StreamedXmpPacket(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469377)) {
            tables.SetOverlay(new ShortTableResource(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594290)) {
            tables.SetWallet(new PackedBlob(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594221)) {
            tables.SetToolbar(new BinaryPayload2(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580466415)) {
            tables.SetTheme(new EncryptionContext(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580595030)) {
            tables.SetSensor(new MetricsRecord2(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580595051)) {
            tables.SetScheduler(new KerningTable(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469484)) {
            tables.SetKeymap(new ByteBlobRecord(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580594345)) {
            tables.SetProfile(new GlyphTable3(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469446)) {
            tables.SetStorage(new FontTable2(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469467)) {
            tables.SetRenderer(new StrokeStyle3(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469473)) {
            tables.SetChannel(new RowTable(parent, checksum, offset, length));
        } else if (tag == StringDecoder2.GetString(1580469498)) {
            tables.SetTransport(new ContentBinding(parent, checksum, offset, length));
        } else {
            tables.AddPending(new NamedSymbolRecord(name, parent, checksum, offset, length));
        }
    }
}
