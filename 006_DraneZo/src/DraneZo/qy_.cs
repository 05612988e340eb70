/*
 * Collects several independent helpers. ComponentHost schedules a delayed callback on the current
 * thread's scheduler when it is built, and exposes its fields by numeric member id through the
 * DynamicMemberBase overrides. ParentChainChecker walks a tree cursor guided by a priority visitor
 * and reports whether any node follows a ComScriptObject. TableColumnAligner records text runs per
 * page, later re-extracts the page's text, and stretches or shrinks each extracted run so its
 * width matches the recorded one. BitStreamReader2 reads a stream bit by bit from the most
 * significant bit down. DelayScheduler keeps a static linked list of timed nodes, merge-sorts it
 * and fires the entries that are due.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using DraneZo;
using DraneZo.Text;

namespace DraneZo;


/// <summary>
/// Hosts a callback scheduled with a delay. The three public fields are also reachable by id
/// through SetMember and GetFlags.
/// </summary>
internal sealed class ComponentHost : DynamicMemberBase
{
    public ThreadContext Context;

    public TreeNode10 Subscription;

    public ArgumentDispatcher Owner;

    public ComponentHost(int delay)
    {
        Initialize(this, delay);
    }

    /// <summary>
    /// Reuses the shared NullValueProvider.Default as the first Owner and creates it on first use.
    /// It captures the calling thread's context and schedules a ChainedProvider for this host,
    /// keeping the returned node so Detach can cancel it later.
    /// </summary>
    protected static void Initialize(ComponentHost host, int delay)
    {
        NullValueProvider provider;
        if (NullValueProvider.Default == null)
        {
            provider = new();
            NullValueProvider.Default = provider;
        }
        else
        {
            provider = NullValueProvider.Default;
        }

        host.Owner = provider;
        host.Context = ThreadContext.GetContextForThread(Thread.CurrentThread);
        host.Subscription = ContextAccessor.GetContext(host.Context).Schedule(new ChainedProvider(host), delay);
    }

    /// <summary>
    /// The constructor has already scheduled the callback by the time Owner is replaced with a
    /// ChainedStep around the action. The scheduled provider reaches the action through the host,
    /// not through its own copy.
    /// </summary>
    public static ComponentHost Create(ArgumentDispatcher action, int delay)
    {
        ComponentHost host = new(delay);
        host.Owner = new ChainedStep(host, action);
        return host;
    }

    /// <summary>
    /// Cancels through the scheduler of the context captured at construction, even when Detach is
    /// called from another thread.
    /// </summary>
    public void Detach()
    {
        EventScheduler scheduler = ContextAccessor.GetContext(Context);
        scheduler.Cancel(Subscription);
    }

    /// <summary>
    /// The ids match the ones in GetFlags. Unknown ids go to the base class, and the assigned value
    /// is returned as the result.
    /// </summary>
    public override object SetMember(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 5695307:
                Owner = (ArgumentDispatcher)value;

                break;
            case 1445635792:
                Subscription = (TreeNode10)value;

                break;
            case 247036618:
                Context = (ThreadContext)value;

                break;
            default:
                return base.SetMember(name, id, value, flag);
        }

        return value;
    }

    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
    {
        switch (id)
        {
            case 5695307:
                return Owner;
            case 247036618:
                return Context;
            case 1445635792:
                return Subscription;
            // This id is not a field. It yields a binding that routes back into Invoke with the
            // same id.
            case 1281093634:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580374644), 1281093634);
            default:
                return base.GetFlags(name, id, option1, option2, option3);
        }
    }

    /// <summary>
    /// Only the id bound in GetFlags is handled here, and it runs Detach. Any other id is passed to
    /// the base class.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        if (id != 1281093634)
            return base.Invoke(name, id, args);

        Detach();
        return null;
    }

    /// <summary>
    /// Adds this class's three member names before the base class adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1580654096));
        names.Add(StringDecoder2.GetString(1579380925));
        names.Add(StringDecoder2.GetString(1579381582));
        base.SetHandler(names);
    }
}

[ComVisible(true)]
[ScopeAttribute(ElementKind.Element)]
internal abstract class ParentChainChecker : BindableNode
{
    /// <summary>
    /// Returns false as soon as the cursor yields any node after a ComScriptObject, and true when
    /// the walk ends first. A script object that is the last node visited still gives true.
    /// </summary>
    public bool HasBlockingParent()
    {
        using (TreeCursor cursor = this.Owner().CreateCursor(this, new ParentVisitor(this)))
        {
            bool foundScript = false;
            TreeNode18 node;
            while ((node = cursor.AdvanceToNext()) != null)
            {
                if (foundScript)
                    return false;

                if (node is ComScriptObject)
                    foundScript = true;
            }
        }

        return true;
    }

    private sealed class ParentVisitor : ValueProvider
    {
        private readonly TreeNode18 root;

        public ParentVisitor(TreeNode18 root)
        {
            this.root = root;
        }

        /// <summary>
        /// Returns 3 for the root checker itself. It returns 2 for nodes under another checker,
        /// under a SerializableStructure, or for a script object that is the first child of a
        /// HandlerAdapter. It returns 1 for the listed node kinds and 2 for everything else. Rule
        /// order matters: the earlier tests win over the kind list.
        /// </summary>
        public override short GetPriority(TreeNode18 node)
        {
            if (node is ParentChainChecker && node == root)
                return 3;

            if (node.Parent() is ParentChainChecker && node.Parent() != root)
                return 2;

            if (node.Parent() is SerializableStructure)
                return 2;

            if (node is ComScriptObject && node.Parent() is HandlerAdapter && node.Parent().FirstChild() == node)
                return 2;

            if (node is SerializableStructure or HandlerAdapter or CompositeOutput or PairedTextNode or IndentedTextNode or FormulaField or TargetWrapper or ComScriptObject or ParentChainChecker)
                return 1;

            return 2;
        }
    }
}

/// <summary>
/// Pairs the runs captured through CollectRun with the runs a TextExtractor finds on the same page.
/// Lines are matched by baseline and runs by position, and each extracted run is resized toward its
/// recorded width.
/// </summary>
internal sealed class TableColumnAligner : TextLayoutBase2
{
    private EntryCache entryCache;

    private bool disabled;

    private readonly Dictionary<int, List<TextRun>> pageRuns = new Dictionary<int, List<TextRun>>();

    private Dictionary<int, IFontHost> fonts = new Dictionary<int, IFontHost>();

    /// <summary>
    /// Maximum baseline difference, in page units, for two runs to share a line or for two lines to
    /// be matched.
    /// </summary>
    private static double lineTolerance = 0.5;

    public TableColumnAligner(EntryCache cache)
    {
        entryCache = cache;
    }

    /// <summary>
    /// Builds a Recorded run from the fragment's position, width, text and measured glyph width,
    /// then files it under the page number.
    /// </summary>
    public void CollectRun(Page page, TextSegment3 fragment)
    {
        TextRun run = new(GetX(fragment), GetBaseline(fragment), GetWidth(fragment),
            fragment.GetCharacters().GetText(), GetGlyphWidth(fragment),
            fragment.GetGraphicsState(),
            fragment.GetGraphicsState().GetShading().GetFontId());
        RegisterFont(fragment.GetGraphicsState().GetShading());
        if (!pageRuns.ContainsKey(page.Number))
        {
            pageRuns.Add(page.Number, new List<TextRun>());
        }

        pageRuns[page.Number].Add(run);
    }

    /// <summary>
    /// Nothing happens while disabled or when the page has no recorded runs. The engine update
    /// bracket is closed in finally, so EndUpdate runs even if fitting throws.
    /// </summary>
    public void AlignPage(Page page)
    {
        if (disabled)
            return;
        TextExtractor extractor;
        double match;
        List<TextRun> recorded = GetRuns(page.Number);
        if (recorded == null)
            return;
        extractor = new(page, page.Resources, page.Contents);
        Dictionary<double, List<TextRun>> recordedLines, extractedLines;
        List<TextRun> extracted = ExtractRuns(extractor);
        recordedLines = GroupByLine(recorded);
        extractedLines = GroupByLine(extracted);
        try
        {
            extractor.GetEngine().BeginUpdate();
            foreach (double recordedY in recordedLines.Keys)
            {
                // Each recorded line takes the first extracted line whose key lies within
                // tolerance. A match value of 0 counts as no match, so an extracted line keyed at
                // exactly 0 is never fitted.
                match = 0;
                foreach (double extractedY in extractedLines.Keys)
                {
                    if (CommonHelpers.IsWithinTolerance(recordedY, extractedY, lineTolerance))
                    {
                        match = extractedY;
                        break;
                    }
                }

                if (!CommonHelpers.IsWithinEpsilon(match, 0))
                {
                    FitLine(recordedLines[recordedY], extractedLines[match]);
                }
            }

            return;
        }
        finally
        {
            extractor.GetEngine().EndUpdate();
        }
    }

    public void Disable()
    {
        disabled = true;
    }

    /// <summary>
    /// Runs are paired by index after GroupByLine sorted both lists by x. A line whose run counts
    /// differ is left unchanged.
    /// </summary>
    private void FitLine(List<TextRun> recorded, List<TextRun> extracted)
    {
        if (recorded.Count != extracted.Count) return;

        for (int index = 0; index < recorded.Count; index++)
        {
            TextRun source = recorded[index], target = extracted[index];
            FitRun(source, target);
        }
    }

    /// <summary>
    /// Leaves the run alone when the widths agree within epsilon. Otherwise a too-narrow run gets
    /// extra character spacing and a too-wide one is scaled down.
    /// </summary>
    private void FitRun(TextRun source, TextRun target)
    {
        double expected = source.Width, actual = GetWidth(target.Fragment);

        if (CommonHelpers.IsWithinEpsilon(expected, actual))
            return;

        if (expected > actual)
        {
            Stretch(target.Fragment, expected);
        }
        else
        {
            Shrink(target.Fragment, expected);
        }
    }

    private void Stretch(TextSegment3 fragment, double width)
    {
        double current = GetWidth(fragment), extra = width - current, spacing = ComputeSpacing(fragment, extra);
        fragment.SetCharSpacing(spacing);
    }

    /// <summary>
    /// Passes the ratio as a percentage: an expected width of 90 against a current 100 applies 90.
    /// </summary>
    private void Shrink(TextSegment3 fragment, double width)
    {
        double current = GetWidth(fragment), scale = width / current * 100;
        fragment.ApplyFontSize((float)scale);
    }

    /// <summary>
    /// -1 is the marker for "no line found". Each run joins the first line whose key, the baseline
    /// of the run that created it, lies within tolerance. Otherwise it starts a new line keyed by
    /// its own baseline.
    /// </summary>
    private Dictionary<double, List<TextRun>> GroupByLine(List<TextRun> runs)
    {
        Dictionary<double, List<TextRun>> lines = new();
        // Returning early avoids reading runs[0] for the comparer below.
        if (runs.Count == 0)
            return lines;

        foreach (TextRun run in runs)
        {
            double key = -1, y = GetBaseline(run);
            foreach (double existing in lines.Keys)
            {
                if (CommonHelpers.IsWithinTolerance(existing, y, lineTolerance))
                {
                    key = existing;
                    break;
                }
            }

            if (CommonHelpers.IsWithinEpsilon(key, -1))
            {
                lines.Add(y, new List<TextRun>());
                key = y;
            }

            lines[key].Add(run);
        }

        // The comparer's kind comes from the first run, which is correct because callers pass
        // lists holding only recorded or only extracted runs.
        HorizontalPositionComparer comparer = new(this, runs[0].Kind);
        foreach (double line in lines.Keys)
        {
            lines[line].Sort(comparer);
        }

        return lines;
    }


    private List<TextRun> ExtractRuns(TextExtractor extractor)
    {
        int index;
        List<TextRun> runs = new();
        // An empty search string makes the extractor return every text item on the page. Each item
        // becomes an Extracted run.
        foreach (QueryState state in extractor.SearchText(string.Empty, false))
        {
            for (index = 0; index < state.Items.Length; index++)
            {
                runs.Add(new TextRun(state.Items[index], GetGlyphWidth(state.Items[index])));
            }
        }

        return runs;
    }

    private List<TextRun> GetRuns(int pageNumber)
    {
        if (!pageRuns.ContainsKey(pageNumber))
            return null;

        return pageRuns[pageNumber];
    }

    private double GetX(TextSegment3 fragment)
    {
        return fragment.GetOffsetX(0);
    }

    private double GetBaseline(TextSegment3 fragment)
    {
        return fragment.GetOffsetY(0, CoordinateOrigin.BaseLine);
    }

    private double GetWidth(TextSegment3 fragment)
    {
        return fragment.GetWidth();
    }

    /// <summary>
    /// Recorded runs keep the baseline captured at collection time, while extracted runs read it
    /// from their live fragment.
    /// </summary>
    private double GetBaseline(TextRun run)
    {
        if (run.Kind != TextRun.RunKind.Recorded)
            return GetBaseline(run.Fragment);

        return run.Top;
    }

    /// <summary>
    /// Measures a fixed sample string in the fragment's font at its current font size, and the
    /// result is stored as the run's FontSize.
    /// </summary>
    private double GetGlyphWidth(TextSegment3 fragment)
    {
        fragment.GetGraphicsState().GetShading().TryGetSpan(new NamedBuffer(StringDecoder2.GetString(1580706615)), out ITextCursor span, null);
        return fragment.GetGraphicsState().GetShading().MeasureText(span, fragment.GetGraphicsState().GetFontSize());
    }

    /// <summary>
    /// Spreads the missing width evenly over the character codes and converts it to text space. For
    /// example, 10 extra units over 5 codes with both matrix scales 1 adds 2 to the value from
    /// GetLineWidth.
    /// </summary>
    private double ComputeSpacing(TextSegment3 fragment, double extra)
    {
        int count = fragment.GetCharacters().GetCodes().Length;
        double perChar = extra / count;
        double scale = fragment.GetGraphicsState().GetCurrentMatrix().GetScale() * fragment.GetGraphicsState().GetTextMatrix().GetScale();
        perChar /= scale;
        return fragment.GetGraphicsState().GetLineWidth() + perChar;
    }

    /// <summary>
    /// Keeps the first font seen for each font id.
    /// </summary>
    private void RegisterFont(IFontHost font)
    {
        if (!fonts.ContainsKey(font.GetFontId()))
            fonts.Add(font.GetFontId(), font);
    }

    private sealed class HorizontalPositionComparer : IComparer<TextRun>
    {
        private readonly TextRun.RunKind kind;

        private readonly TableColumnAligner owner;

        public HorizontalPositionComparer(TableColumnAligner owner, TextRun.RunKind kind)
        {
            this.owner = owner;
            this.kind = kind;
        }

        /// <summary>
        /// Recorded runs sort by their stored x, and extracted runs by the fragment's current x
        /// offset.
        /// </summary>
        public int Compare(TextRun first, TextRun second)
        {
            if (kind != TextRun.RunKind.Recorded)
                return owner.GetX(first.Fragment).CompareTo(owner.GetX(second.Fragment));

            return first.X.CompareTo(second.X);
        }
    }

    /// <summary>
    /// A Recorded run fills every field except Fragment. An Extracted run holds only Fragment,
    /// FontSize and Kind, so its position and width always come from the fragment.
    /// </summary>
    private sealed class TextRun
    {
        public double X;

        public double Top;

        public double Width;

        public string Text;

        public double FontSize;

        public int FontId;

        public GraphicsState5 Font;

        public TextSegment3 Fragment;

        public enum RunKind
        {
            Recorded,
            Extracted,
        }

        public RunKind Kind;

        public TextRun(double x, double top, double width, string text, double fontSize, GraphicsState5 font, int fontId)
        {
            X = x;
            Top = top;
            Width = width;
            Text = text;
            FontSize = fontSize;
            Font = font;
            FontId = fontId;
            Kind = RunKind.Recorded;
        }

        public TextRun(TextSegment3 fragment, double fontSize)
        {
            Fragment = fragment;
            Kind = RunKind.Extracted;
            FontSize = fontSize;
        }
    }
}

/// <summary>
/// bitIndex is the position of the next unread bit in currentByte, from 7 down to 0. -1 means no
/// byte is loaded and the next read fetches one.
/// </summary>
internal sealed class BitStreamReader2 : IByteSink, IDisposable
{
    private Stream stream;

    private int bitIndex;

    private byte currentByte;

    public BitStreamReader2(Stream source)
    {
        stream = source;
        bitIndex = -1;
    }

    public void ReadBit(byte[] buffer)
    {
        if (bitIndex < 0)
        {
            // At end of stream ReadByte returns -1, which the cast turns into 0xFF.
            currentByte = (byte)stream.ReadByte();
            bitIndex = 7;
        }

        buffer[0] = (byte)((currentByte >> bitIndex) & 1);
        bitIndex--;
    }

    /// <summary>
    /// Stores one bit per buffer element, most significant first. Bits flow across byte boundaries
    /// exactly as repeated ReadBit calls would.
    /// </summary>
    public void ReadBits(byte[] buffer, int count)
    {
        for (int index = 0; index < count; index++)
        {
            if (bitIndex < 0)
            {
                currentByte = (byte)stream.ReadByte();
                bitIndex = 7;
            }

            buffer[index] = (byte)((currentByte >> bitIndex) & 1);
            bitIndex--;
        }
    }

    /// <summary>
    /// Hands back the whole current byte, with remaining set to the index of the next unread bit.
    /// For example, it gives 4 after three bits were read, then the rest of the byte is discarded.
    /// </summary>
    public void ReadRemainder(byte[] buffer, out int remaining)
    {
        if (bitIndex < 0)
        {
            currentByte = (byte)stream.ReadByte();
            bitIndex = 7;
        }

        remaining = bitIndex;
        buffer[0] = currentByte;
        bitIndex = -1;
    }

    public bool CanSeek()
    {
        return stream.CanSeek;
    }

    /// <summary>
    /// Also drops the loaded byte so the next read starts at the stream's first bit.
    /// </summary>
    public void Rewind()
    {
        stream.Seek(0L, SeekOrigin.Begin);
        bitIndex = -1;
    }

    /// <summary>
    /// When the skip fits in the unread bits of the current byte, only the index moves: bitIndex 4
    /// and count 5 give -1. Otherwise the rest of the byte is consumed, whole bytes are skipped by
    /// seeking, and a partial byte is loaded. For example, bitIndex 2 and count 20 leave 17, seek 2
    /// bytes, then load a byte with bitIndex 6. This path needs a seekable stream.
    /// </summary>
    public void SkipBits(int count)
    {
        if (count - 1 <= bitIndex)
        {
            bitIndex -= count;
            return;
        }

        count -= bitIndex + 1;
        int bytes = count / 8;
        stream.Seek(bytes, SeekOrigin.Current);
        int bits = count % 8;
        if (bits > 0)
        {
            currentByte = (byte)stream.ReadByte();
            bitIndex = 7 - bits;
        }
        else
        {
            bitIndex = -1;
        }
    }

    public bool CanRead()
    {
        if (stream != null)
            return stream.CanRead;

        return false;
    }

    /// <summary>
    /// Nulling the stream makes CanRead report false afterwards.
    /// </summary>
    public void Dispose()
    {
        stream.Dispose();
        stream = null;
    }
}

internal sealed class ColorAccumulator : IPoint3Source
{
    private double red;

    private double green;

    private double blue;

    public ColorAccumulator(double red, double green, double blue)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    /// <summary>
    /// Raises each channel independently to the larger of the two values.
    /// </summary>
    public void MaxWith(IPoint3Source other)
    {
        red = System.Math.Max(red, other.RedLevel());
        green = System.Math.Max(green, other.GreenLevel());
        blue = System.Math.Max(blue, other.BlueLevel());
    }

    public void Reset()
    {
        red = 0;
        green = 0;
        blue = 0;
    }

    public double RedLevel()
    {
        return red;
    }

    public void SetRedLevel(double value)
    {
        red = value;
    }

    public double BlueLevel()
    {
        return blue;
    }

    public void SetBlueLevel(double value)
    {
        blue = value;
    }

    public double GreenLevel()
    {
        return green;
    }

    public void SetGreenLevel(double value)
    {
        green = value;
    }

    public double RedPlusGreen()
    {
        return red + green;
    }
}

/// <summary>
/// Head starts a list linked forward through firstChild and backward through parent. SortQueue
/// keeps both directions consistent.
/// </summary>
internal sealed class DelayScheduler : DynamicMemberBase
{
    public static LayoutNode Head;

    public DelayScheduler()
    {
        Configure(this);
    }

    protected static void Configure(DelayScheduler scheduler)
    {
    }

    public static bool HasPending()
    {
        for (LayoutNode node = Head; node != null; node = node.firstChild)
        {
            if (node.enabled)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Bottom-up merge sort on the linked list. Each pass merges neighbouring runs of runSize nodes
    /// (1, 2, 4 and so on) and stops after a pass that did at most one merge. Higher level comes
    /// first, and within a level lower weight comes first. Equal keys keep their order because the
    /// left node wins ties.
    /// </summary>
    public static void SortQueue()
    {
        LayoutNode right, left;
        int leftSize, rightSize;
        LayoutNode next;
        LayoutNode head = Head;
        if (head == null)
            return;
        LayoutNode tail;
        int runSize = 1;
        int merges = 0;
        leftSize = rightSize = 0;
        left = right = next = tail = null;
        while (true)
        {
            left = head;
            head = null;
            tail = null;
            merges = 0;
            for (; left != null; left = right)
            {
                merges++;
                right = left;
                leftSize = 0;
                for (int step = 0, limit = runSize; step < limit; step++)
                {
                    leftSize++;
                    right = right.firstChild;
                    if (right == null)
                        break;
                }

                rightSize = runSize;
                // The left run always holds leftSize nodes, while the right run can be shorter at
                // the end of the list, hence the null checks.
                while (leftSize > 0 || (rightSize > 0 && right != null))
                {
                    if (leftSize == 0)
                    {
                        next = right;
                        right = right.firstChild;
                        rightSize--;
                    }
                    else if (rightSize == 0 || right == null || left.level > right.level || (left.level == right.level && left.weight <= right.weight))
                    {
                        next = left;
                        left = left.firstChild;
                        leftSize--;
                    }
                    else
                    {
                        next = right;
                        right = right.firstChild;
                        rightSize--;
                    }

                    if (tail != null)
                        tail.firstChild = next;
                    else head = next;
                    next.parent = tail;
                    tail = next;
                }
            }

            // Terminates the merged list. tail is not null here because Head was non-empty.
            tail.firstChild = null;
            if (merges <= 1) break;
            runSize *= 2;
        }

        head.parent = null;
        Head = head;
    }

    /// <summary>
    /// Weights are compared to the current Unix time in seconds. Every due node's source is called
    /// and the result becomes 0. Otherwise it is the smallest positive remaining delay, or 1e9 when
    /// nothing is pending.
    /// </summary>
    public static double NextDelay()
    {
        SortQueue();
        LayoutNode node = Head;
        double minDelay, delay, now = PlatformHelper.GetUnixTimeSeconds();
        minDelay = 1e+09;
        for (LayoutNode next; node != null; node = next)
        {
            // The successor is read before the callback runs, so the walk continues from the link
            // as it stood before.
            next = node.firstChild;
            delay = node.weight - now;
            if (delay <= 0)
            {
                minDelay = 0;
                if (node.source != null)
                {
                    node.source.CallNone();
                }
            }
            else if (minDelay > delay)
            {
                minDelay = delay;
            }
        }

        return minDelay;
    }
}
