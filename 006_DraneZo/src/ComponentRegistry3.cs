/// <summary>
/// Holds one reference per table type, and most setters also file the object in the sorted tables
/// map under the name its type reports, so a table can be reached either by typed getter or by
/// name. Instances come only from Create or Clone, since the constructor is private. SetLayout and
/// SetTag update their fields without touching the map, and pending collects NamedSymbolRecord
/// entries in call order. Clone builds a copy that shares most table objects with the source, but
/// wraps the glyph writer and loca table in new objects and takes its own map.
/// </summary>
internal sealed class ComponentRegistry3 {
    private RowTable channel;

    private ContentBinding transport;

    private StrokeStyle3 renderer;

    private FileHeader layout;

    private CheckpointRecord timer;

    private ResourceTable3 panel;

    private LayoutRecord journal;

    private GlyphTableWriter navigator;

    private LocaTable logger;

    private LookupTable4 menu;

    private MetricsTable cursor;

    private PairTable clipboard;

    private StringTable6 loader;

    private KernPairTable network;

    private StreamedXmpPacket archive;

    private ShortTableResource overlay;

    private PackedBlob wallet;

    private BinaryPayload2 toolbar;

    private EncryptionContext theme;

    private MetricsRecord2 sensor;

    private KerningTable scheduler;

    private ByteBlobRecord keymap;

    private GlyphTable3 profile;

    private FontTable2 storage;

    private string tag;

    /// <summary>
    /// Setting a field directly, as Clone does, leaves this map unchanged, which is why Clone
    /// copies the source map as a whole.
    /// </summary>
    internal System.Collections.Generic.SortedDictionary<string, DataBlock7> tables = new System.Collections.Generic.SortedDictionary<string, DataBlock7>();

    /// <summary>
    /// Kept in the order AddPending was called, duplicates included.
    /// </summary>
    private System.Collections.Generic.List<NamedSymbolRecord> pending = new System.Collections.Generic.List<NamedSymbolRecord>();

    private ComponentRegistry3() {
    }

    public RowTable GetChannel() {
        {
            RowTable value = this.channel;
            return value;
        }
    }

    public void SetChannel(RowTable value) {
        {
            this.channel = value;
            // Storing in both the field and the map keeps the two views in step; passing null
            // stores a null entry under the key rather than removing it.
            this.tables[RowTable.GetTableName()] = value;
        }
    }

    public ContentBinding GetTransport() {
        {
            ContentBinding value = this.transport;
            return value;
        }
    }

    public void SetTransport(ContentBinding value) {
        {
            this.transport = value;
            // Each setter asks its type for the key, so two types reporting the same name would
            // overwrite each other's entry.
            this.tables[ContentBinding.GetName()] = value;
        }
    }

    public StrokeStyle3 GetRenderer() {
        {
            StrokeStyle3 value = this.renderer;
            return value;
        }
    }

    public void SetRenderer(StrokeStyle3 value) {
        {
            this.renderer = value;
            this.tables[StrokeStyle3.GetTypeName()] = value;
        }
    }

    /// <summary>
    /// Along with Clone, the only way outside this class to get an instance; it starts with every
    /// field null and both collections empty.
    /// </summary>
    internal static ComponentRegistry3 Create() {
        return new ComponentRegistry3();
    }

    internal FileHeader GetLayout() {
        {
            FileHeader value = this.layout;
            return value;
        }
    }

    /// <summary>
    /// Unlike the table setters, this leaves the map alone, so the header is not added to tables.
    /// </summary>
    internal void SetLayout(FileHeader value) {
        this.layout = value;
    }

    public CheckpointRecord GetTimer() {
        {
            CheckpointRecord value = this.timer;
            return value;
        }
    }

    internal void SetTimer(CheckpointRecord value) {
        {
            this.timer = value;
            // SetTimer and the setters after it are internal, while SetChannel, SetTransport and
            // SetRenderer are public.
            this.tables[CheckpointRecord.Kind()] = value;
        }
    }

    public ResourceTable3 GetPanel() {
        {
            ResourceTable3 value = this.panel;
            return value;
        }
    }

    internal void SetPanel(ResourceTable3 value) {
        {
            this.panel = value;
            this.tables[ResourceTable3.GetTableName()] = value;
        }
    }

