/*
 * Exposes a compact-font-format element whose state lives in a current ArchiveModel cell plus a
 * ChannelHub of segmented buffers. The parameterless constructor fills a ByteQuad header, copies
 * its fourth byte as flags onto the hub's four channels and the cell's three buffers, and creates
 * the cell with no author segment; the font-file constructor only runs the shared setup. A glyph
 * request goes from a name through the NameTable7 index map to a SymbolKey raw value, which
 * selects a segment of the primary channel that a TokenProcessor replays into a ShapeContainer.
 * The author name is kept as an ASCII segment in the hub's first channel, and OnChannelChanged
 * keeps the cell's pending name and stored segment index in step with edits to that channel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal class ScriptSession : PdfElement
{
    /// <summary>
    /// Lets an IPropertyWriter caller reach the session's private identifier and name-registration
    /// methods; GetCallback creates one instance on first use and reuses it.
    /// </summary>
    private sealed class Bridge : IPropertyWriter
    {
        private ScriptSession owner;

        public Bridge(ScriptSession owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Delegates to CreateIdentifier, which always throws ElementNotFoundException, so this
        /// never returns a glyph.
        /// </summary>
        public GlyphInfo __n9fa57f0fd887a0dc7cada8e3(ShapeContainer container)
        {
            return owner.CreateIdentifier(container);
        }

        public void SetProperty(GlyphInfo glyph, uint value)
        {
            owner.RegisterName(glyph, value);
        }

        public void SetPropertyWithName(GlyphInfo glyph, uint value, string name)
        {
            owner.RegisterName(glyph, value, name);
        }
    }

    /// <summary>
    /// Only the parameterless constructor assigns this; BeginUpdate, EndUpdate and IsDirty are the
    /// members here that check it for null.
    /// </summary>
    private ArchiveModel currentCell;

    private MetricsProvider2 metrics;

    private ChannelHub channels;

    private NameTable7 nameTable;

    private FontFile2 fontFile;

    private LocaleTable2 handler;

    private LocaleTable2 renderer;

    private LevelHolder2 record;

    private SettingsAccessor accessor;

    private Bridge bridge;

    /// <summary>
    /// Remembers a BeginUpdate made while no cell exists; EndUpdate clears it and IsDirty ORs it
    /// into the cell's own state.
    /// </summary>
    private bool updatePending;

    /// <summary>
    /// Handed out by GetIndices; nothing in this class adds to it.
    /// </summary>
    private List<int> indices = new List<int>();

    /// <summary>
    /// Separate lock objects let the handler and the renderer be created lazily without blocking
    /// each other.
    /// </summary>
    private object handlerLock = new object();

    private object rendererLock = new object();

    internal ScriptSession(FontFile2 fontFile)
    {
        Initialize();
        this.fontFile = fontFile;
    }

    internal ScriptSession()
    {
        Initialize();
        // Order matters: InitializeHeader writes bytes 1, 0, 4 and 2, and the next two steps read
        // the fourth byte to set buffer flags.
        InitializeHeader(channels.GetRegistry().dgsh());
        InitializeChannels(channels.GetRegistry().dgsh());
        InitializeCell(channels.GetRegistry().dgsh());
    }

    private void Initialize()
    {
        metrics = new MetricsProvider2(this);
        channels = new ChannelHub(this);
        nameTable = new NameTable7(this);
        record = RuntimeConfig.GetDefaultStore();
        // The first channel holds the author segment, so this subscription is what keeps the
        // cell's pending name and index current when that channel is edited.
        channels.GetFirstChannel().AddChangedHandler(OnChannelChanged);
    }

    private void InitializeCell(ByteQuad quad)
    {
        SetCurrentCell(new ArchiveModel(this, true));
        // -1 means no author segment yet; SetAuthor reads -1 as a request to append rather than
        // replace.
        GetCurrentCell().SetErrorCount(-1);
        GetCurrentCell().SetHandler(new CodecSettings());
        SegmentedBuffer primary = GetCurrentCell().GetPrimaryChannel();
        SegmentedBuffer secondary = GetCurrentCell().GetSecondaryChannel();
        SegmentedBuffer formatter = GetCurrentCell().GetFormatter();
        byte flags = quad.GetFourthByte();
        formatter.SetFlags(flags);
        secondary.SetFlags(flags);
        primary.SetFlags(flags);
    }

    private void InitializeHeader(ByteQuad quad)
    {
        quad.SetFirstByte(1);
        quad.SetSecondByte(0);
        quad.SetThirdByte(4);
        quad.SetFourthByte(2);
    }

    private void InitializeChannels(ByteQuad quad)
    {
        SegmentedBuffer first = channels.GetFirstChannel();
        SegmentedBuffer second = channels.GetSecondChannel();
        SegmentedBuffer third = channels.GetThirdChannel();
        SegmentedBuffer fourth = channels.GetFourthChannel();
        byte flags = quad.GetFourthByte();
        fourth.SetFlags(flags);
        third.SetFlags(flags);
        second.SetFlags(flags);
        first.SetFlags(flags);
    }

    internal ChannelHub GetEngineRef()
    {
        return channels;
    }

    internal ArchiveModel GetCurrentCell()
    {
        return currentCell;
    }

    internal void SetCurrentCell(ArchiveModel cell)
    {
        currentCell = cell;
    }

    internal List<int> GetIndices()
    {
        return indices;
    }

    [SpecialName]
    public override FontFormat Id()
    {
        return FontFormat.CompactFontFormat;
    }

    [SpecialName]
    public override string Subject()
    {
        return GetCurrentCell().ReadMessage();
    }

    [SpecialName]
    public override void SetSubject(string value)
    {
        GetCurrentCell().WriteMessage(value);
    }

    [SpecialName]
    public override string Author()
    {
        return GetCurrentCell().GetPendingName();
    }

    [SpecialName]
    public override void SetAuthor(string value)
    {
        // Null becomes empty. If the stored index is -1 or past the last segment (index 5 with 3
        // segments, last index 2), the ASCII bytes are appended and the index becomes the new last
        // segment, 3; otherwise that segment is replaced in place. Encoding.ASCII turns characters
        // outside ASCII into '?'.
        SegmentedBuffer channel = channels.GetFirstChannel();
        if (value == null)
        {
            value = string.Empty;
        }
        if (GetCurrentCell().GetErrorCount() == -1 || GetCurrentCell().GetErrorCount() > channel.GetSegmentCount() - 1)
        {
            channel.AppendSegment(System.Text.Encoding.ASCII.GetBytes(value));
            GetCurrentCell().SetPendingName(value);
            GetCurrentCell().SetErrorCount(channel.GetSegmentCount() - 1);
        }
        else
        {
            channel.ReplaceSegment(System.Text.Encoding.ASCII.GetBytes(value), GetCurrentCell().GetErrorCount());
            GetCurrentCell().SetPendingName(value);
        }
    }

    [SpecialName]
    public override LocaleTable2 Handler()
    {
        // Double-checked locking: the lock is taken only while the field is still null. The table
        // is built from the author name at first access, falling back to empty, and a later
        // SetAuthor does not rebuild it.
        if (handler == null)
        {
            lock (handlerLock)
            {
                if (handler == null)
                {
                    handler = new LocaleTable2(Author() ?? "");
                }
            }
        }
        return handler;
    }

    [SpecialName]
    internal override void SetHandler(LocaleTable2 value)
    {
        handler = value;
    }

    [SpecialName]
    public override LocaleTable2 __nbabd8b3e06ba6fad3605ac88()
    {
        // Same lazy pattern as Handler, with its own lock, also seeded from the author name at
        // first access.
        if (renderer == null)
        {
            lock (rendererLock)
            {
                if (renderer == null)
                {
                    renderer = new LocaleTable2(Author() ?? "");
                }
            }
        }
        return renderer;
    }

    [SpecialName]
    internal override void SetRenderer(LocaleTable2 value)
    {
        renderer = value;
    }

    [SpecialName]
    public override string Title()
    {
        return GetCurrentCell().GetLastMessage();
    }

    [SpecialName]
    public override void SetTitle(string value)
    {
        GetCurrentCell().SetLastMessage(value);
    }

    [SpecialName]
    public override ElementKind6 Kind()
    {
        return GetCurrentCell().GetStatus();
    }

    public bool IsLocked()
    {
        return GetCurrentCell().GetRenderer().ghyz();
    }

    [SpecialName]
    public override int Depth()
    {
        return GetCurrentCell().GetPrimaryChannel().GetSegmentCount();
    }

    [SpecialName]
    public override IShapeStyle FontSet()
    {
        return metrics;
    }

    [SpecialName]
    public override IObjectTable Encoding()
    {
        return nameTable;
    }

    [SpecialName]
    public override FontFileKind Level()
    {
        return (FontFileKind)1;
    }

    [SpecialName]
    public override FontFile2 Context()
    {
        return fontFile;
    }

    internal ChannelHub GetEngine()
    {
        return channels;
    }

    public LevelHolder2 GetRecord()
    {
        return record;
    }

    public void SetRecord(LevelHolder2 value)
    {
        record = value;
    }

    public override Binder2 BuildMetrics()
    {
        return new LinkedSource(this);
    }

    public override ShapeContainer __nd04cf4932fefe935aafe3d7d(GlyphInfo glyph)
    {
        // A SymbolKey is treated as a numeric segment index and a LabelValue2 as a name; any other
        // GlyphInfo type throws InvalidSeriesException.
        if (glyph is SymbolKey key)
        {
            return GetShape(key.GetRawValue());
        }
        if (glyph is LabelValue2 label)
        {
            return GetShape(label.GetText());
        }
        throw new InvalidSeriesException(StringDecoder2.GetString(1580568918));
    }

    public ShapeContainer GetShape(string name)
    {
        // An unknown name yields null here instead of an exception.
        int num = FindIndex(name);
        if (num != -1)
        {
            return GetShape((uint)num);
        }
        return null;
    }

    public int FindIndex(string name)
    {
        // The name maps to a ushort key in the table; the entry found under that key is cast to
        // SymbolKey, and its raw value is the segment index. Unknown names give -1.
        if (Encoding() is NameTable7 table)
        {
            IntRegistry map = table.GetAllIndexMap();
            if (map.ContainsKey(name))
            {
                SymbolKey key = (SymbolKey)Encoding().Lookup((ushort)map[name]);
                return (int)key.GetRawValue();
            }
        }
        return -1;
    }

    public ShapeContainer GetShape(uint index)
    {
        ContextBase3 context = GetCurrentCell();
        // With children present, the sink yields a byte that picks the child context; a byte
        // outside the array keeps the cell itself, for example b = 5 with 3 children.
        if (GetCurrentCell().GetChildren() != null && GetCurrentCell().GetChildren().Length != 0)
        {
            byte b = GetCurrentCell().GetSink().givs((int)index);
            if (b < GetCurrentCell().GetChildren().Length)
            {
                context = GetCurrentCell().GetChildren()[b];
            }
        }
        // The horizontal offset taken from the chosen context is set on the canvas before the path
        // runs.
        double num = PdfUtils.GetFirstCount(context);
        SegmentedBuffer buffer = context.GetOwner().GetPrimaryChannel();
        // The index selects a start and length inside the primary channel's data array. The item
        // is set as the processor's pending task before ProcessPath, so the processed path reaches
        // the container that is returned.
        buffer.GetSegmentRange((int)index, out var start, out var length);
        TokenProcessor processor = new TokenProcessor(context.GetRenderer().ghzx());
        ShapeContainer container = new ShapeContainer();
        gq item = new gq(processor, this, context, container);
        processor.SetPendingTask(item);
        item.GetCanvas().SetOffsetX(num);
        processor.ProcessPath(new BufferChain(buffer.ToDataArray(), start, length));
        manager.ezsr(1);
        return container;
    }

    public override GlyphInfo[] GetItems()
    {
        // Names are returned only when the session is not locked, a cell and store exist, and the
        // store's bkko array has at least Depth() entries; otherwise SymbolKeys 0 to n-1 are
        // returned. With Depth 3 and a bkko of length 2, the numeric list is used.
        if (!IsLocked())
        {
            if (GetCurrentCell() != null && GetCurrentCell().GetStore() != null)
            {
                int num = Depth();
                if (GetCurrentCell().GetStore().bkko().Length < num)
                {
                    return CreateNumericItems();
                }
                LabelValue2[] array = new LabelValue2[num];
                // Slot 0 always holds the empty label; slot i takes the NameTable7 name at
                // bkko[i].
                array[0] = new LabelValue2(LabelValue2.GetEmptyInstance().GetText());
                for (int i = 1; i < array.Length; i++)
                {
                    array[i] = new LabelValue2((Encoding() as NameTable7).GetNameAt(GetCurrentCell().GetStore().bkko()[i]));
                }
                return array;
            }
            return CreateNumericItems();
        }
        return CreateNumericItems();
    }

    public override PdfElement Attach(FontFormat format)
    {
        // CompactFontFormat builds the path with option 0 and OTF with option 4; any other format
        // throws ElementNotFoundException.
        return format switch
        {
            FontFormat.CompactFontFormat => Platform2.fkkd().fkki().CreatePath(this, (Options2)0)
                .__n943e6645fc2105317a632c45(), 
            FontFormat.OTF => Platform2.fkkd().fkki().CreatePath(this, (Options2)4)
                .__n943e6645fc2105317a632c45(), 
            _ => throw new ElementNotFoundException(), 
        };
    }

    public IChecksumSource CreateHandle(opt option)
    {
        // None reads the first channel, the one holding the author segment; WinchAscent reads the
        // third channel through an adapter bound to this session; any other option returns null.
        return option switch
        {
            opt.None => new WrappedList(new AsciiStringTable(channels.GetFirstChannel())), 
            opt.WinchAscent => new StringListAdapter(new AsciiStringTable(channels.GetThirdChannel()), this), 
            _ => null, 
        };
    }

    public SettingsAccessor GetAccessor()
    {
        // Created on first call without a lock, unlike the handler and renderer.
        if (accessor == null)
        {
            accessor = new eia(GetCurrentCell());
        }
        return accessor;
    }

    internal ushort[] GetMapping()
    {
        return GetCurrentCell().GetStore().bkko();
    }

    internal double GetWeight(int index)
    {
        // A negative or out-of-range index returns -1.0. Otherwise the shape for bkkq[index] is
        // fully processed on each call just to read its X offset.
        if (index < 0 || GetCurrentCell().GetStore().bkkq().Length <= index)
        {
            return -1.0;
        }
        ShapeContainer container = GetShape((uint)GetCurrentCell().GetStore().bkkq()[index]);
        return container.GetOffsetX();
    }

    private void OnChannelChanged(object sender, EventArgs e)
    {
        SegmentedBuffer.SegmentChangedArgs args = e as SegmentedBuffer.SegmentChangedArgs;
        SegmentedBuffer.qjt kind = args.ChangeKind;
        // Kind 0 at the stored author index, or any change that leaves the channel empty, resets
        // the cell to -1 with an empty name.
        if ((int)kind == 0)
        {
            if (GetCurrentCell().GetErrorCount() == args.Index || (sender as SegmentedBuffer).GetSegmentCount() == 0)
            {
                GetCurrentCell().SetErrorCount(-1);
                GetCurrentCell().SetPendingName(string.Empty);
            }
        }
        else if (kind == (SegmentedBuffer.qjt)2 && args.Index == GetCurrentCell().GetErrorCount())
        {
            GetCurrentCell().SetPendingName(System.Text.Encoding.ASCII.GetString(args.eort));
        }
    }

    internal IPropertyWriter GetCallback()
    {
        return bridge ?? (bridge = new Bridge(this));
    }

    private GlyphInfo CreateIdentifier(ShapeContainer container)
    {
        throw new ElementNotFoundException();
    }

    private void RegisterName(GlyphInfo glyph, uint value)
    {
        nameTable.RegisterName(ResolveIndex(glyph), value);
    }

    private void RegisterName(GlyphInfo glyph, uint value, string name)
    {
        nameTable.RegisterName(ResolveIndex(glyph), value, name);
    }

    private uint ResolveIndex(GlyphInfo glyph)
    {
        // Labels resolve through the table's long index map and throw if the name is absent; any
        // other glyph is cast to SymbolKey and its raw value is used.
        if (!(glyph is LabelValue2 label))
        {
            return (glyph as SymbolKey).GetRawValue();
        }
        return (uint)nameTable.GetLongIndexMap()[label.GetText()];
    }

    private GlyphInfo[] CreateNumericItems()
    {
        // One SymbolKey per primary-channel segment, each numbered by its position, so a 4-segment
        // channel gives keys 0, 1, 2 and 3.
        GlyphInfo[] array = new GlyphInfo[GetCurrentCell().GetPrimaryChannel().GetSegmentCount()];
        int num = 0;
        for (int i = 0; i < GetCurrentCell().GetPrimaryChannel().GetSegmentCount(); i++)
        {
            array[num] = new SymbolKey((uint)i);
            num++;
        }
        return array;
    }

    internal void BeginUpdate()
    {
        // Without a cell, the request is recorded so that IsDirty still reports it.
        if (GetCurrentCell() != null)
        {
            GetCurrentCell().__n926dca741a8e52bf50eede3d();
        }
        else
        {
            updatePending = true;
        }
    }

    internal void EndUpdate()
    {
        if (GetCurrentCell() != null)
        {
            GetCurrentCell().Finish();
        }
        // Cleared whether or not a cell existed to finish.
        updatePending = false;
    }

    internal bool IsDirty()
    {
        if (GetCurrentCell() != null)
        {
            // Dirty if the cell reports so or a BeginUpdate is still pending.
            return GetCurrentCell().__na7e613431acabb5d6db50da7() || updatePending;
        }
        return updatePending;
    }
}
