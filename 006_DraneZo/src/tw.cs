/*
 * Gathers independent internal helpers: a guarded state step, a big-endian record of 16-bit
 * values, a tracker of font use across pages and forms, a dynamic object that keeps members in
 * sorted key arrays, a one-property provider, and a builder that wraps JPEG bytes in a picture
 * frame. The tracker must finish CollectFonts before making its flush decisions, and the map keeps
 * its arrays sorted by key so lookups can binary-search them.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Guarded operation whose single step calls bcrq on the state returned by GetState.
/// </summary>
internal sealed class ContentFlusher : GuardedOperation
{
    protected override void Execute()
    {
        GetState().bcrq();
    }
}

internal sealed class ShortListRecord2 : BinaryRecordBase
{
    private GlyphInfo fileInfo;
    private ushort fileCount;
    private List<ushort> sectorSizes = new List<ushort>();

    internal ShortListRecord2(long offset, long length)
        : base(offset, length)
    {
    }

    public int GetCount()
    {
        return fileCount;
    }

    public ushort[] GetValues()
    {
        return sectorSizes.ToArray();
    }

    public GlyphInfo GetHeader()
    {
        return fileInfo;
    }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        reader.Seek(Checksum);
        fileInfo = new SymbolKey(reader.ReadUInt16());
        fileCount = reader.ReadUInt16();
        // Reads count minus one values: a count of 4 yields 3, and a count of 0 or 1 yields none.
        // The list is never cleared, so a second read appends to the first.
        for (int i = 0; i < fileCount - 1; i++)
        {
            sectorSizes.Add(reader.ReadUInt16());
        }
    }
}

/// <summary>
/// Counts, per font object ID, how page and form content uses each font, then flushes each
/// unmodified font, telling it whether it was the last user of its shared stream.
/// </summary>
internal sealed class FontUsageTracker
{
    private DraneZo.Document doc;
    private DefaultValueDictionary<int, TextStateTracker> referencesAmount = new DefaultValueDictionary<int, TextStateTracker>();
    /// <summary>
    /// Occurrences per stream-side object ID over all resource entries; the same font listed on two
    /// pages adds 2.
    /// </summary>
    private readonly Dictionary<int, int> fontGs = new Dictionary<int, int>();
    private readonly Dictionary<int, int> dictionaryGs = new Dictionary<int, int>();

    public FontUsageTracker(DraneZo.Document doc)
    {
        this.doc = doc;
    }

    /// <summary>
    /// Visits each page and the forms directly in its resources, passing the owner's object ID;
    /// forms nested inside forms are not reached by this loop.
    /// </summary>
    public void CollectFonts()
    {
        foreach (DraneZo.Page p in doc.Pages)
        {
            CollectResourceFontsfromResourcesAndGS(p.hjxy.GetWav().__n36ed031f86baed71a7a0b0b7(), p.Contents, p.Resources);

            foreach (DraneZo.XForm xform in p.Resources.Forms)
            {
                CollectResourceFontsfromResourcesAndGS(xform.hmso.__n36ed031f86baed71a7a0b0b7(), xform.Contents, xform.GetResources());
            }
        }

        // Flushing waits until every page is collected, because GetInSharedResources needs the
        // final counts in fontGs.
        foreach (var fontId in referencesAmount.Keys)
        {
            if (referencesAmount[fontId].IsModified() == false)
                referencesAmount[fontId].Flush(GetInSharedResources(fontId));
        }
    }

    /// <summary>
    /// Two passes over one owner: every font declared in the resources is registered and counted,
    /// then the operator list is walked to hand each text operator to the font selected at that
    /// point.
    /// </summary>
    private void CollectResourceFontsfromResourcesAndGS(int ownerId, DraneZo.OperatorCollection operators, DraneZo.Resources resources)
    {
        if (resources.Fonts != null)
        {
            foreach (string key in resources.Fonts.hlfc().__n8f46831415489ce4c133f2f4())
            {
                IFontHost fontObject = resources.Fonts[key].hlef();

                if (!this.referencesAmount.ContainsKey(fontObject.__n36ed031f86baed71a7a0b0b7()))
                {
                    this.referencesAmount[fontObject.__n36ed031f86baed71a7a0b0b7()] = new TextStateTracker(fontObject);
                }

                this.referencesAmount[fontObject.__n36ed031f86baed71a7a0b0b7()].ApplyTextOperator(ownerId, operators, resources, key);

                GetGsFromGraphicsState(fontObject);
            }
        }

        // Seeding with null means an unmatched restore sets the current font to null; after that
        // entry is used, the count check leaves the font unchanged.
        Stack<IFontHost> memoryForFonts = new Stack<IFontHost>();
        memoryForFonts.Push(null);
        IFontHost currentFontObject = null;

        // Scanning starts at index 1, so the operator at index 0 is never examined.
        for (int i = 1; i < operators.Count; i++)
        {
            DraneZo.Operator op = operators[i];

            if (op is DraneZo.Operators.GSave)
            {
                memoryForFonts.Push(currentFontObject);
            }
            else if (op is DraneZo.Operators.GRestore)
            {
                if (memoryForFonts.Count > 0)
                {
                    currentFontObject = memoryForFonts.Pop();
                }
            }
            else if (op is DraneZo.Operators.TextOperator)
            {
                // The selected name is looked up in this owner's resources, and the selecting
                // operator itself then goes to that font's tracker.
                if (op is DraneZo.Operators.SelectFont)
                {
                    string fontName = (op as DraneZo.Operators.SelectFont).Name;
                    currentFontObject = resources.Fonts[fontName].hlef();
                }

                if (currentFontObject != null)
                {
                    if (!this.referencesAmount.ContainsKey(currentFontObject.__n36ed031f86baed71a7a0b0b7()))
                    {
                        this.referencesAmount[currentFontObject.__n36ed031f86baed71a7a0b0b7()] = new TextStateTracker(currentFontObject);
                    }

                    // Text operators that come before any font is selected are skipped.
                    this.referencesAmount[currentFontObject.__n36ed031f86baed71a7a0b0b7()].ApplyTextOperator(ownerId, operators, resources, (op as DraneZo.Operators.TextOperator));
                }
            }
        }
    }

    private void GetGsFromGraphicsState(IFontHost font)
    {
        FontKind4 kind;
        // Fonts whose SelectFace result is null or has no inner object are not counted and get no
        // entry in dictionaryGs.
        PdfStream stream = UnitMath.SelectFace(font, out kind);
        if (stream == null || stream.__n83105f9f05433dc44be515ee() == null)
        {
            return;
        }
        if (fontGs.ContainsKey(stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7()))
        {
            int t = fontGs[stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7()];
            fontGs[stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7()] = t + 1;
        }
        else
        {
            fontGs[stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7()] = 1;
        }

        if (!dictionaryGs.ContainsKey(font.__n36ed031f86baed71a7a0b0b7()))
        {
            dictionaryGs.Add(font.__n36ed031f86baed71a7a0b0b7(), stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7());
        }
    }

    /// <summary>
    /// Consumes one reference from the font's stream count and reports whether it was the last. For
    /// example, two fonts mapped to stream-side ID 7 leave fontGs[7] = 2; the first call returns
    /// false (2 to 1) and the second returns true (1 to 0). A font with no mapping, or whose ID is
    /// missing from fontGs, returns true.
    /// </summary>
    private bool GetInSharedResources(int fontId)
    {
        int dictionaryIdGs;
        if (dictionaryGs.TryGetValue(fontId, out dictionaryIdGs))
        {
            if (fontGs.ContainsKey(dictionaryIdGs))
            {
                int a = fontGs[dictionaryIdGs];
                fontGs[dictionaryIdGs] = a - 1;
                return fontGs[dictionaryIdGs] == 0;
            }
            return true;
        }
        return true;
    }
}

/// <summary>
/// Dynamic object whose members live in two pairs of parallel sorted arrays, one for object values
/// and one for doubles, plus a linked list for negative keys; the setters keep a non-negative key
/// in at most one array store by removing it from the other.
/// </summary>
internal sealed class DynamicObjectMap : DynamicMemberBase
{
    /// <summary>
    /// Static, so shared by every instance and thread; it counts active FormatValue calls and is
    /// restored on both success and exception.
    /// </summary>
    public static int nestingDepth;

    public int[] intKeys;

    public object[] intValues;

    public int[] doubleKeys;

    public double[] doubleValues;

    public int intCount;

    public int doubleCount;

    public LinkedNode5 overflow;

    static DynamicObjectMap()
    {
        nestingDepth = 0;
    }

    public DynamicObjectMap(int[] keys, object[] values, int[] numKeys, double[] numValues)
    {
        Initialize(this, keys, values, numKeys, numValues);
    }

    public DynamicObjectMap()
    {
        InitializeEmpty(this);
    }

    protected static void Initialize(DynamicObjectMap instance, int[] keys, object[] values, int[] numKeys, double[] numValues)
    {
        instance.intKeys = keys;
        instance.intValues = values;
        instance.doubleKeys = numKeys;
        instance.doubleValues = numValues;
        instance.intCount = keys.Length;
        instance.doubleCount = numKeys.Length;
        instance.overflow = null;
    }

    protected static void InitializeEmpty(DynamicObjectMap instance)
    {
        instance.intKeys = new int[0];
        instance.intValues = new object[0];
        instance.doubleKeys = new int[0];
        instance.doubleValues = new double[0];
        instance.overflow = null;
    }

    /// <summary>
    /// Removes the member: negative keys go to the overflow list, otherwise the object store is
    /// searched first and then the double store; true means an entry was removed.
    /// </summary>
    public override bool HasMember(string n, int s)
    {
        if (s < 0)
            return SortedStringTable.RemoveEntry(ref overflow, s, n);

        int index = SortedStringTable.BinarySearch(s, intKeys, intCount);
        if (index >= 0)
        {
            SortedStringTable.RemoveAt(intKeys, intCount, index);
            SortedStringTable.RemoveAt(intValues, intCount, index);
            intCount--;
            return true;
        }

        index = SortedStringTable.BinarySearch(s, doubleKeys, doubleCount);
        if (index >= 0)
        {
            SortedStringTable.RemoveAt(doubleKeys, doubleCount, index);
            SortedStringTable.RemoveAt(doubleValues, doubleCount, index);
            doubleCount--;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lookup order: negative keys try the overflow list and fall through to the arrays if absent,
    /// then the object store, then the double store, whose value is returned boxed.
    /// </summary>
    public override object GetFlags(string n, int s, bool needCompute, bool returnDefault, bool doNotAddDefaultKey)
    {
        if (s < 0)
        {
            LinkedNode5 m = SortedStringTable.FindEntry(overflow, s, n);
            if (m != null)
                return m.ewpl;
        }
        int idx = SortedStringTable.BinarySearch(s, intKeys, intCount);
        if (idx >= 0)
        {
            return intValues[idx];
        }
        idx = SortedStringTable.BinarySearch(s, doubleKeys, doubleCount);
        if (idx >= 0)
        {
            return doubleValues[idx];
        }
        if (returnDefault)
            return StringOps.ahgf;
        return null;
    }

    /// <summary>
    /// Stores a value: an existing object entry is overwritten, and a double entry keeps its slot
    /// when the new value is a double, int or uint, converted through StringOps.ahgo; any other
    /// value moves the key from the double store to the object store.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string n, int s, object v, bool dontRemoveFromMap)
    {
        if (s < 0)
        {
            SortedStringTable.SetEntry(ref overflow, s, n, v);
            return v;
        }
        int idx = SortedStringTable.BinarySearch(s, intKeys, intCount);
        if (idx >= 0)
        {
            object save = v;
            object tmp = v;
            intValues[idx] = tmp;
            return save;
        }

        int numIdx = SortedStringTable.BinarySearch(s, doubleKeys, doubleCount);
        if (numIdx >= 0)
        {
            if (v is double || v is int || v is uint)
                return doubleValues[numIdx] = (double)StringOps.ahgo(v);
            SortedStringTable.RemoveAt(doubleKeys, doubleCount, numIdx);
            SortedStringTable.RemoveAt(doubleValues, doubleCount, numIdx);
            doubleCount--;
        }
        // idx is negative here, and its complement is used as the insertion point: a search
        // reporting ~2 for keys 2, 5, 9 puts a new key 7 at position 2, keeping intKeys sorted.
        intKeys = SortedStringTable.InsertAt(intKeys, intCount, ~idx, s);
        intValues = SortedStringTable.InsertAt(intValues, intCount, ~idx, v);
        intCount++;

        return v;
    }

    /// <summary>
    /// Reads a number from the double store first, then from an object entry converted by
    /// StringOps.ahgo; a key found nowhere gives 0.0.
    /// </summary>
    public override double GetNumberWithFlags(string n, int s, bool w, bool a)
    {
        if (s < 0)
        {
            LinkedNode5 m = SortedStringTable.FindEntry(overflow, s, n);
            if (m != null)
                return (double)StringOps.ahgo(m.ewpl);
        }
        int idx = SortedStringTable.BinarySearch(s, doubleKeys, doubleCount);
        if (idx >= 0)
        {
            return doubleValues[idx];
        }
        idx = SortedStringTable.BinarySearch(s, intKeys, intCount);
        if (idx >= 0)
        {
            return (double)StringOps.ahgo(intValues[idx]);
        }
        return 0.0;
    }

    /// <summary>
    /// Counterpart of the object setter for doubles: it updates a double entry in place, or removes
    /// the key from the object store and inserts it into the double store at the complemented
    /// search index.
    /// </summary>
    public override double GetDoubleWithFlag(string n, int s, double v, bool vv)
    {
        if (s < 0)
        {
            SortedStringTable.SetEntry(ref overflow, s, n, v);
            return v;
        }
        int idx = SortedStringTable.BinarySearch(s, doubleKeys, doubleCount);
        if (idx >= 0)
        {
            double save = v;
            doubleValues[idx] = v;
            return save;
        }
        int objIdx = SortedStringTable.BinarySearch(s, intKeys, intCount);
        if (objIdx >= 0)
        {
            SortedStringTable.RemoveAt(intKeys, intCount, objIdx);
            SortedStringTable.RemoveAt(intValues, intCount, objIdx);
            intCount--;
        }
        doubleKeys = SortedStringTable.InsertAt(doubleKeys, doubleCount, ~idx, s);
        doubleValues = SortedStringTable.InsertAt(doubleValues, doubleCount, ~idx, v);
        doubleCount++;

        return v;
    }

    /// <summary>
    /// Appends member names in store order, object keys first, then double keys, then overflow
    /// keys; each array group comes out in key order, not name order.
    /// </summary>
    public override void SetHandler(DynamicArray<string> v)
    {
        for (int i = 0; i < intCount; i++)
        {
            v.Add(SortedStringTable.GetString(intKeys[i]));
        }
        for (int i = 0; i < doubleCount; i++)
        {
            v.Add(SortedStringTable.GetString(doubleKeys[i]));
        }
        SortedStringTable.ForEachKey(overflow, v);
    }

    /// <summary>
    /// The member name from StringDecoder2.GetString(1580888417) formats the map instead of being
    /// looked up; any other name must hold an ArgumentDispatcher, and a missing one throws with the
    /// name in its message.
    /// </summary>
    public override object Invoke(string m, int s, object[] v)
    {
        if (m == StringDecoder2.GetString(1580888417))
            return FormatValue();
        ArgumentDispatcher f = (ArgumentDispatcher)GetFlags(m, s, false, false, false);
        if (null == f)
            throw (Exception)WrappedException.Unwrap(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579384216), m), StringDecoder2.GetString(1579384253)));
        return f.Invoke(v);
    }

    /// <summary>
    /// Caps nesting at five: once five formatting calls are active, nested ones return a fixed
    /// string, so formatting maps that contain each other stops after five levels.
    /// </summary>
    public string FormatValue()
    {
        if (nestingDepth >= 5)
            return StringDecoder2.GetString(1581071795);
        nestingDepth++;
        try
        {
            string D = BuildContents();
            // The counter is decremented on both paths; on failure the exception is recorded in
            // ExceptionTrace, wrapped, unwrapped and rethrown.
            nestingDepth = nestingDepth - 1;
            return D;
        }
        catch (Exception ex)
        {
            ExceptionTrace.CurrentException = ex;
            object error = WrappedException.Wrap(ex).GetWrappedError();
            nestingDepth--;
            throw (Exception)WrappedException.Unwrap(error);
        }
    }

    /// <summary>
    /// Uses a formatter member stored under the same name Invoke checks, if one exists, and returns
    /// its result as a string; otherwise it lists every member as name, separator, value.
    /// </summary>
    public string BuildContents()
    {
        ArgumentDispatcher str = (ArgumentDispatcher)StringOps.ahgg((DynamicMemberBase)this, StringDecoder2.GetString(1580888417), 946786476, false);
        if (str != null)
            return StringOps.ahhb(str.CallNone());
        StringBuilder sb = new StringBuilder();
        sb.Append('[');
        bool first = true;
        int index = 0;
        DynamicArray<string> keys = DynamicHelper.GetMemberNames(this);
        while (index < keys.Count)
        {
            string k = keys[index];
            index++;
            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(',');
            }
            sb.Append(' ');
            sb.Append(TextEscaper.DescribeValue(k));
            sb.Append(StringDecoder2.GetString(1580210640));
            sb.Append(TextEscaper.DescribeValue(DynamicHelper.GetMember(this, k)));
        }
        // Each entry is preceded by a space and entries are separated by commas; the closing space
        // follows only if there was an entry, so an empty map gives [] and one member gives [
        // name, separator, value, then space ].
        if (!first)
            sb.Append(' ');
        sb.Append(']');
        return sb.ToString();
    }

    public override string ToString()
    {
        return FormatValue();
    }
}

/// <summary>
/// Reports one property whose value is doxy() converted to a string, and no children.
/// </summary>
internal sealed class ResourceInfoProvider : AbsolutePosition
{
    public override ItemDescriptor2[] GetProperties()
    {
        ItemDescriptor2[] rv = new ItemDescriptor2[1];
        rv[0] = new ItemDescriptor2(StringDecoder2.GetString(1580719538), doxy().ToString());
        return rv;
    }

    public override ItemDescriptor4[] GetChildren()
    {
        return new ItemDescriptor4[0];
    }
}

/// <summary>
/// Builds a frame that embeds one item's bytes as a JPEG blip, sized from the item's dimensions,
/// with fixed borders, fixed settings and five timed records.
/// </summary>
internal sealed class PictureShapeBuilder
{
    internal SerializedFrame CreatePicture(RenderItem item)
    {
        SerializedFrame header = new SerializedFrame();
        header.GetPrefix().dzts(68);
        header.GetPrefix().dztq(item.GetData().Length);
        header.GetPrefix().dztt().drur(100);
        header.GetPrefix().dztv().SetFooter(new BorderSpec2((short)0, (short)0, (short)0, (byte)0, false, false));
        header.GetPrefix().dztv().SetBody(new BorderSpec2((short)0, (short)0, (short)0, (byte)0, false, false));
        header.GetPrefix().dztv().SetTrailer(new BorderSpec2((short)0, (short)0, (short)0, (byte)0, false, false));
        header.GetPrefix().dztv().SetHeader(new BorderSpec2((short)0, (short)0, (short)0, (byte)0, false, false));
        header.GetPrefix().dztv().SetKind((short)UnitConversion.PointsToRoundedTwips(item.GetSize().Width));
        header.GetPrefix().dztv().SetLevel((short)UnitConversion.PointsToRoundedTwips(item.GetSize().Height));
        header.GetPrefix().dztv().SetOffset(1000);
        header.GetPrefix().dztv().SetLength(1000);

        KeyedPacket fileBlock = new KeyedPacket();
        fileBlock.SenderKey(BlipType.MsoblipJpeg);
        fileBlock.RecipientKey(BlipType.MsoblipJpeg);
        fileBlock.Offset(1L);
        fileBlock.Extension(new BlockReader());

        HeaderCodecBase blip = new HeaderCodecBase();
        blip.aouw(item.GetData());
        blip.aouy(new byte[16]);
        blip.aova(null);
        blip.aovb().fury(1130);
        blip.gsjl(255);
        fileBlock.Extension().SetChild(blip);
        fileBlock.Size(item.GetData().Length + 25);
        fileBlock.Nonce(new byte[16]);
        fileBlock.Flags(255);

        BlockReader store = new BlockReader();
        store.SetChild(fileBlock);
        header.GetSuffix().cqmn().Add(store);

        header.GetSuffix().cqmm().bkfm(new RecordSerializer2());
        RecordSerializer2 serializer = header.GetSuffix().cqmm().bkfl();
        // 2147483648 is 2 to the 31st; it fits in a long, so the cast keeps the value.
        ulong stamp = 2147483648ul;
        serializer.timestamp = (long)stamp;

        header.GetSuffix().cqmm().bkfe(new Attributes());
        header.GetSuffix().cqmm().bkfd().SetHeader(new RecordBlock(126, 5));

        // Five records are added in this order; only the first has flagA set, and none sets flagB.
        AddRecord(header, 1L, 260, true);
        AddRecord(header, 393216L, 319, false);
        AddRecord(header, 1048576L, 447, false);
        AddRecord(header, 524288L, 511, false);
        AddRecord(header, 131072L, 959, false);

        header.GetSuffix().cqmm().bkfa(new StateRecord());
        header.GetSuffix().cqmm().bkez().ResetFlags();
        header.GetSuffix().cqmm().bkez().SetFlagBit512(true);
        header.GetSuffix().cqmm().bkez().SetFlagBit2048(true);
        header.SetText(string.Empty);
        return header;
    }

    /// <summary>
    /// Each call appends a new record with its own options to the records of the suffix header, so
    /// that RecordBlock must already be set, as it is before the calls.
    /// </summary>
    private static void AddRecord(SerializedFrame header, long timestamp, int value, bool flagA)
    {
        TimedRecord record = new TimedRecord();
        record.SetTimestamp(timestamp);
        CacheEntry3 options = new CacheEntry3();
        options.SetValue(value);
        options.SetFlagA(flagA);
        options.SetFlagB(false);
        record.SetOptions(options);
        header.GetSuffix().cqmm().bkfd().GetHeader().GetRecords().Add(record);
    }
}