    public LayoutRecord GetJournal() {
        {
            LayoutRecord value = this.journal;
            return value;
        }
    }

    internal void SetJournal(LayoutRecord value) {
        {
            this.journal = value;
            this.tables[LayoutRecord.GetDisplayName()] = value;
        }
    }

    /// <summary>
    /// Returns the logger field, the LocaTable set through SetLogger; the GlyphTableWriter in
    /// navigator is read through GetNavigatorCopy.
    /// </summary>
    public LocaTable GetNavigator() {
        {
            LocaTable value = this.logger;
            return value;
        }
    }

    /// <summary>
    /// Files the value under LocaTable's tag; Clone calls this with a LazyOffsets built from the
    /// source's table.
    /// </summary>
    internal void SetLogger(LocaTable value) {
        {
            this.logger = value;
            this.tables[LocaTable.GetTableTag()] = value;
        }
    }

    public GlyphTableWriter GetNavigatorCopy() {
        {
            GlyphTableWriter value = this.navigator;
            return value;
        }
    }

    /// <summary>
    /// Clone passes a FontSubsetter5 wrapping the source's writer here.
    /// </summary>
    internal void SetNavigator(GlyphTableWriter value) {
        {
            this.navigator = value;
            this.tables[GlyphTableWriter.TableName()] = value;
        }
    }

    public LookupTable4 GetMenu() {
        {
            LookupTable4 value = this.menu;
            return value;
        }
    }

    internal void SetMenu(LookupTable4 value) {
        {
            this.menu = value;
            this.tables[LookupTable4.GetTableName()] = value;
        }
    }

    public MetricsTable GetCursor() {
        {
            MetricsTable value = this.cursor;
            return value;
        }
    }

    internal void SetCursor(MetricsTable value) {
        {
            this.cursor = value;
            this.tables[MetricsTable.DisplayName()] = value;
        }
    }

    public PairTable GetClipboard() {
        {
            PairTable value = this.clipboard;
            return value;
        }
    }

    internal void SetClipboard(PairTable value) {
        {
            this.clipboard = value;
            this.tables[PairTable.GetFormatName()] = value;
        }
    }

    public StringTable6 GetLoader() {
        {
            StringTable6 value = this.loader;
            return value;
        }
    }

    internal void SetLoader(StringTable6 value) {
        {
            this.loader = value;
            this.tables[StringTable6.GetTypeLabel()] = value;
        }
    }

    /// <summary>
    /// Internal, unlike most getters, so only code in this assembly can read the kern pair table.
    /// </summary>
    internal KernPairTable GetNetwork() {
        {
            KernPairTable value = this.network;
            return value;
        }
    }

    internal void SetNetwork(KernPairTable value) {
        {
            this.network = value;
            this.tables[KernPairTable.GetTableName()] = value;
        }
    }

    public StreamedXmpPacket GetArchive() {
        {
            StreamedXmpPacket value = this.archive;
            return value;
        }
    }

    internal void SetArchive(StreamedXmpPacket value) {
        {
            this.archive = value;
            this.tables[StreamedXmpPacket.GetPacketName()] = value;
        }
    }

    public ShortTableResource GetOverlay() {
        {
            ShortTableResource value = this.overlay;
            return value;
        }
    }

    internal void SetOverlay(ShortTableResource value) {
        {
            this.overlay = value;
            this.tables[ShortTableResource.GetTagName()] = value;
        }
    }

    public PackedBlob GetWallet() {
        {
            PackedBlob value = this.wallet;
            return value;
        }
    }

    internal void SetWallet(PackedBlob value) {
        {
            this.wallet = value;
            this.tables[PackedBlob.GetName()] = value;
        }
    }

    public BinaryPayload2 GetToolbar() {
        {
            BinaryPayload2 value = this.toolbar;
            return value;
        }
    }

    internal void SetToolbar(BinaryPayload2 value) {
        {
            this.toolbar = value;
            this.tables[BinaryPayload2.GetTypeName()] = value;
        }
    }

    public EncryptionContext GetTheme() {
        {
            EncryptionContext value = this.theme;
            return value;
        }
    }

    internal void SetTheme(EncryptionContext value) {
        {
            this.theme = value;
            this.tables[EncryptionContext.GetKindName()] = value;
        }
    }

