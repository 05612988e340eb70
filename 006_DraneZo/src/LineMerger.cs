/*
 * Joins neighbouring segments inside blocks and also holds several small writers and helpers.
 * ProcessDocument walks a staff's voices and their links, and ProcessBlock walks the blocks of
 * each qualifying band. MergeColumnLines then makes two passes per block: one gathers the smallest
 * and largest gaps between neighbours, the other asks CanJoinLines about each pair and lets
 * MergeLineSegments insert a combined node. ContentElement3 builds both of its appearances in its
 * constructor, before its write methods use them. ItemList4 wraps a list with size totals, and
 * ByteCompression forwards byte arrays to compression helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class LineMerger : MemberAccessor
{
    public LineMerger()
    {
        InitializeInstance(this);
    }

    protected static void InitializeInstance(LineMerger a)
    {
    }

    /// <summary>
    /// Bands that are flat, or for which HasSingleFlaggedEntry is true, are left untouched.
    /// Otherwise every entry of Waves is cast to Block, so any other element type throws
    /// InvalidCastException.
    /// </summary>
    public static void ProcessBlock(PriceBand band, bool joinStyled)
    {
        if (!band.IsFlat && !band.HasSingleFlaggedEntry())
        {
            int index = 0;
            ElementList3<object> waves = band.Waves;
            while (index < waves.eviz)
            {
                Block block = (Block)waves[index];
                index++;
                MergeColumnLines(block, joinStyled);
            }
        }
    }

    /// <summary>
    /// Visits every link of every voice in order. Each voice must be a BindingInfo and each link a
    /// PriceBand, or the cast throws.
    /// </summary>
    public static void ProcessDocument(Staff staff, bool joinStyled)
    {
        int voiceIndex = 0;
        ElementList3<object> voices = staff.Voices;
        while (voiceIndex < voices.eviz)
        {
            BindingInfo voice = (BindingInfo)voices[voiceIndex];
            voiceIndex++;
            int linkIndex = 0;
            ElementList3<object> links = voice.GetLinks();
            while (linkIndex < links.eviz)
            {
                PriceBand band = (PriceBand)links[linkIndex];
                linkIndex++;
                ProcessBlock(band, joinStyled);
            }
        }
    }

    /// <summary>
    /// A gap is measured only between a segment and its predecessor, so n segments give n - 1 gaps;
    /// for example, gaps 2, 5 and 3 give minGap 2 and maxGap 5. With one segment or none, both stay
    /// 0, and CanJoinLines then refuses every pair.
    /// </summary>
    public static void MergeColumnLines(Block block, bool joinStyled)
    {
        SegmentNode previous = null;
        double gap = 0d;
        double maxGap = 0d;
        double minGap = 0d;
        bool first = true;
        int index = 0;
        ElementList3<object> segments = block.eool;
        while (index < segments.eviz)
        {
            SegmentNode current = (SegmentNode)segments[index];
            index++;
            if (previous != null)
            {
                gap = previous.__n397656820253b246230d9109(current);
                // The first measured gap seeds both extremes; seeding from the initial 0 would pin
                // minGap at 0 whenever all gaps are positive.
                if (first)
                {
                    maxGap = gap;
                    minGap = gap;
                    first = false;
                }
                else
                {
                    maxGap = Math.Max(maxGap, gap);
                    minGap = Math.Min(minGap, gap);
                }
            }
            previous = current;
            // Lengths of all segments, including the first one with no gap, are added onto
            // whatever axuf already holds.
            block.axuf += current.GetLength();
        }
        // Only the maximum is stored on the block; minGap is only passed to CanJoinLines below.
        block.axug = maxGap;

        // The second pass edits the list it walks. position is the read index, and targetIndex
        // tracks where current sits in the edited list.
        previous = null;
        bool canJoin = false;
        int targetIndex = 0;
        int position = 0;
        ElementList3<object> lines = block.eool;
        while (position < lines.eviz)
        {
            SegmentNode current = (SegmentNode)lines[position];
            position++;
            // On the first segment previous is null, so no join is possible there.
            canJoin = CanJoinLines(previous, current, minGap, maxGap, block.eool, joinStyled);
            if (canJoin)
            {
                MergeLineSegments(block, current, previous, targetIndex);
                // Net of the decrements below, position re-reads the slot current occupied, which
                // now holds the following segment. After the increment at the loop end,
                // targetIndex points at that same slot.
                block.eool.SetRange(targetIndex + 1, 1);
                block.eool.SetRange(targetIndex - 1, 1);
                targetIndex--;
                position--;
                // The merged node replaces both originals, so the next segment is compared
                // with the merged result, not with the original previous.
                previous = (SegmentNode)block.eool[targetIndex];
            }
            else
            {
                previous = current;
            }
            targetIndex++;
        }
    }

    /// <summary>
    /// Builds one node from the pair and inserts it at index, just ahead of current. gtvo always
    /// comes from previous and gtvp always from current.
    /// </summary>
    public static void MergeLineSegments(Block block, SegmentNode current, SegmentNode previous, int index)
    {
        // If current's width is closer to the gap, current supplies gtvr, gtvq, eoos and eoor;
        // otherwise previous supplies them.
        if (ShouldMergeLines(current, previous))
        {
            block.eool.Insert(index, new SegmentNode(new Token3(StringTable5.Lookup(-844756260), previous.gtvo, current.gtvr, current.gtvp, current.gtvq, current.eoos, current.eoor, (string)null), (ChangeEvent)null));
        }
        else
        {
            block.eool.Insert(index, new SegmentNode(new Token3(StringTable5.Lookup(-844756260), previous.gtvo, previous.gtvr, current.gtvp, previous.gtvq, previous.eoos, previous.eoor, (string)null), (ChangeEvent)null));
        }
        // The merged node keeps apfl only when both parts had it.
        if (previous.apfl && current.apfl)
        {
            ((SegmentNode)block.eool[index]).apfl = true;
        }
        // axul grows by current's CountSpaces plus one per merge; for example, 2 spaces add 3.
        block.axul += current.CountSpaces();
        block.axul++;
    }

    /// <summary>
    /// Max minus Min is the absolute difference, so this returns true only when first's
    /// ComputeWidth is strictly closer to the distance than second's. For example, widths 4 and 9
    /// with distance 5 give 1 &lt; 4, so true; ties return false.
    /// </summary>
    public static bool ShouldMergeLines(SegmentNode first, SegmentNode second)
    {
        double distance = first.__n397656820253b246230d9109(second);
        if (Math.Max(first.ComputeWidth(), distance) - Math.Min(first.ComputeWidth(), distance) < Math.Max(second.ComputeWidth(), distance) - Math.Min(second.ComputeWidth(), distance))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scales by 0.56; a baseSize of 2.8 gives 1.568.
    /// </summary>
    public static double ComputeThreshold(double value)
    {
        return value * 0.56;
    }

    /// <summary>
    /// Checks run in order and the first that decides wins. A styled previous returns joinStyled
    /// before any mark check. A missing previous, or a mark at the seam, returns false. A block
    /// whose gaps are all equal and not positive also returns false.
    /// </summary>
    public static bool CanJoinLines(SegmentNode previous, SegmentNode current, double minGap, double maxGap, ElementList3<object> segments, bool joinStyled)
    {
        if (previous != null && previous.HasStyle())
        {
            if (joinStyled)
            {
                return true;
            }
            return false;
        }
        if (previous == null)
        {
            return false;
        }
        if (previous.GetEndsWithMark() || current.GetStartsWithMark())
        {
            return false;
        }
        if (minGap == maxGap && maxGap <= 0d)
        {
            return false;
        }
        // Example: __n075407b7edde781406566adf values of 10 and 12 give baseSize 0.28 * 10 = 2.8
        // and threshold 2.8 * 0.56 = 1.568.
        double baseSize = Math.Min(previous.__n075407b7edde781406566adf(), current.__n075407b7edde781406566adf()) * 0.28;
        double threshold = ComputeThreshold(baseSize);
        double distance = current.__n397656820253b246230d9109(previous);
        // When both segments have apff, the threshold becomes 0.9 of the smaller ComputeWidth
        // (widths 5 and 8 give 4.5); baseSize is unchanged.
        if (current.apff)
        {
            if (previous.apff)
            {
                threshold = Math.Min(current.ComputeWidth(), previous.ComputeWidth()) * 0.9;
            }
        }
        // Distances under 1 are never joined, whatever the thresholds.
        if (distance < 1d)
        {
            return false;
        }
        // Joins when IsWithinPercent with 15 accepts the distance against maxGap and the gap
        // spread exceeds 0.7 of the threshold. For example, maxGap 5, minGap 2 and threshold 1.568
        // give a spread of 3 against 1.0976.
        if (DoubleComparer.IsWithinPercent(distance, maxGap, 15d) && maxGap - minGap > threshold * 0.7)
        {
            return true;
        }
        // Applies only when IsWithinPercent with 20 rejects minGap against maxGap and the
        // threshold lies strictly between them.
        if (!DoubleComparer.IsWithinPercent(minGap, maxGap, 20d) && maxGap > threshold && minGap < threshold)
        {
            // Capping changes only this call's copy of maxGap, since doubles are passed by value;
            // the caller's maxGap is untouched.
            if (maxGap >= baseSize)
            {
                maxGap = baseSize;
            }
            double factor = 0.3;
            // The smaller factor applies only when previous reports IsLastCharDifferent and
            // current reports IsFirstCharDifferent.
            if (previous.IsLastCharDifferent() && current.IsFirstCharDifferent())
            {
                factor = 0.2;
            }
            // The limit is Average(maxGap, minGap) times baseSize * factor; with baseSize 2.8 and
            // factor 0.3 the multiplier is 0.84. A distance at or below the limit is refused, and
            // one above it is joined.
            if (distance <= DoubleComparer.Average(maxGap, minGap) * (baseSize * factor))
            {
                return false;
            }
            return true;
        }
        // Fallback for all other cases: a distance strictly above the threshold joins, and an
        // equal one does not.
        return distance > threshold;
    }
}

internal sealed class ContentElement3 : ElementBase10
{
    private readonly bool isChecked;
    private PageDocument onAppearance;
    private PageDocument offAppearance;

    /// <summary>
    /// The appearances are built here, so both fields are set before WriteBody or
    /// WriteToBothStreams can run.
    /// </summary>
    internal ContentElement3(ReportContext a, CheckboxState b)
        : base(a, b)
    {
        isChecked = b.ajxc();
        CreateAppearances();
    }

    protected override ContentKind2 __nf137bbded1c75dbcfb9edee7()
    {
        return default(ContentKind2);
    }

    /// <summary>
    /// The first key is written only when isChecked is set. The off appearance's key and fvar()
    /// value come before the on appearance's. The final key takes the lookup that precedes
    /// onAppearance when checked, and the one preceding offAppearance otherwise.
    /// </summary>
    protected override void WriteBody(BinaryRecordWriter a)
    {
        if (isChecked)
        {
            a.ekvf(StringTable5.Lookup(-845087635), isChecked ? StringTable5.Lookup(-845087624) : StringTable5.Lookup(-845087629));
        }
        a.ekuz(StringTable5.Lookup(-844711987));
        a.ekvd();
        a.ekuz(StringTable5.Lookup(-845089637));
        a.ekvd();
        a.ekva(StringTable5.Lookup(-845087629));
        a.ekva(offAppearance.fvar());
        a.ekva(StringTable5.Lookup(-845087624));
        a.ekva(onAppearance.fvar());
        a.ekve();
        a.ekve();
        a.ekvf(StringTable5.Lookup(-845087730), isChecked ? StringTable5.Lookup(-845087624) : StringTable5.Lookup(-845087629));
    }

    /// <summary>
    /// Writes the on appearance, then the off appearance, to the same writer.
    /// </summary>
    protected override void WriteToBothStreams(BinaryRecordWriter a)
    {
        onAppearance.__n0d7556d7fe68a8f641a0dc24(a);
        offAppearance.__n0d7556d7fe68a8f641a0dc24(a);
    }

    /// <summary>
    /// Both appearances cover a rectangle at the origin sized to ellq(). The off one passes eezs()
    /// to ellf; the on one passes that rectangle and then also gets DrawCross.
    /// </summary>
    private void CreateAppearances()
    {
        RectangleF a = new RectangleF(0, 0, ellq().Width, ellq().Height);
        offAppearance = new PageDocument(fvam);
        offAppearance.eezt(a);
        offAppearance.eezx(new MemoryStream());
        EventContext k = new EventContext(offAppearance.eezw());
        ElementBase10.ellf(k, offAppearance.eezs());

        onAppearance = new PageDocument(fvam);
        onAppearance.eezt(a);
        onAppearance.eezx(new MemoryStream());
        k = new EventContext(onAppearance.eezw());
        ElementBase10.ellf(k, a);
        DrawCross(k, a);
    }

    /// <summary>
    /// Writes the corners in the order (Left, Top), (Right, Bottom), (Left, Bottom), (Right, Top),
    /// with ekvb between each x and y. Each consecutive pair therefore spans opposite corners, and
    /// a lookup follows each point.
    /// </summary>
    private static void DrawCross(EventContext a, RectangleF b)
    {
        a.ekuz(StringTable5.Lookup(-845090137));
        a.ekuz(b.Left);
        a.ekvb();
        a.ekuz(b.Top);
        a.ekuz(StringTable5.Lookup(-845090132));
        a.ekuz(b.Right);
        a.ekvb();
        a.ekuz(b.Bottom);
        a.ekuz(StringTable5.Lookup(-845090126));
        a.ekuz(b.Left);
        a.ekvb();
        a.ekuz(b.Bottom);
        a.ekuz(StringTable5.Lookup(-845090132));
        a.ekuz(b.Right);
        a.ekvb();
        a.ekuz(b.Top);
        a.ekuz(StringTable5.Lookup(-845090126));
    }
}

internal sealed class ImageFilter3 : ColorTableWriter
{
    private readonly Size imageSize;
    private readonly Action<Stream> writeData;

    public ImageFilter3(Size a, Action<Stream> b, Context5 c)
        : base(c)
    {
        imageSize = a;
        writeData = b;
    }

    /// <summary>
    /// The callback fills dtzo() before base.OnWrite, so the data is already in that stream when
    /// the base method runs.
    /// </summary>
    public override void OnWrite(BinaryRecordWriter a)
    {
        writeData(dtzo());
        base.OnWrite(a);
    }

    internal override void __nd8dcb6e2fef8d83e92e32add(BinaryRecordWriter a)
    {
        a.ekvf(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845087283));
        a.ekvf(StringTable5.Lookup(-845088995), StringTable5.Lookup(-845085613));
        a.ekvf(StringTable5.Lookup(-845085594), imageSize.Width);
        a.ekvf(StringTable5.Lookup(-845085591), imageSize.Height);
        a.ekvf(StringTable5.Lookup(-845088677), StringTable5.Lookup(-845085649));
        a.ekvf(StringTable5.Lookup(-845089030), 8);
    }

    /// <summary>
    /// The None and Lzw cases share one options object whose MemoryLevel follows the image width
    /// (640 for a 640-pixel-wide image). Every other setting falls back to the base filter.
    /// </summary>
    internal override StreamTransform CreateCompressionFilter()
    {
        switch (fvam.glmw().aynv())
        {
            case Aspose.Rendering.Pdf.PdfTextCompressionCore.None:
            case Aspose.Rendering.Pdf.PdfTextCompressionCore.Lzw:
                CompressionOptions2 options = new CompressionOptions2();
                options.BlockSize(8);
                options.MemoryLevel(imageSize.Width);
                options.WindowBits(1);
                options.SetFastMode(true);
                return options;
            default:
                return base.CreateCompressionFilter();
        }
    }
}

/// <summary>
/// IsReadOnly is always false, and the indexer has List&lt;T&gt; bounds, throwing
/// ArgumentOutOfRangeException outside 0 to Count - 1.
/// </summary>
internal sealed class ItemList4 : ICollection<MeasuredItem>
{
    private List<MeasuredItem> items = new List<MeasuredItem>();

    public ItemList4()
    {
    }

    public void Add(MeasuredItem a)
    {
        items.Add(a);
    }

    public void AddRange(ICollection<MeasuredItem> a)
    {
        foreach (MeasuredItem item in a)
        {
            Add(item);
        }
    }

    public void Clear()
    {
        items.Clear();
    }

    public bool Contains(MeasuredItem a)
    {
        return items.Contains(a);
    }

    public void CopyTo(MeasuredItem[] a, int b)
    {
        items.CopyTo(a, b);
    }

    public bool Remove(MeasuredItem a)
    {
        return items.Remove(a);
    }

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    public MeasuredItem this[int a]
    {
        get
        {
            return items[a];
        }
        set
        {
            items[a] = value;
        }
    }

    /// <summary>
    /// Each item adds its fbdt() width plus fbds(); for example, widths 10 and 20 with fbds() of 2
    /// each total 34. An empty list gives 0.
    /// </summary>
    public float GetTotalWidth()
    {
        float a = 0;
        foreach (var item in items)
        {
            a += item.fbdt().Width + item.fbds();
        }
        return a;
    }

    /// <summary>
    /// Same sum as GetTotalWidth but over heights, again adding fbds() once per item.
    /// </summary>
    public float GetTotalHeight()
    {
        float a = 0;
        foreach (var item in items)
        {
            a += item.fbdt().Height + item.fbds();
        }
        return a;
    }

    /// <summary>
    /// Starts from 0, so an empty list, or one with only negative depths, gives 0.
    /// </summary>
    public float GetMaxDepth()
    {
        float a = 0;
        foreach (var item in items)
        {
            a = Math.Max(a, item.fbdr().biiq());
        }
        return a;
    }

    public float GetMaxWidth()
    {
        float a = 0;
        foreach (var item in items)
        {
            a = Math.Max(a, item.fbdt().Width);
        }
        return a;
    }

    public IEnumerator<MeasuredItem> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Concatenates fbdq() in list order with no separator; a capacity of Count is only the
    /// builder's starting size.
    /// </summary>
    public string GetCombinedText()
    {
        StringBuilder a = new StringBuilder(items.Count);
        foreach (var item in items)
        {
            a.Append(item.fbdq());
        }
        return a.ToString();
    }
}

internal sealed class ValueWriter : SettingsBase2
{
    private string title;
    private ScalarStyle settings;
    private bool collapsed;
    private bool hidden;

    /// <summary>
    /// The title starts as an empty string rather than null, and collapsed and hidden start false.
    /// </summary>
    public ValueWriter(ITypeDescriptor a)
        : base(a)
    {
        SetSettings(a.GetMetadata());
        SetTitle(string.Empty);
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string a)
    {
        title = a;
    }

    internal ScalarStyle GetSettings()
    {
        return settings;
    }

    internal void SetSettings(ScalarStyle a)
    {
        settings = a;
    }

    internal bool IsCollapsed()
    {
        return collapsed;
    }

    internal void SetCollapsed(bool a)
    {
        collapsed = a;
    }

    internal bool IsHidden()
    {
        return hidden;
    }

    internal void SetHidden(bool a)
    {
        hidden = a;
    }
}

internal static class ByteCompression
{
    /// <summary>
    /// Passes offset 0 and length a.Length; CopyRange instead passes b in that place plus two -1
    /// arguments. A null array throws NullReferenceException on a.Length.
    /// </summary>
    public static byte[] CopyAll(byte[] a)
    {
        return ZlibHelper.fqmj(a, 0, a.Length, null);
    }

    public static byte[] CopyRange(byte[] a, int b)
    {
        return ZlibHelper.fqmk(a, 0, b, -1, -1, null);
    }

    public static byte[] Compress(byte[] a)
    {
        // ToArray is called only after the compression stream is disposed, so anything it writes
        // on disposal is in b. MemoryStream.ToArray also works on a closed stream.
        using (MemoryStream b = new MemoryStream())
        {
            using (Stream c = new CompressionStream3(b, CompressionMode.Compress, CompressionQuality.BestCompression))
            {
                c.Write(a, 0, a.Length);
            }
            return b.ToArray();
        }
    }

    public static byte[] Decompress(byte[] a)
    {
        return CompressionStream3.DecompressBytes(a);
    }
}
