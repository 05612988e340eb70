/*
 * Holds several independent helpers: a page-layout node that tests page conditions and binds to a
 * named layout, platform and process utilities, a byte-buffer block base, an exception wrapper,
 * and a timestamp index. The index maps sorted timestamps to shared entries, packs them into
 * 512-byte pages on save and rebuilds them on load. Further down are a node resolver, a line-join
 * lookup, a bit-packed text record writer, a reader-driven factory and an element pair. Defining
 * TRACE keeps the Trace.WriteLine calls in SampleIndex.TraceEntry compiled in, since Trace methods
 * are conditional on that symbol.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Layout node that reads a master reference and three condition codes, registers with its parent
/// repeat node, and later resolves the referenced layout from a registry.
/// </summary>
internal sealed class PageLayoutContext : TreeNodeBase
{
    private string masterReference;

    /// <summary>
    /// Stays null until BindLayout finds the master reference, and stays null if the lookup misses.
    /// </summary>
    private GlyphTable2 layout;

    private int pagePosition;

    private int oddOrEven;

    private int blankOrNotBlank;

    /// <summary>
    /// Reads all four values before the check, so an empty master reference is reported without
    /// interrupting the other reads.
    /// </summary>
    public override void ReadIdentity(ParseContext context)
    {
        masterReference = context.alau(PropertyId.PR_MASTER_REFERENCE).__n0e0ca680fc98242befd8ef07();
        pagePosition = context.alau(PropertyId.PR_PAGE_POSITION).__n89fb19598f301a1da5586b5c();
        oddOrEven = context.alau(PropertyId.PR_ODD_OR_EVEN).__n89fb19598f301a1da5586b5c();
        blankOrNotBlank = context.alau(PropertyId.FO_FLOW).__n89fb19598f301a1da5586b5c();
        if (string.IsNullOrEmpty(masterReference))
        {
            ajwx(StringDecoder2.GetString(1580716958));
        }
    }

    internal override void RegisterIdentity()
    {
        // The parent must be a RepeatNode; the cast in GetRepeatNode throws InvalidCastException
        // otherwise.
        GetRepeatNode().AddItem(this);
    }

    private RepeatNode GetRepeatNode()
    {
        return (RepeatNode)ajwi;
    }

    internal override void Dispatch(IViewportInfo viewport, string name, string value)
    {
        ajwv(viewport, name, value);
    }

    /// <summary>
    /// All three groups must match, and code 8 in each group matches any page. Position 186 needs a
    /// page that is both first and last, and 117 needs one that is neither. Example: position 50,
    /// parity 99, blank code 8 emits only for a first odd page, blank or not. Any code not listed
    /// in a group yields false.
    /// </summary>
    internal bool ShouldEmit(bool isOdd, bool isFirst, bool isLast, bool isBlank)
    {
        if (pagePosition == 8 || (pagePosition == 50 && isFirst) || ((pagePosition == 72 && isLast) || (pagePosition == 186 && isFirst && isLast) || (pagePosition == 117 && !(isFirst || isLast))))
        {
            if (oddOrEven == 8 || (oddOrEven == 99 && isOdd) || (oddOrEven == 43 && !isOdd))
            {
                return blankOrNotBlank == 8 || (blankOrNotBlank == 16 && isBlank) || (blankOrNotBlank == 98 && !isBlank);
            }
        }
        return false;
    }

    public GlyphTable2 GetLayout()
    {
        return layout;
    }

    public int GetPagePosition()
    {
        return pagePosition;
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580716633);
    }

    public override int GetElementId()
    {
        return 12;
    }

    /// <summary>
    /// Call after ReadIdentity so masterReference is set. On a miss the problem is passed to a
    /// resolved service, and layout remains null.
    /// </summary>
    public void BindLayout(ResourceRegistry3 registry)
    {
        layout = registry.FindItem(masterReference);
        if (layout == null)
        {
            ServiceLocator3.ResolveService(ajwn().fbvr()).__n45fa40180b7583be20b5c18c(this, ajwi.ajxd(), masterReference, ajwm());
        }
    }
}

internal sealed class PlatformHelper : DynamicMemberBase
{
    public static readonly long UnixEpochTicks;

    public PlatformHelper()
    {
        InitializeBase(this);
    }

    static PlatformHelper()
    {
        // Ticks of midnight 1970-01-01; the tick count is the same whatever DateTimeKind the value
        // carries.
        UnixEpochTicks = new DateTime(1970, 1, 1).Ticks;
    }

    protected static void InitializeBase(PlatformHelper helper)
    {
    }

    /// <summary>
    /// The three text comparisons on the platform's description run first. Only if none matches are
    /// the numeric codes 4, 6 and 128 tested, and they share the second text branch's result; every
    /// other platform gets the final default.
    /// </summary>
    public static string GetPlatformName()
    {
        string platformName = StringOps.ahhf(TextEscaper.DescribeValue(Environment.OSVersion.Platform), string.Empty);
        if (platformName == StringDecoder2.GetString(1579334075))
        {
            return StringDecoder2.GetString(1579333716);
        }
        if (platformName == StringDecoder2.GetString(1579333710))
        {
            return StringDecoder2.GetString(1579333742);
        }
        if (platformName == StringDecoder2.GetString(1579333699))
        {
            return StringDecoder2.GetString(1579333699);
        }
        int platform = StringOps.ahgp(Environment.OSVersion.Platform);
        if (platform == 4 || platform == 6 || platform == 128)
        {
            return StringDecoder2.GetString(1579333742);
        }
        return StringDecoder2.GetString(1581147086);
    }

    /// <summary>
    /// Line handlers are attached before Start so no output is missed, and the asynchronous reads
    /// may only begin after Start. Standard output lines go to a shared DataHandler that is created
    /// on first use. Error lines go through a wrapper over the console's standard error stream.
    /// Returns the exit code, and the finally block releases the error stream and the process even
    /// if Start throws.
    /// </summary>
    public static int RunProcess(string fileName, DynamicArray<string> arguments)
    {
        int result = default(int);
        OutputStream errorStream = default(OutputStream);
        System.Diagnostics.Process process = ProcessLauncher.CreateProcess(fileName, arguments);
        Stream standardError = null;
        try
        {
            if (DataHandler.Instance == null)
            {
                DataHandler.Instance = new DataHandler();
            }
            process.OutputDataReceived += DataHandler.Instance.WriteLine;
            standardError = Console.OpenStandardError();
            errorStream = new StreamWrapper3(standardError);
            process.ErrorDataReceived += new ProcessOutputHandler(errorStream).HandleOutputLine;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // The parameterless WaitForExit also waits for the asynchronous readers to reach end
            // of stream, so ExitCode is read after all output has been handled.
            process.WaitForExit();
            int exitCode = process.ExitCode;
            result = exitCode;
            return result;
        }
        finally
        {
            if (standardError != null)
            {
                standardError.Dispose();
            }
            process.Dispose();
        }
    }

    /// <summary>
    /// A tick is 100 ns, so dividing by 10,000,000 gives seconds with the fraction kept. Example:
    /// 15,000,000 ticks after the epoch gives 1.5.
    /// </summary>
    public static double GetUnixTimeSeconds()
    {
        return (double)(DateTime.UtcNow.Ticks - UnixEpochTicks) / 10000000.0;
    }
}

/// <summary>
/// Base for byte-buffer blocks: a kind, a phase, a buffer, a stored length and a position index,
/// with overridable accessors.
/// </summary>
internal abstract class BlockBase
{
    public abstract bool __nf1e38ebab299b2fdbd82ad73();

    protected internal MarkerKind source;
    protected internal Phase context;

    internal byte[] data;

    /// <summary>
    /// Kept apart from data.Length; nothing here checks the two against each other.
    /// </summary>
    internal int dataLength;

    /// <summary>
    /// -1 until SetIndex is called.
    /// </summary>
    internal int currentIndex = -1;

    public BlockBase(MarkerKind kind)
    {
        source = kind;
    }

    public virtual byte[] GetData()
    {
        return data;
    }

    public virtual void SetData(byte[] value)
    {
        data = value;
    }

    public virtual int GetIndex()
    {
        return currentIndex;
    }

    public virtual void SetIndex(int value)
    {
        currentIndex = value;
    }

    public Phase GetContext()
    {
        return context;
    }

    public void SetContext(Phase value)
    {
        context = value;
    }

    public virtual int GetLength()
    {
        return dataLength;
    }

    public virtual void SetLength(int value)
    {
        dataLength = value;
    }
}

internal sealed class NamedLink2 : WrappedException
{
    /// <summary>
    /// A null message is replaced by a fixed default text; the inner exception is passed through
    /// and the third base argument is always null.
    /// </summary>
    public NamedLink2(string message, WrappedException inner) : base((message == null) ? StringDecoder2.GetString(1579321286) : message, (inner == null) ? ((WrappedException)null) : inner, (object)null)
    {
    }
}

/// <summary>
/// Three parallel lists: timestamps in ascending order, entryIds giving each timestamp's entry, and
/// entries deduplicated by Equals. Stored ids are offset by removedCount, so subtracting it gives a
/// position in the trimmed entries list. After Load, timestamps holds one more element than
/// entryIds: the closing boundary of the last page.
/// </summary>
internal sealed class SampleIndex : ListenerBase
{
    private readonly List<long> timestamps;

    private FontResourceManager fontManager;

    private readonly List<int> entryIds;

    private readonly List<SizedItemList> entries;

    private NameTable8 nameTable;

    private readonly Container container;

    /// <summary>
    /// Set by MarkPending and consumed by CommitPending.
    /// </summary>
    private int pendingCount;

    /// <summary>
    /// Running total of leading items dropped by CommitPending, added to every stored id.
    /// </summary>
    private int removedCount;

    private bool isFirstRecord;

    public SampleIndex(Container owner)
    {
        fontManager = new FontResourceManager();
        timestamps = new List<long>();
        entryIds = new List<int>();
        entries = new List<SizedItemList>();
        nameTable = new NameTable8();
        isFirstRecord = true;
        container = owner;
        // The new index adds itself to the owner's collection during construction.
        owner.ckkd().Add(this);
    }

    internal void MarkPending()
    {
        // Leaves the last timestamp out of the pending count. Example: 5 timestamps give 4, so one
        // survives CommitPending.
        pendingCount = timestamps.Count - 1;
    }

    /// <summary>
    /// Removes the same leading count from all three lists and adds it to removedCount. A second
    /// call without MarkPending removes that count again, and RemoveRange throws if too few items
    /// remain.
    /// </summary>
    internal void CommitPending()
    {
        removedCount += pendingCount;
        timestamps.RemoveRange(0, pendingCount);
        entryIds.RemoveRange(0, pendingCount);
        entries.RemoveRange(0, pendingCount);
    }

    internal List<long> GetTimestamps()
    {
        return timestamps;
    }

    internal List<int> GetEntryIds()
    {
        return entryIds;
    }

    internal List<SizedItemList> GetEntries()
    {
        return entries;
    }

    internal FontResourceManager GetIndexTable()
    {
        return fontManager;
    }

    /// <summary>
    /// A miss turns the insertion point into the index of the greatest smaller timestamp. Example:
    /// [0,10,20] searched for 15 gives ~2, so index 1 and the entry for 10. A value below the first
    /// timestamp gives -1, and the list access then throws.
    /// </summary>
    internal SizedItemList FindEntry(int timestamp)
    {
        int num = timestamps.BinarySearch(timestamp);
        if (num < 0)
        {
            num = ~num - 1;
        }
        return entries[entryIds[num] - removedCount];
    }

    /// <summary>
    /// Start maps to the element at or before it, clamped to 0. End maps to its own index or its
    /// insertion point and is excluded. Example: [0,10,20] with 5..20 yields the entries at indexes
    /// 0 and 1.
    /// </summary>
    internal SizedItemList[] GetEntriesInRange(long start, long end)
    {
        long num = timestamps.BinarySearch(start);
        if (num < 0)
        {
            num = ~num - 1;
        }
        // ~(-1) is 0, so a start before the first timestamp begins at the first element.
        if (num == -1)
        {
            num = ~num;
        }
        long num2 = timestamps.BinarySearch(end);
        if (num2 < 0)
        {
            num2 = ~num2;
        }
        List<SizedItemList> list = new List<SizedItemList>();
        for (long num3 = num; num3 < num2; num3++)
        {
            list.Add(entries[entryIds[(int)num3] - removedCount]);
        }
        return list.ToArray();
    }

    internal long GetLastTimestamp()
    {
        if (timestamps.Count > 0)
        {
            return timestamps[timestamps.Count - 1];
        }
        return 0L;
    }

    /// <summary>
    /// Same start rule, but the end index is included and capped at Count. Example: [0,10,20] with
    /// 5..15 gives num 0 and num2 2, so all three timestamps.
    /// </summary>
    internal long[] GetTimestampsInRange(long start, long end)
    {
        long num = timestamps.BinarySearch(start);
        if (num < 0)
        {
            num = ~num - 1;
        }
        if (num == -1)
        {
            num = ~num;
        }
        long num2 = timestamps.BinarySearch(end);
        if (num2 < 0)
        {
            num2 = ~num2;
        }
        List<long> list = new List<long>();
        for (long num3 = num; num3 <= num2 && num3 < timestamps.Count; num3++)
        {
            list.Add(timestamps[(int)num3]);
        }
        return list.ToArray();
    }

    private void ClearAll()
    {
        timestamps.Clear();
        entryIds.Clear();
        entries.Clear();
    }

    public List<long> GetKeyView()
    {
        return timestamps;
    }

    public override bool Equals(object obj)
    {
        SampleIndex other = obj as SampleIndex;
        if (other == null)
        {
            return false;
        }
        // Lists of different lengths are unequal; otherwise the elements are compared in order.
        if (timestamps.Count != other.timestamps.Count || entries.Count != other.entries.Count || entryIds.Count != other.entryIds.Count)
        {
            return false;
        }
        // removedCount, pendingCount and the name table play no part in equality.
        for (int i = 0; i < timestamps.Count; i++)
        {
            if (!timestamps[i].Equals(other.timestamps[i]))
            {
                return false;
            }
        }
        for (int j = 0; j < entries.Count; j++)
        {
            if (!entries[j].Equals(other.entries[j]))
            {
                return false;
            }
        }
        for (int k = 0; k < entryIds.Count; k++)
        {
            if (!entryIds[k].Equals(other.entryIds[k]))
            {
                return false;
            }
        }
        return true;
    }

    public static short GetEntrySize(SprmEntry entry)
    {
        // A serialized entry plus 2 bytes. Example: a 3-byte entry counts as 5.
        return (short)(entry.ToBytes().Length + 2);
    }

    public static short GetEntryTotalSize(SizedItemList list)
    {
        // Starts at 1, then adds each item's size. Example: items of 3 and 1 bytes give 1+5+3 = 9.
        short num = 1;
        foreach (SprmEntry item in list.GetItems())
        {
            num += GetEntrySize(item);
        }
        return num;
    }

    internal SizedItemList GetLastEntry()
    {
        // Throws ArgumentOutOfRangeException when there are no entries.
        return entries[entries.Count - 1];
    }

    private int AddEntry(SizedItemList entry)
    {
        // Reuses the index of an equal existing entry, or appends the entry and returns its new
        // position.
        int num = IndexOfEntry(entry);
        if (num == -1)
        {
            num = entries.Count;
            entries.Add(entry);
        }
        return num;
    }

    public void InsertOrReplace(long timestamp, SizedItemList entry)
    {
        // Keeps timestamps sorted. A new timestamp is inserted at its insertion point with its id
        // at the same position, and an existing one keeps its slot and has only its id replaced.
        int num = timestamps.BinarySearch(timestamp);
        if (num < 0)
        {
            num = ~num;
            timestamps.Insert(num, timestamp);
            entryIds.Insert(num, AddEntry(entry) + removedCount);
        }
        else
        {
            entryIds[num] = AddEntry(entry) + removedCount;
        }
    }

    internal void SetLastTimestamp(long timestamp)
    {
        // Callers must keep the new value not below the previous one, or later binary searches go
        // wrong.
        timestamps[timestamps.Count - 1] = timestamp;
    }

    public short MeasureText(string name, string value)
    {
        // The manager's result is narrowed to short.
        return (short)fontManager.AddFontEntry(name, value);
    }

    public short MeasureText(TextFont font, bool flag, ref abto state, string text, ref float width, float size)
    {
        return (short)fontManager.GetFontIndex(font, flag, ref state, text, ref width, size);
    }

    public void AddRecord(SizedItemList entry, long timestamp, bool forceNew)
    {
        // The first call overwrites the existing slots entries[0] and timestamps[1] and adds no
        // id, so both slots must already exist. Later calls append and assume the timestamp is not
        // below the last one.
        if (isFirstRecord)
        {
            entries[0] = entry;
            timestamps[1] = timestamp;
            isFirstRecord = false;
        }
        else
        {
            // forceNew skips the equality search, so an identical entry is stored again under a
            // new index.
            int num = forceNew ? (-1) : IndexOfEntry(entry);
            if (num == -1)
            {
                num = entries.Count;
                entries.Add(entry);
            }
            entryIds.Add(num + removedCount);
            timestamps.Add(timestamp);
        }
    }

    /// <summary>
    /// Packs records into pages. Each record costs 17 bytes, plus its entry's size the first time
    /// that id appears in the page; the dictionary keeps that entry's offset in the page data. When
    /// the cost plus 5 would pass 511, the current timestamp closes the page, the page is written,
    /// state is reset, and i-- retries the record on a fresh page. Example: at 480 bytes, an unseen
    /// 15-byte entry gives 480+32+5 = 517, so the page is flushed.
    /// </summary>
    public void WriteRecords(DocumentSaver2 saver)
    {
        saver.RecordObject(nameTable);
        ListRecord2 pageList = new ListRecord2(0L);
        Dictionary<int, long> dictionary = new Dictionary<int, long>();
        List<int> list = new List<int>();
        short num = 0;
        MemoryStream memoryStream = new MemoryStream();
        ChunkTable chunkTable = new ChunkTable();
        for (int i = 0; i < entryIds.Count; i++)
        {
            short num2 = 0;
            if (!dictionary.ContainsKey(entryIds[i]))
            {
                num2 = GetEntryTotalSize(entries[entryIds[i] - removedCount]);
            }
            short num3 = 17;
            if (num2 != 0)
            {
                num3 += num2;
            }
            if (num + num3 + 5 > 511)
            {
                chunkTable.GetLongValues().Add(container.ckkp(timestamps[i]));
                WritePage(saver.GetMetadataWriter(), pageList, dictionary, list, memoryStream, chunkTable);
                list.Clear();
                dictionary.Clear();
                num = 0;
                memoryStream = new MemoryStream();
                chunkTable = new ChunkTable();
                i--;
            }
            else
            {
                if (num2 != 0)
                {
                    BinaryWriter bw = new BinaryWriter(memoryStream);
                    // A pad byte keeps every entry at an even offset, because WritePage stores
                    // offsets halved.
                    if (memoryStream.Position % 2 != 0L)
                    {
                        BinaryHelper.WriteByte(bw, 0);
                    }
                    long position = memoryStream.Position;
                    entries[entryIds[i] - removedCount].__nc8fb41e595cffe61f801d7f9(bw);
                    dictionary[entryIds[i]] = position;
                }
                chunkTable.GetLongValues().Add(container.ckkp(timestamps[i]));
                list.Add(entryIds[i]);
                // Recomputed from scratch: 17 per record, the data bytes, and 1.
                num = (short)(list.Count * 17 + memoryStream.Length + 1);
            }
        }
        if (num < 511)
        {
            // The final timestamp closes the last page, which is why timestamps carries one more
            // element than entryIds.
            chunkTable.GetLongValues().Add(container.ckkp(timestamps[timestamps.Count - 1]));
            WritePage(saver.GetMetadataWriter(), pageList, dictionary, list, memoryStream, chunkTable);
        }
        saver.RecordObject(pageList);
    }

    /// <summary>
    /// The header takes 17 bytes per id plus 4, rounded up to even, and the data follows it. Each
    /// id stores (data offset + header)/2 as a 16-bit word offset. Example: 3 ids give 55, rounded
    /// to 56, so an entry at data offset 10 is stored as 33. The page number is position &gt;&gt;
    /// 9, and Load multiplies it by 512, so each page must start on a 512-byte boundary.
    /// </summary>
    private static void WritePage(BinaryWriter writer, ListRecord2 pageList, Dictionary<int, long> offsets, List<int> ids, MemoryStream data, ChunkTable table)
    {
        long position = writer.BaseStream.Position;
        table.SetEntryCount((short)ids.Count);
        int num = ids.Count * 17 + 4;
        if (num % 2 != 0)
        {
            num++;
        }
        for (int i = 0; i < ids.Count; i++)
        {
            table.GetShortValues().Add((short)((offsets[ids[i]] + num) / 2));
        }
        table.__nc8fb41e595cffe61f801d7f9(writer);
        writer.BaseStream.Position = position + num;
        writer.Write(data.ToArray());
        // Moves to the next 512-byte boundary whatever the page used.
        writer.BaseStream.Position = position + 512;
        PackedValueRecord packed = new PackedValueRecord();
        packed.SetPackedValue((int)(position >> 9));
        pageList.GetRecords().Add(packed);
        // The first page adds its opening timestamp, and every page adds its closing one, so the
        // ids list holds the page boundaries in order.
        if (pageList.GetIds().Count == 0)
        {
            pageList.GetIds().Add(table.GetLongValues()[0]);
        }
        pageList.GetIds().Add(table.GetLongValues()[table.GetLongValues().Count - 1]);
    }

    internal static void TraceEntry(SprmEntry entry)
    {
        string str = StringDecoder2.GetString(1579468894);
        // The cast prints the enum member's name, or its number when no member matches.
        SprmOperation operation = (SprmOperation)entry.GetSprm().ewso();
        Trace.WriteLine(str + operation);
        Trace.WriteLine(StringDecoder2.GetString(1579468909) + BitConverter.ToString(entry.ToBytes()));
    }

    /// <summary>
    /// Linear search by Equals, so each lookup costs time proportional to the number of entries.
    /// </summary>
    private int IndexOfEntry(SizedItemList entry)
    {
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i].Equals(entry))
            {
                return i;
            }
        }
        return -1;
    }

    internal void ReadHeader(DocumentSaver2 saver)
    {
        saver.GetContentReader().BaseStream.Seek(saver.GetDocumentIndex().aeux, SeekOrigin.Begin);
        new ItemList9().ReadFrom(saver.GetContentReader());
    }

    /// <summary>
    /// Rebuilds the index from the saved pages. A chunk table with n+1 boundary values describes n
    /// records. A record whose timestamp conversion throws ArgumentException is skipped before
    /// anything is added, which keeps the lists aligned. Ids read here carry no removedCount
    /// offset.
    /// </summary>
    public void Load(DocumentSaver2 saver)
    {
        saver.GetContentReader().BaseStream.Position = saver.GetDocumentIndex().aewf;
        nameTable.ReadFrom(saver.GetContentReader());
        GetIndexTable().WriteFontData(saver);
        ClearAll();
        saver.GetContentReader().BaseStream.Seek(saver.GetDocumentIndex().aeur, SeekOrigin.Begin);
        ListRecord2 pageList = new ListRecord2(saver.GetDocumentIndex().aeus);
        pageList.ReadFrom(saver.GetContentReader());
        // Holds the closing boundary of the latest page read; stays 0 if there are no pages.
        long num = 0L;
        foreach (PackedValueRecord packed in pageList.GetRecords())
        {
            long num2 = packed.GetPackedValue() * 512;
            saver.GetMetadataReader().BaseStream.Position = num2;
            ChunkTable chunkTable = new ChunkTable();
            chunkTable.ReadFrom(saver.GetMetadataReader());
            Dictionary<long, int> dictionary = new Dictionary<long, int>();
            for (int i = 0; i < chunkTable.GetLongValues().Count - 1; i++)
            {
                try
                {
                    timestamps.Add(container.ckko(chunkTable.GetLongValues()[i]));
                }
                catch (ArgumentException)
                {
                    continue;
                }
                // Reverses WritePage's halving: page start plus twice the stored word offset.
                long num3 = num2 + chunkTable.GetShortValues()[i] * 2;
                // The dictionary is per page, so records in one page that share an offset read the
                // entry once. IndexOfEntry then deduplicates across pages.
                if (!dictionary.ContainsKey(num3))
                {
                    saver.GetMetadataReader().BaseStream.Position = num3;
                    SizedItemList entry = new SizedItemList();
                    entry.ReadFrom(saver.GetMetadataReader());
                    int num4 = IndexOfEntry(entry);
                    if (num4 == -1)
                    {
                        num4 = entries.Count;
                        entries.Add(entry);
                    }
                    dictionary.Add(num3, num4);
                    entryIds.Add(num4);
                }
                else
                {
                    entryIds.Add(dictionary[num3]);
                }
            }
            num = chunkTable.GetLongValues()[chunkTable.GetLongValues().Count - 1];
        }
        timestamps.Add(container.ckko(num));
    }
}

internal sealed class BinaryNodeFactory : NodeResolver2
{
    /// <summary>
    /// A value list of one or two items becomes a ChildPair. A null list or any other count throws.
    /// </summary>
    protected override Value2 ResolveFirstMatch(int index, Value2 value, ResolverNode node, ParseContext context)
    {
        List<Value2> list = value.__nac9ee4acfff3ae79a04f30fd();
        if (list != null)
        {
            if (list.Count == 1)
            {
                return new ChildPair(list[0]);
            }
            if (list.Count == 2)
            {
                Value2 num = list[0];
                Value2 steps = list[1];
                return new ChildPair(num, steps);
            }
        }
        throw new LabelledItem(StringDecoder2.GetString(1579517190));
    }
}

internal static class LineJoinMap
{
    /// <summary>
    /// Integer codes 0, 1 and 2 map to Miter, Round and Bevel; any other code falls back to Miter,
    /// for example 5.
    /// </summary>
    private static Dictionary<int, LineJoin> lineJoins;

    static LineJoinMap()
    {
        lineJoins = new Dictionary<int, LineJoin>();
        lineJoins.Add(0, LineJoin.Miter);
        lineJoins.Add(1, LineJoin.Round);
        lineJoins.Add(2, LineJoin.Bevel);
    }

    internal static LineJoin ToLineJoin(int code)
    {
        if (!lineJoins.TryGetValue(code, out var value))
        {
            return LineJoin.Miter;
        }
        return value;
    }
}

internal sealed class GraphicsPathWriter : SessionHolder
{
    /// <summary>
    /// Writes a length placeholder first and patches it last, so the record's size is known only
    /// after all fields are written. Bounds go out in Left, Right, Top, Bottom order, and the
    /// matrix carries only the block's location as a translation. Glyph indexes and advances are
    /// computed per character to find the bit widths before any glyph is written.
    /// </summary>
    public void WritePath(TextBlock2 block, short characterId)
    {
        SizeFieldWriter sizeWriter = new SizeFieldWriter(GetInner());
        sizeWriter.WritePlaceholder();
        GetSnapshot().WriteInt16(characterId);
        GetSnapshot().WriteQuad(UnitConversion.PointsToRoundedTwips(block.__n6af84b3f20a278ddab8c2cbc().Left), UnitConversion.PointsToRoundedTwips(block.__n6af84b3f20a278ddab8c2cbc().Right), UnitConversion.PointsToRoundedTwips(block.__n6af84b3f20a278ddab8c2cbc().Top), UnitConversion.PointsToRoundedTwips(block.__n6af84b3f20a278ddab8c2cbc().Bottom));
        TransformMatrix4 matrix = new TransformMatrix4();
        matrix.ffsg(UnitConversion.PointsToRoundedTwips(block.GetLocation().X), UnitConversion.PointsToRoundedTwips(block.GetLocation().Y), MatrixOrder.Prepend);
        GetSnapshot().WriteTransform(matrix);
        ItemSettings font = block.GetFont().GetFont();
        GlyphMapper mapper = GetInner().eocs(font);
        int[] array = new int[block.GetText().Length];
        int[] array2 = new int[block.GetText().Length];
        for (int num = 0; num < block.GetText().Length; num++)
        {
            array[num] = mapper.IndexOfChar(block.GetText()[num]);
            array2[num] = mapper.GetAdvanceWidth(block.GetText()[num], block.GetFont().GetSize());
        }
        int num2 = BitWriter5.RequiredBits(array);
        int num3 = BitWriter5.RequiredBits(array2);
        GetSnapshot().WriteByte((byte)num2);
        GetSnapshot().WriteByte((byte)num3);
        // Flag bits written in order: 1, three 0 bits, 1, 1, 0, 0.
        GetSnapshot().WriteUnsigned(1, 1, false);
        GetSnapshot().WriteUnsigned(0, 3, false);
        GetSnapshot().WriteUnsigned(1, 1, false);
        GetSnapshot().WriteUnsigned(1, 1, false);
        GetSnapshot().WriteUnsigned(0, 1, false);
        GetSnapshot().WriteUnsigned(0, 1, false);
        GetSnapshot().WriteInt16(GetInner().eocr(font));
        GetSnapshot().WriteFlagsBody(block.GetTransform());
        GetSnapshot().WriteInt16((short)UnitConversion.PointsToRoundedTwips(block.GetFont().GetSize()));
        // The glyph count is written as one byte, so more than 255 characters wrap in the cast.
        GetSnapshot().WriteByte((byte)array.Length);
        for (int num4 = 0; num4 < array.Length; num4++)
        {
            GetSnapshot().WriteUnsigned(array[num4], num2, false);
            GetSnapshot().WriteSigned(array2[num4], num3, false);
        }
        // Eight zero bits end the record list, and FlushBits pads the last partial byte.
        GetSnapshot().WriteUnsigned(0, 8, false);
        GetSnapshot().FlushBits();
        sizeWriter.PatchLength(ContentType2.DefineText);
    }
}

internal sealed partial class ViewFactory2 : FillStyle4
{
    /// <summary>
    /// A non-zero value from the context's clig selects the table reader; zero selects the classic
    /// reader.
    /// </summary>
    public static ViewFactory2 Create(ReaderStream reader)
    {
        if (reader.GetContext().clig() != 0)
        {
            return new ViewFactory2(reader.CreateTableReader().fhsc());
        }
        return new ViewFactory2(reader.CreateClassicReader().bhja());
    }
}

internal sealed class NodePair3
{
    private readonly AsnElement first;

    private readonly AsnElement second;

    /// <summary>
    /// Uses the sequence's first child, which must have exactly two children; any other count
    /// throws.
    /// </summary>
    public NodePair3(AsnElement sequence)
    {
        AsnElement obj = sequence[0];
        if (obj.GetChildCount() != 2L)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077631));
        }
        first = obj[0];
        second = obj[1];
    }

    /// <summary>
    /// Both elements are required; a null in either throws before anything is stored.
    /// </summary>
    public NodePair3(AsnElement firstElement, AsnElement secondElement)
    {
        if (firstElement == null)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077545));
        }
        if (secondElement == null)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581077699));
        }
        first = firstElement;
        second = secondElement;
    }

    public AsnElement GetFirst()
    {
        return first;
    }

    public AsnElement GetSecond()
    {
        return second;
    }
}