    public MetricsRecord2 GetSensor() {
        {
            MetricsRecord2 value = this.sensor;
            return value;
        }
    }

    internal void SetSensor(MetricsRecord2 value) {
        {
            this.sensor = value;
            this.tables[MetricsRecord2.GetTypeDescription()] = value;
        }
    }

    public KerningTable GetScheduler() {
        {
            KerningTable value = this.scheduler;
            return value;
        }
    }

    internal void SetScheduler(KerningTable value) {
        {
            this.scheduler = value;
            this.tables[KerningTable.GetTableName()] = value;
        }
    }

    public ByteBlobRecord GetKeymap() {
        {
            ByteBlobRecord value = this.keymap;
            return value;
        }
    }

    internal void SetKeymap(ByteBlobRecord value) {
        {
            this.keymap = value;
            this.tables[ByteBlobRecord.GetTypeName()] = value;
        }
    }

    public GlyphTable3 GetProfile() {
        {
            GlyphTable3 value = this.profile;
            return value;
        }
    }

    internal void SetProfile(GlyphTable3 value) {
        {
            this.profile = value;
            this.tables[GlyphTable3.GetTableTag()] = value;
        }
    }

    public FontTable2 GetStorage() {
        {
            FontTable2 value = this.storage;
            return value;
        }
    }

    internal void SetStorage(FontTable2 value) {
        {
            this.storage = value;
            this.tables[FontTable2.GetTableTag()] = value;
        }
    }

    internal NamedSymbolRecord[] GetPending() {
        {
            // Returns a snapshot array, so later AddPending calls do not change an array already
            // handed out.
            NamedSymbolRecord[] value = this.pending.ToArray();
            return value;
        }
    }

    internal void AddPending(NamedSymbolRecord record) {
        {
            // Has no null or duplicate check; every call appends one entry.
            this.pending.Add(record);
        }
    }

    internal string GetTag() {
        {
            string value = this.tag;
            return value;
        }
    }

    /// <summary>
    /// Like SetLayout, this keeps the tag out of the map.
    /// </summary>
    internal void SetTag(string value) {
        this.tag = value;
    }

    /// <summary>
    /// Copies are shallow: apart from the two wrapped tables, the copy refers to the same table
    /// objects as the source, so a change to one of those objects is seen through both registries.
    /// </summary>
    internal static ComponentRegistry3 Clone(ComponentRegistry3 source) {
        ComponentRegistry3 copy = new ComponentRegistry3();
        // layout, tag and pending are not copied, so the clone starts with a null header, a null
        // tag and an empty pending list.
        copy.timer = source.timer;
        copy.panel = source.panel;
        copy.journal = source.journal;
        // These two setters run before tables is copied from the source, so their map entries are
        // written again after the copy.
        copy.SetNavigator(new FontSubsetter5(source.GetNavigatorCopy()));
        // source.GetNavigator() yields the source's LocaTable, which LazyOffsets wraps.
        copy.SetLogger(new LazyOffsets(source.GetNavigator()));
        copy.menu = source.menu;
        copy.cursor = source.cursor;
        copy.clipboard = source.clipboard;
        copy.loader = source.loader;
        copy.network = source.network;
        copy.archive = source.archive;
        copy.overlay = source.overlay;
        copy.wallet = source.wallet;
        copy.toolbar = source.toolbar;
        copy.theme = source.theme;
        copy.renderer = source.renderer;
        copy.transport = source.transport;
        copy.channel = source.channel;
        copy.sensor = source.sensor;
        copy.scheduler = source.scheduler;
        copy.keymap = source.keymap;
        copy.profile = source.profile;
        copy.storage = source.storage;
        // The copy gets its own dictionary, so setters on either instance afterwards change only
        // that instance's map.
        copy.tables = new System.Collections.Generic.SortedDictionary<string, DataBlock7>(source.tables);
        // Without these two lines, the map would still hold the source's unwrapped writer and loca
        // table from the copied dictionary while the fields hold the wrappers.
        copy.tables[GlyphTableWriter.TableName()] = copy.navigator;
        copy.tables[LocaTable.GetTableTag()] = copy.logger;
        return copy;
    }
}
