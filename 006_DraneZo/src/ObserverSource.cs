/*
 * Holds several small types used by rendering and observation code. ObserverSource keeps two lists
 * of result sources and leaves the choice of RenderBase to subclasses. RenderBase runs the
 * rendering pipeline: it builds ContextSettings from RenderOptions5, formats the text, copies the
 * layout output, measures the result and writes a file name back into the options.
 * MutationObserver attaches listeners to nodes and hands queued records to its callback.
 * FileSaver, ReversedComparer, RecordFilter and Priority4 cover cache flushing to disk, reversed
 * ordering and matching of packed headers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Both lists start empty, and the getters return the live lists, so callers that add to or clear
/// them change this instance's state directly.
/// </summary>
internal abstract class ObserverSource : RenderOptions5, IRecordSink, IItemList, IItemList2
{
    internal ObserverSource()
    {
    }

    /// <summary>
    /// Each subclass decides which RenderBase implementation renders its options.
    /// </summary>
    internal abstract RenderBase CreateRenderer();
    private List<IResultSource> sourceItems = new System.Collections.Generic.List<IResultSource>();
    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.List<IResultSource> GetSourceItems()
    {
        return sourceItems;
    }
    public void AddSourceItem(IResultSource item)
    {
        sourceItems.Add((IResultSource)item);
    }
    private List<IResultSource> items = new System.Collections.Generic.List<IResultSource>();
    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.List<IResultSource> GetItems()
    {
        return items;
    }
    public void AddItem(IResultSource item)
    {
        items.Add((IResultSource)item);
    }
    public virtual string Describe()
    {
        return StringDecoder2.GetString(1579584283);
    }
}

[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("MutationObserver")]
[Scope((ElementKind)3)]
internal sealed partial class MutationObserver : ObservableModel
{
    /// <summary>
    /// Invoked by DeliverRecords with the drained records and this observer, and only when at least
    /// one record exists.
    /// </summary>
    private ElementsHandler callback;
    private BufferQueue<MutationRecord> pendingRecords;
    /// <summary>
    /// Nodes on which a listener was added, kept so that Disconnect and DeliverRecords can reach
    /// each node's listener collection later.
    /// </summary>
    private List<Node4> observedNodes;
    [ConstructorMarker]
    public MutationObserver(ElementsHandler handler)
    {
        callback = (ElementsHandler)handler;
        observedNodes = new System.Collections.Generic.List<Node4>();
        pendingRecords = new BufferQueue<MutationRecord>();
    }

    [Tag("observe")]
    public void Observe(Node4 node)
    {
        // Uses a freshly constructed MetadataDictionary, so the same defaulting and validation in
        // the two-argument overload apply to that object's initial values.
        Observe(node, new MetadataDictionary());
    }

    [Tag("observe")]
    public void Observe(Node4 node, MetadataDictionary options)
    {
        // This registration runs before any option validation, so it still takes place when one of
        // the checks below throws.
        var owner = (node).cthe;
        owner.epue.dzpc((MutationObserver)(object)this);
        // When csyn is set or csyr is non-null and csyh is false, SetFlagTwo(true) is applied to
        // the options before validation.
        if (options.csyn() != false || options.csyr() != null)
        {
            if (!options.csyh())
            {
                options.SetFlagTwo(true);
            }
        }
        // Likewise, when csyp is set and csyj is false, SetFlagThree(true) is applied.
        if (options.csyp() != false && !options.csyj())
        {
            options.SetFlagThree(true);
        }
        // Rejects options in which csyf, csyh and csyj are all false.
        if (!options.csyf() && !options.csyh() && !options.csyj())
        {
            ThrowHelper.ThrowEmptyError();
        }
        if (options.csyn() != false && !options.csyh())
        {
            ThrowHelper.ThrowEmptyError();
        }
        if (options.csyr() != null && !options.csyh())
        {
            ThrowHelper.ThrowEmptyError();
        }
        if (options.csyp() != false && !options.csyj())
        {
            ThrowHelper.ThrowEmptyError();
        }
        // cttc may return null for a node with no listener collection yet, so the search for this
        // observer's listeners is skipped in that case.
        List<ListenerCollection.Listener> ownListeners = new System.Collections.Generic.List<ListenerCollection.Listener>();
        ListenerCollection listeners = (node).GetOrCreateStore().cttc();
        if (listeners != null)
        {
            foreach (ListenerCollection.Listener listener in listeners)
            {
                if ((object)listener.source == (object)((MutationObserver)((MutationObserver)(object)this)))
                {
                    ownListeners.Add((ListenerCollection.Listener)listener);
                }
            }
        }
        // On the first observe of a node, a listener is created through cttd and the node is
        // recorded; a repeated observe only replaces the options held by the existing listeners,
        // so the node is not added to observedNodes a second time.
        if (ownListeners.Count == 0)
        {
            listeners = (node).GetOrCreateStore().cttd();
            listeners.Add((MutationObserver)(object)this, options);
            observedNodes.Add((Node4)(node));
        }
        else
        {
            foreach (ListenerCollection.Listener listener in ownListeners)
            {
                listener.target = options;
            }
        }
    }

    [Tag("disconnect")]
    public void Disconnect()
    {
        ListenerCollection listeners = null;
        foreach (Node4 node in observedNodes)
        {
            listeners = node.GetOrCreateStore().cttc();
            if (listeners != null)
            {
                listeners.RemoveBySource((MutationObserver)(object)this);
            }
        }
        // Records queued but not yet delivered are discarded along with the listeners.
        pendingRecords.Clear();
    }

    internal void DeliverRecords()
    {
        // Records are taken before the per-node cleanup runs, and the callback fires afterwards
        // only when the list is non-empty.
        System.Collections.Generic.IList<MutationRecord> records = bxvz();
        foreach (Node4 node in observedNodes)
        {
            node.GetOrCreateStore().cttc().RemoveOwnedBySource((MutationObserver)(object)this);
        }
        if (records.Count != 0)
        {
            callback((System.Collections.Generic.IList<MutationRecord>)records, (MutationObserver)(object)this);
        }
    }

    /// <summary>
    /// Records are held until DeliverRecords drains them or Disconnect clears them.
    /// </summary>
    internal void QueueRecord(MutationRecord record)
    {
        pendingRecords.Push((MutationRecord)record);
    }
}

/// <summary>
/// An immutable pair of a priority and a HeaderInfo3, because the setters are private and are only
/// called from the constructor.
/// </summary>
internal sealed class Priority4
{
    private int priority;
    private HeaderInfo3 target;
    internal Priority4(int priorityValue, HeaderInfo3 targetValue)
    {
        SetPriority((int)priorityValue);
        SetTarget((HeaderInfo3)targetValue);
    }

    internal int GetPriority()
    {
        return priority;
    }

    private void SetPriority(int value)
    {
        priority = (int)value;
    }

    internal HeaderInfo3 GetTarget()
    {
        return target;
    }

    private void SetTarget(HeaderInfo3 value)
    {
        target = (HeaderInfo3)value;
    }
}

internal sealed class FileSaver : CacheBase2
{
    private readonly string directory;
    internal FileSaver(string directoryPath, string name) : base((string)name)
    {
        directory = (string)directoryPath;
    }

    /// <summary>
    /// Returns early when both caches are empty, so no directory is created when there is nothing
    /// to write.
    /// </summary>
    internal override void Flush()
    {
        if (GetLayoutCache().Count <= 0 && GetEntries().Count <= 0)
        {
            return;
        }
        if (!System.IO.Directory.Exists(directory))
        {
            System.IO.Directory.CreateDirectory(directory);
        }
        foreach (System.Collections.Generic.KeyValuePair<string, CharMapBuilder> entry in GetLayoutCache())
        {
            // GetFileName drops any directory part of the key, so key "a/b/font.bin" is written to
            // directory/font.bin. FileMode.Create overwrites an existing file, and two keys that
            // share a file name leave only the later one on disk.
            string path = System.IO.Path.Combine((string)directory, (string)System.IO.Path.GetFileName((string)entry.Key));
            using (System.IO.FileStream stream = new System.IO.FileStream((string)path, (System.IO.FileMode)System.IO.FileMode.Create))
            {
                entry.Value.Save((System.IO.Stream)stream, (bool)true, (bool)false);
            }
        }
        foreach (ImageData image in GetEntries().Values)
        {
            string path = System.IO.Path.Combine((string)directory, (string)System.IO.Path.GetFileName((string)image.GetName()));
            using (System.IO.FileStream stream = new System.IO.FileStream((string)path, (System.IO.FileMode)System.IO.FileMode.Create))
            {
                // Writes the whole byte array of each image to its own file, again named by the
                // file-name part only.
                stream.Write((byte[])image.GetBytes(), (int)0, (int)image.GetBytes().Length);
            }
        }
    }
}

/// <summary>
/// Reverses any comparer, so sorting with it gives the opposite order to sorting with the inner
/// comparer.
/// </summary>
internal sealed class ReversedComparer<T0> : System.Collections.Generic.IComparer<T0>
{
    private readonly System.Collections.Generic.IComparer<T0> inner;

    private ReversedComparer(System.Collections.Generic.IComparer<T0> comparer)
    {
        inner = (System.Collections.Generic.IComparer<T0>)comparer;
    }

    public static ReversedComparer<T0> Wrap(System.Collections.Generic.IComparer<T0> comparer)
    {
        return new ReversedComparer<T0>((System.Collections.Generic.IComparer<T0>)comparer);
    }

    public int Compare(T0 a, T0 b)
    {
        // Swapping the arguments flips the sign. With the default int comparer, Compare(1, 2) is
        // negative, so the inner call Compare(2, 1) is positive and larger values sort first.
        return inner.Compare((T0)b, a);
    }
}

/// <summary>
/// Each of the four lists is a set of accepted values for one header field. An empty list accepts
/// any value, and a header matches only when every field is accepted.
/// </summary>
internal sealed class RecordFilter
{
    private List<short> firstShortValues = new System.Collections.Generic.List<short>();
    private List<long> longValues = new System.Collections.Generic.List<long>();
    private List<int> intValues = new System.Collections.Generic.List<int>();
    private List<short> secondShortValues = new System.Collections.Generic.List<short>();

    public RecordFilter()
    {
    }

    internal void AddFirstShort(short value)
    {
        firstShortValues.Add((short)value);
    }

    internal void AddLong(long value)
    {
        longValues.Add((long)value);
    }

    internal void AddInt(int value)
    {
        intValues.Add((int)value);
    }

    internal void AddSecondShort(short value)
    {
        secondShortValues.Add((short)value);
    }

    /// <summary>
    /// The Set methods replace all accepted values for a field with a single one, while the Add
    /// methods widen the accepted set.
    /// </summary>
    internal void SetFirstShort(short value)
    {
        firstShortValues.Clear();
        AddFirstShort((short)value);
    }

    internal void SetLong(long value)
    {
        longValues.Clear();
        AddLong((long)value);
    }

    internal void SetInt(int value)
    {
        intValues.Clear();
        AddInt((int)value);
    }

    internal void SetSecondShort(short value)
    {
        secondShortValues.Clear();
        AddSecondShort((short)value);
    }

    internal static bool Matches(RecordFilter filter, System.IO.BinaryReader reader)
    {
        // At the end of the stream, false is returned without reading anything.
        if (reader.BaseStream.Position == reader.BaseStream.Length)
        {
            return false;
        }
        PackedHeader3 header = new PackedHeader3();
        header.ReadFrom(reader);
        // Moves the stream back 8 bytes after the header read, so the reader ends where it started
        // only when ReadFrom consumes exactly 8 bytes.
        reader.BaseStream.Position -= 8L;
        return filter.Matches(header);
    }

    internal bool Matches(PackedHeader3 header)
    {
        // OR within a field, AND across fields. For example, with first-short values {1, 2} and an
        // empty long list, a header whose mid is 2 passes the first two checks. The loop keeps
        // running after a hit, which does not change the result.
        bool matched = firstShortValues.Count == 0;
        foreach (short value in firstShortValues)
        {
            matched = matched | value == header.GetMid();
        }
        if (matched == false)
        {
            return false;
        }
        matched = longValues.Count == 0;
        foreach (long value in longValues)
        {
            matched = matched | value == header.GetExtra();
        }
        if (matched == false)
        {
            return false;
        }
        matched = intValues.Count == 0;
        foreach (int value in intValues)
        {
            matched = matched | value == header.GetHigh();
        }
        if (matched == false)
        {
            return false;
        }
        matched = secondShortValues.Count == 0;
        foreach (short value in secondShortValues)
        {
            matched = matched | value == header.GetLow();
        }
        return matched;
    }

    internal PackedHeader3 Build()
    {
        // A header holds one value per field, so a filter with several accepted values for any
        // field cannot be turned into one and is rejected.
        if (firstShortValues.Count > 1 || longValues.Count > 1 || intValues.Count > 1 || secondShortValues.Count > 1)
        {
            throw new System.ArgumentException((string)StringDecoder2.GetString(1579472876));
        }
        PackedHeader3 header = new PackedHeader3();
        // Fields whose list is empty keep whatever a new PackedHeader3 holds by default.
        if (firstShortValues.Count != 0)
        {
            header.SetMid((short)firstShortValues[0]);
        }
        if (longValues.Count != 0)
        {
            header.SetExtra((long)longValues[0]);
        }
        if (intValues.Count != 0)
        {
            header.SetHigh((int)intValues[0]);
        }
        if (secondShortValues.Count != 0)
        {
            header.SetLow((short)secondShortValues[0]);
        }
        return header;
    }

    /// <summary>
    /// Every field is pinned to -1, so Matches accepts only headers whose four fields are all -1,
    /// and Build yields such a header.
    /// </summary>
    internal static RecordFilter CreateDefault()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetFirstShort((short)(-1));
        filter.SetLong((long)(-1L));
        filter.SetInt((int)(-1));
        filter.SetSecondShort((short)(-1));
        return filter;
    }
}

internal abstract class RenderBase
{
    /// <summary>
    /// Passed to every formatter through SetTokenResult; it keeps its initial value of 0 unless
    /// changed outside the methods here.
    /// </summary>
    private LicenseRequestKind licenseKind = (LicenseRequestKind)(0);
    private bool isFinished = (bool)(false);
    private long cachedLength;
    internal abstract EncodedImage2 CreateFontLookup(RenderOptions5 p0);
    internal abstract System.Drawing.SizeF MeasureRender(ContextSettings p0, GraphicsElement2 p1, System.IO.Stream p2);
    internal abstract GraphicsElement2 CreateFontResolver();

    public RenderBase()
    {
    }

    /// <summary>
    /// Format string filled by string.Format with the caption as argument 0 and the text as
    /// argument 1.
    /// </summary>
    private static readonly string template = (string)StringDecoder2.GetString(1579591058);

    internal void Report(LicenseRequestKind kind)
    {
        ArgumentInvoker invoker = ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd();
        invoker.hnie(ResourceLoader7.dzdk(), "!bc=aCi+'4", new object[] { this, kind });
    }

    /// <summary>
    /// The steps run in a fixed order. Formatting fills the settings and the layout store,
    /// WriteOutput copies and measures from them, the file name comes from the converter the first
    /// step installed, and StoreElapsed runs last. With caption "Title", the length passed is 94 +
    /// 5 = 99; a null caption gives 94.
    /// </summary>
    public System.Drawing.SizeF Render(string text, System.IO.Stream output, RenderOptions5 options)
    {
        Render((string)text, (RenderOptions5)options, out TextFormatter3 formatter, out ContextSettings settings, out GraphicsElement2 resolver);
        System.Drawing.SizeF size = WriteOutput((RenderOptions5)options, (ContextSettings)settings, (GraphicsElement2)resolver, (System.IO.Stream)output);
        options.SetFileName(BuildFileName(FindResourceCollections((ItemList11)settings.GetHandler())));
        StoreElapsed((TextFormatter3)formatter, (long)(94 + (options.GetCaption() ?? string.Empty).Length));
        return size;
    }

    private void Render(string text, RenderOptions5 options, out TextFormatter3 formatter, out ContextSettings settings, out GraphicsElement2 resolver)
    {
        settings = ContextSettings.CreateDefault(ResourceContext2.CreateFromDefaultSource());
        var target = settings;
        IWriterSource writer;
        // An uncompressed render writes through a BufferedTextWriter and a compressed one through
        // a ConsoleOutputProvider; WriteOutput later adds an extra line only in the compressed
        // case.
        if (options.GetCompressed() == (bool)(false))
        {
            writer = (IWriterSource)new BufferedTextWriter();
        }
        else
        {
            writer = (IWriterSource)new ConsoleOutputProvider();
        }
        target.SetWriter((IWriterSource)writer);
        settings.SetLayout((MemoryStreamStore)new MemoryStreamStore());
        settings.SetSecondaryFont(options.GetLayout());
        settings.SetIsVisible(options.GetShowHeader());
        settings.SetRenderer((EncodedImage2)CreateFontLookup((RenderOptions5)options));
        // A missing converter is created and stored back into the options, so the caller's options
        // keep it, and the same instance becomes the settings handler that Render later searches
        // for ResourceCollections.
        if (options.GetConverter() == null)
        {
            options.SetConverter((ItemList11)new ItemList11());
        }
        settings.SetHandler((ItemList11)options.GetConverter());
        string caption = string.IsNullOrEmpty((string)options.GetCaption()) ? (string)(string.Empty) : (string)options.GetCaption();
        string source = (string)string.Format((string)template, (object)caption, (object)text);
        resolver = CreateFontResolver();
        // The formatted source is encoded as ASCII, so any character outside ASCII reaches the
        // formatter as '?'.
        formatter = new TextFormatter3((System.IO.Stream)(new System.IO.MemoryStream((byte[])(System.Text.Encoding.ASCII.GetBytes((string)source)))), (GraphicsElement2)resolver, (ContextSettings)settings);
        formatter.SetTokenResult((LicenseRequestKind)licenseKind);
        // The foreground colour is always black, while the background colour comes from the
        // options.
        formatter.ApplyStyle(options.GetMaxItems(), options.GetOpacity(), (System.Drawing.Color)(Color.Black), options.GetBackColor());
        formatter.Execute();
        // Records whether the formatter reports it finished once Execute returns.
        isFinished = (bool)formatter.IsFinished;
    }

    private void StoreElapsed(TextFormatter3 formatter, long length)
    {
        cachedLength = (long)formatter.ComputeElapsed((long)(length));
    }

    private System.Drawing.SizeF WriteOutput(RenderOptions5 options, ContextSettings settings, GraphicsElement2 resolver, System.IO.Stream output)
    {
        if (options.GetCompressed() != false)
        {
            settings.GetWriter().GetWriter().WriteLine();
        }
        StreamEntry entry = settings.GetLayout().Open((string)(StringDecoder2.GetString(1579590687)), (bool)(false));
        // The layout entry is copied in 4096-byte chunks until Read returns 0, and only when both
        // the entry stream and the caller's output stream exist; otherwise nothing is copied.
        if (entry.GetStream() != null && options.GetOutputStream() != null)
        {
            byte[] buffer = new byte[4096];
            int read;
            while ((read = entry.GetStream().Read((byte[])buffer, (int)0, (int)(4096))) > 0)
            {
                options.GetOutputStream().Write((byte[])buffer, (int)0, (int)read);
            }
        }
        if (options.GetResolver() != null)
        {
            ((MemoryStreamStore)(object)(settings.GetLayout())).CopyTo(options.GetResolver());
        }
        // Measurement happens after the copies, using the caller's output stream rather than the
        // options' output stream.
        return MeasureRender((ContextSettings)settings, (GraphicsElement2)resolver, (System.IO.Stream)output);
    }

    private static ResourceCollections FindResourceCollections(ItemList11 list)
    {
        // Returns the first item in the converter that is a ResourceCollections, or null for an
        // empty list or when none is found.
        if (list.Count == 0)
        {
            return null;
        }
        else
        {
            foreach (LabeledObject item in list)
            {
                if (item is ResourceCollections)
                {
                    return (ResourceCollections)item;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A null collection gives a null file name. Otherwise the name is the trimmed collection name,
    /// joined by a decoded separator to the key of the first path record whose mode is ActionCode
    /// 100. When no record has that mode, the trimmed name is returned alone.
    /// </summary>
    private static string BuildFileName(ResourceCollections collections)
    {
        string fileName;
        if (collections == null)
        {
            fileName = null;
        }
        else
        {
            fileName = (string)(collections.GetName().Trim());
            foreach (Record record in collections.GetPaths())
            {
                if (!record.GetMode().Equals((ActionCode)(100)))
                {
                    continue;
                }
                fileName = (string)(fileName + StringDecoder2.GetString(1579590702) + record.GetKey());
                break;
            }
        }
        return fileName;
    }

    /// <summary>
    /// Holds the value computed by the last StoreElapsed call, which is 0 before any Render.
    /// </summary>
    internal long GetCachedLength()
    {
        return (long)(cachedLength);
    }

    internal bool IsReady
    {
        get => (bool)((bool)(ResourceLoader7.dje_zCYN3WPPNSMKC6JEYB46E74RECNGFQSHUM7ECF7CXVTUCRTC43P52TQ5LEPNQ_ejd().hnhi((System.IO.Stream)(ResourceLoader7.dzdk()), "enAf6Ci+'4", new object[] { this })));
    }
}
