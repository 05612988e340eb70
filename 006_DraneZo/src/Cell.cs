/*
 * Splits a cell's text into measured segments, then writes them back out as positioned content
 * streams. TextLine builds its SegmentItem list once in the constructor. Render groups those
 * segments by style key, merges or splits them into MergedSegment runs, and places each run.
 * Placing a run can split the current ContentStream, move the split-off part to a new position,
 * relink text fragments to the new stream, and copy or clip link annotations. The other classes
 * are a settings holder, a dash-operand node, a spacing record, a composite binary record, a CRC
 * helper and a priority rule that combines two rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

internal sealed partial class TextLine : IComparable<TextLine>
{
    private ContentStream previousContent;
    private readonly List<SegmentItem> segments;
    private ContentStream content;
    private readonly PageLayout page;
    private readonly double startX;
    private readonly double startY;
    private readonly double lineHeight;
    private double offset;
    private readonly bool isLast;
    private readonly double width;
    private readonly double lineTextScale;

    /// <summary>
    /// The initial stream must already hold the line's geometry. The start point, height and scaled
    /// width are read from it once here, and ProcessLine runs last because it reads Content, Width
    /// and IsLast.
    /// </summary>
    internal TextLine(PageLayout page, ContentStream initialContent, bool isLastLine, double lineTextScale)
    {
        this.lineTextScale = lineTextScale;
        this.page = page;
        SetContent(initialContent);
        this.segments = new List<SegmentItem>();
        this.startX = initialContent.GetLineX(0);
        this.startY = initialContent.GetLineY(0);
        // The width is scaled by lineTextScale, so a raw width of 200 with a scale of 0.5 is
        // stored as 100.
        this.width = initialContent.GetLineWidth() * lineTextScale;
        this.lineHeight = initialContent.GetLineHeight();
        SetOffset(0);
        this.isLast = isLastLine;
        ProcessLine();
    }

    private static readonly Regex space = DraneZo.Text.RegexManager.Create(ResourceStrings.GetString(8694829), RegexOptions.Compiled);
    private static readonly Regex trimS = DraneZo.Text.RegexManager.Create(ResourceStrings.GetString(8694797), RegexOptions.Compiled);
    private static readonly Regex trimCnt = DraneZo.Text.RegexManager.Create(ResourceStrings.GetString(8695036), RegexOptions.Compiled);

    internal List<SegmentItem> Segments()
    {
        return segments;
    }

    internal ContentStream Content()
    {
        return content;
    }

    private void SetContent(ContentStream value)
    {
        this.content = value;
    }

    internal PageLayout Page()
    {
        return page;
    }

    internal double StartX()
    {
        return startX;
    }

    internal double StartY()
    {
        return startY;
    }

    internal double LineHeight()
    {
        return lineHeight;
    }

    internal double Offset()
    {
        return offset;
    }

    private void SetOffset(double value)
    {
        this.offset = value;
    }

    internal bool IsLast()
    {
        return isLast;
    }

    internal double Width()
    {
        return width;
    }

    private double GetDefaultScaling()
    {
        return lineTextScale;
    }

    /// <summary>
    /// Each match of the space regex over the cell text becomes one SegmentItem, laid left to right
    /// from the line's start X. ind holds the trimCnt characters counted in earlier matches, and
    /// ind1 also includes the current match. So the width range is shifted left by ind at its start
    /// and by ind1 at its end. For example, a first match at 0..4 with one trimCnt hit gives ind=0
    /// and ind1=1, so the measured range is 0..3, and ind then becomes 1.
    /// </summary>
    private void ProcessLine()
    {
        double tmpWidth;
        SegmentItem segment, emptySegment;
        double x;
        int ind, ind1;
        string word;
        string tmpStr = Content().GetCell().GetText();
        MatchCollection matches = space.Matches(tmpStr);
        ind = 0;
        ind1 = 0;
        x = Content().GetLineX(0);
        foreach (Match match in matches)
        {
            word = match.Value;
            int startInd = match.Index;
            int endInd = match.Index + match.Length - 1;
            int cntChars;
            bool isBack = trimS.Matches(word).Count > 0;
            bool isText = match.Groups[ResourceStrings.GetString(8694999)].Success;
            cntChars = trimCnt.Matches(match.Value).Count;
            ind1 += cntChars;
            tmpWidth = Content().GetWidth(startInd - ind, endInd - ind1, true);
            // A zero width from the stream falls back to measuring the word with the font metrics
            // in the stream's encoding.
            if (tmpWidth == 0)
            {
                tmpWidth = Content().GetFont().GetMetrics().MeasureWidth(word, Content().GetEncoding());
            }
            tmpWidth *= GetDefaultScaling();
            ind += cntChars;
            segment = new SegmentItem(word, this, startInd, endInd, Width(), isBack, isText, GetDefaultScaling());
            segment.SetX(x);
            segment.SetHeight(Content().GetLineHeight());
            segment.SetWidth(tmpWidth);
            Segments().Add(segment);
            // x grows by each scaled width, so every segment starts where the previous one ended.
            // SplitSegments later relies on this to find gaps.
            x += tmpWidth;
            segment.SetLastLine(IsLast());
        }
        // A last line with empty text produces no matches, so a zero-width placeholder is added so
        // that the line end can still be marked on a segment.
        if (matches.Count == 0 && IsLast() && tmpStr.Equals(string.Empty))
        {
            emptySegment = new SegmentItem(string.Empty, this, 0, 0, Width(), false, false, GetDefaultScaling());
            emptySegment.SetX(x);
            emptySegment.SetHeight(Content().GetLineHeight());
            emptySegment.SetWidth(0);
            Segments().Add(emptySegment);
            emptySegment.SetLastLine(IsLast());
        }
        // Only the last line flags its final segment as the line end, and an empty segment list is
        // skipped.
        if (IsLast() && Segments().Count > 0)
        {
            Segments()[Segments().Count - 1].SetLineEnd(true);
        }
    }

    /// <summary>
    /// Orders lines by start X alone, so two lines with the same X compare equal whatever their Y.
    /// </summary>
    public int CompareTo(TextLine other)
    {
        if (StartX() > other.StartX())
            return 1;

        if (StartX() < other.StartX())
            return -1;

        return 0;
    }

    /// <summary>
    /// shift is carried across all groups and runs, so each run's offset reflects the characters
    /// already split off before it. split is true when grouping produced more than one run in
    /// total, which makes PlaceSegment cut the stream even for runs that were not moved. Page
    /// offsets are added to each run's coordinates before it is placed.
    /// </summary>
    internal void Render()
    {
        int segmentCount;
        SortedList<int, List<MergedSegment>> groups = GroupSegments(out segmentCount);
        bool split = segmentCount > 1;
        int shift = 0;
        foreach (KeyValuePair<int, List<MergedSegment>> group in groups)
        {
            foreach (MergedSegment merged in group.Value)
            {
                merged.SetOffset(shift);
                merged.SetX(merged.GetX() + Page().GetOffsetX());
                merged.SetY(merged.GetY() + Page().GetOffsetY());
                PlaceSegment(merged, split, ref shift);
            }
        }
    }

    /// <summary>
    /// Segments are bucketed by style key and sorted by X within each bucket. SortedList.Add throws
    /// on a duplicate key, so two segments of the same style at the same X raise an
    /// ArgumentException. Buckets come out in ascending key order. count returns the total number
    /// of runs across all buckets.
    /// </summary>
    private SortedList<int, List<MergedSegment>> GroupSegments(out int count)
    {
        count = 0;
        SortedList<int, SortedList<double, SegmentItem>> byKey = new SortedList<int, SortedList<double, SegmentItem>>();
        SortedList<double, SegmentItem> row;
        SortedList<int, List<MergedSegment>> result;
        int key;
        List<MergedSegment> parts;
        MergedSegment merged;
        foreach (SegmentItem segment in Segments())
        {
            key = segment.GetStyle().GetKey();
            if (byKey.TryGetValue(key, out row))
            {
                row.Add(segment.GetX(), segment);
                continue;
            }
            row = new SortedList<double, SegmentItem>();
            row.Add(segment.GetX(), segment);
            byKey.Add(key, row);
        }
        result = new SortedList<int, List<MergedSegment>>();
        foreach (KeyValuePair<int, SortedList<double, SegmentItem>> pair in byKey)
        {
            // With splitting enabled, a bucket can yield several runs at gaps. Otherwise each
            // bucket becomes exactly one run.
            if (Page().GetOptions().IsSplitEnabled())
            {
                parts = SplitSegments(pair.Value);
                result.Add(pair.Key, parts);
                count = count + parts.Count;
            }
            else
            {
                merged = MergeSegments(pair.Value);
                result.Add(pair.Key, new List<MergedSegment>() { merged });
                count = count + 1;
            }
        }
        return result;
    }

    /// <summary>
    /// Concatenates every segment's text in X order. The run takes its start index, position and
    /// line-end flag from the leftmost segment and its end index from the rightmost. The row is
    /// never empty, because a bucket is created with one segment.
    /// </summary>
    private MergedSegment MergeSegments(SortedList<double, SegmentItem> row)
    {
        SegmentItem first;
        StringBuilder text = new StringBuilder();
        SegmentItem last, current;
        double firstKey = row.Keys[0];
        first = row[firstKey];
        last = first;
        foreach (KeyValuePair<double, SegmentItem> pair in row)
        {
            current = pair.Value;
            text.Append(current.GetText());
            last = current;
        }
        return new MergedSegment(text.ToString(), first.GetStartIndex(), last.GetEndIndex(), first.GetX(), first.GetY(), first.IsLineEnd());
    }

    /// <summary>
    /// A new run starts whenever IsGap finds that the current segment does not begin where the
    /// previous one ended. For example, a previous segment ending at 50.0 followed by one at
    /// 50.0005 stays in the same run, while one at 52 closes the run. The text built so far is
    /// flushed, and that run ends at the previous segment's end index.
    /// </summary>
    private List<MergedSegment> SplitSegments(SortedList<double, SegmentItem> row)
    {
        SegmentItem first, previous, current;
        List<MergedSegment> parts = new List<MergedSegment>();
        StringBuilder text = new StringBuilder();
        double firstKey = row.Keys[0];
        first = row[firstKey];
        previous = first;
        foreach (KeyValuePair<double, SegmentItem> pair in row)
        {
            current = pair.Value;
            // The first segment is compared with itself, so it never opens an empty run.
            if (IsGap(current, previous))
            {
                AddMerged(parts, text, first.GetStartIndex(), previous.GetEndIndex(), first.GetX(), first.GetY(), first.IsLineEnd());
                first = current;
            }
            text.Append(current.GetText());
            previous = current;
        }
        AddMerged(parts, text, first.GetStartIndex(), previous.GetEndIndex(), first.GetX(), first.GetY(), first.IsLineEnd());
        return parts;
    }

    /// <summary>
    /// Clears the shared builder after each run so that text does not leak into the next run.
    /// </summary>
    private void AddMerged(List<MergedSegment> parts, StringBuilder text, int startIndex, int endIndex, double x, double y, bool lineEnd)
    {
        MergedSegment merged = new MergedSegment(text.ToString(), startIndex, endIndex, x, y, lineEnd);
        parts.Add(merged);
        text.Clear();
    }

    private bool IsGap(SegmentItem current, SegmentItem previous)
    {
        if (current == previous)
            return false;

        // A difference of less than 0.001 between this start and the previous end counts as
        // touching.
        if (Math.Abs(current.GetX() - previous.GetEndX()) < 0.001)
            return false;

        return true;
    }

    /// <summary>
    /// A run counts as moved when it lies more than 0.1 horizontally or 0.5 vertically from where
    /// the stream would draw that index. The operators parse as (moveX | moveY) || (IsLast()
    /// &amp;&amp; EndsParagraph()), so the last line of a paragraph always takes the move branch.
    /// </summary>
    private void PlaceSegment(MergedSegment segment, bool split, ref int shift)
    {
        double lineX = Content().GetLineX(segment.GetStartIndex());
        double lineY = Content().GetLineY(segment.GetStartIndex());
        bool moveX = IsShifted(segment.GetX(), lineX, 0.1);
        bool moveY = IsShifted(segment.GetY(), lineY, 0.5);
        if (moveX | moveY || IsLast() && Content().EndsParagraph())
        {
            // If the run covers the whole cell text there is nothing to cut off, so the stream
            // itself is realigned and moved.
            if (segment.GetText() == Content().GetCell().GetText())
            {
                UpdateAlignment(segment);
                Reposition(segment, lineX, lineY, moveX, moveY);
                return;
            }
            // Otherwise the stream is cut at the run. The current stream is moved, its link is
            // cleared, and it is kept as previousContent while the remainder becomes the stream
            // for the next run.
            UpdateAlignment(segment);
            ContentStream part = SplitContent(segment, ref shift);
            Reposition(segment, lineX, lineY, moveX, moveY);
            Content().SetLinked(null);
            previousContent = Content();
            SetContent(part);
            return;
        }
        if (split)
        {
            previousContent = Content();
            SetContent(SplitContent(segment, ref shift));
            return;
        }
        // An unmoved, unsplit run only refreshes link annotations against its own stream.
        CopyLinks(Content(), Content());
    }

    /// <summary>
    /// Applies only to AlignedContent. A line-ending run sets mode 0. Mode 1 is checked afterwards,
    /// so it overrides mode 0 when the cell text ends with the run and exactly one extra leading
    /// character matches the resource prefix.
    /// </summary>
    private void UpdateAlignment(MergedSegment segment)
    {
        AlignedContent aligned = Content() as AlignedContent;
        if (aligned == null)
            return;

        if (segment.IsLineEnd())
        {
            aligned.SetMode(0);
        }
        string text = Content().GetCell().GetText();
        if (text.EndsWith(segment.GetText()))
        {
            if (text.StartsWith(ResourceStrings.GetString(8932609)) && text.Length - segment.GetText().Length == 1)
            {
                aligned.SetMode(1);
            }
        }
    }

    /// <summary>
    /// The code count is read before Split, because the linker needs the stream's original length.
    /// Fragments that pointed at the original stream are given the linker. shift grows by end index
    /// plus one, so a run ending at index 4 adds 5.
    /// </summary>
    private ContentStream SplitContent(MergedSegment segment, ref int shift)
    {
        int codeCount = Content().GetCell().GetCodes().Length;
        ContentStream part;
        Content().Split(segment.GetStartIndex(), segment.GetEndIndex(), out part);
        SegmentLinker linker = new SegmentLinker(Content(), part, codeCount);
        RelinkFragments(linker);
        shift = shift + (segment.GetEndIndex() + 1);
        return part;
    }

    private bool IsShifted(double value, double reference, double tolerance)
    {
        return Math.Abs(reference - value) > tolerance;
    }

    /// <summary>
    /// Only the axes that moved take the run's coordinates, and the others keep the line's. The
    /// baseline is updated before repositioning when the run moved up (smaller Y) and after it when
    /// the run moved down. Links are copied from the stream kept by the previous split.
    /// </summary>
    private void Reposition(MergedSegment segment, double lineX, double lineY, bool moveX, bool moveY)
    {
        if (moveY && segment.GetY() < lineY)
        {
            UpdateBaseline(Content(), true);
        }
        Content().SetPosition(moveX ? (float)segment.GetX() : (float)lineX, moveY ? (float)segment.GetY() : (float)lineY, Content().GetTransform());
        CopyLinks(Content(), previousContent);
        if (moveY)
        {
            if (segment.GetY() > lineY)
            {
                UpdateBaseline(Content(), false);
            }
        }
    }

    /// <summary>
    /// Iterates over a copy of each fragment's segments. The cast to object makes the match a
    /// reference comparison with the linker's source stream.
    /// </summary>
    private void RelinkFragments(SegmentLinker linker)
    {
        ContentStream source = linker.GetSource();
        foreach (DraneZo.Text.TextFragment fragment in Page().GetTextSource().GetFragments())
        {
            DraneZo.Text.TextSegment[] items = new DraneZo.Text.TextSegment[fragment.Segments.Count];
            fragment.Segments.CopyTo(items, 0);
            for (int index = 0; index < items.Length; index++)
            {
                DraneZo.Text.TextSegment item = items[index];
                if (item.GetContent() != null && (object)item.GetContent() == (object)source)
                {
                    item.SetLinker(linker);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when either stream is null or the source's annotation mode is 0. Links that do
    /// not resolve against the source are skipped, and modes other than 1 or 2 leave links
    /// unchanged.
    /// </summary>
    private void CopyLinks(ContentStream target, ContentStream source)
    {
        if (source == null || target == null)
            return;

        if (source.GetSettings().AnnotationMode == 0)
            return;

        double[] clipped;
        List<OperatorList.Entry> operators;
        DraneZo.Rectangle rect;
        DraneZo.Operator op;
        OperatorList.Entry entry;
        foreach (LinkSource link in source.Container.GetLinks())
        {
            LinkArea area = link.Resolve(source);
            if (area == null)
                continue;

            if (source.GetSettings().AnnotationMode == 1)
            {
                // Mode 1 clips each link area to the bounds of all codes in the target. A link
                // with no overlap is left unchanged.
                double[] bounds = target.GetBounds(0, target.GetCell().GetCodes().Length - 1, false);
                rect = new DraneZo.Rectangle(bounds[0], bounds[1], bounds[2], bounds[3], true);
                clipped = area.Clip(rect);
                if (clipped == null)
                    continue;

                op = new DraneZo.Operators.Re(clipped[0], clipped[1], clipped[2], clipped[3]);
                operators = area.GetOperators();
                // The new rectangle is inserted at the index of the area's first operator before
                // the old entry is removed, so it takes the old entry's place in the sequence.
                entry = source.Container.Insert(operators[0].GetIndex(), op);
                source.Container.Remove(operators[0]);
                area.SetOperator(entry);
                continue;
            }
            // Mode 2 drops the link from the source stream.
            if (source.GetSettings().AnnotationMode == 2)
            {
                source.RemoveLink(area);
            }
        }
    }
}

/// <summary>
/// A mutable holder in which only the mode is set by the constructor. Other fields stay null or
/// false until their setters are called.
/// </summary>
internal sealed class ElementContext
{
    private string label;
    private string caption;
    private ElementStyle style;
    private bool enabled;
    private ElementOptions options;
    private ElementTarget target;
    private IList<ElementNode> items;
    private ContextMode mode;
    private ElementNode primary;
    private ElementNode secondary;
    private ElementNode tertiary;
    private ElementNode fallback;

    public ElementContext(ContextMode mode)
    {
        SetMode(mode);
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string label)
    {
        this.label = label;
    }

    public string GetCaption()
    {
        return caption;
    }

    public void SetCaption(string caption)
    {
        this.caption = caption;
    }

    public ElementStyle GetStyle()
    {
        return style;
    }

    public void SetStyle(ElementStyle style)
    {
        this.style = style;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool enabled)
    {
        this.enabled = enabled;
    }

    public ElementOptions GetOptions()
    {
        return options;
    }

    public void SetOptions(ElementOptions options)
    {
        this.options = options;
    }

    public ElementTarget GetTarget()
    {
        return target;
    }

    public void SetTarget(ElementTarget target)
    {
        this.target = target;
    }

    public IList<ElementNode> GetItems()
    {
        return items;
    }

    public void SetItems(IList<ElementNode> items)
    {
        this.items = items;
    }

    public ContextMode GetMode()
    {
        return mode;
    }

    public void SetMode(ContextMode mode)
    {
        this.mode = mode;
    }

    public ElementNode GetPrimary()
    {
        return primary;
    }

    public void SetPrimary(ElementNode primary)
    {
        this.primary = primary;
    }

    public ElementNode GetSecondary()
    {
        return secondary;
    }

    public void SetSecondary(ElementNode secondary)
    {
        this.secondary = secondary;
    }

    public ElementNode GetTertiary()
    {
        return tertiary;
    }

    public void SetTertiary(ElementNode tertiary)
    {
        this.tertiary = tertiary;
    }

    public ElementNode GetFallback()
    {
        return fallback;
    }

    public void SetFallback(ElementNode fallback)
    {
        this.fallback = fallback;
    }

    /// <summary>
    /// True only for ContextMode.Alternate.
    /// </summary>
    public bool IsModeOne()
    {
        return mode == ContextMode.Alternate;
    }

    /// <summary>
    /// True only for ContextMode.Default.
    /// </summary>
    public bool IsModeZero()
    {
        return mode == ContextMode.Default;
    }
}

internal sealed class FloatArrayNode : ValueBase
{
    private float[] operands;

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetTokenName()
    {
        return ResourceStrings.GetString(8401640);
    }

    public float[] GetValues()
    {
        return operands;
    }

    public void SetValues(float[] operands1)
    {
        operands = operands1;
    }

    /// <summary>
    /// Skips the first two characters of the operator string and parses the rest as floats using
    /// the shared format provider. Parsing counts as successful only when exactly four values
    /// result. Strings of two characters or fewer leave the operands untouched. The return value is
    /// 0 in every case.
    /// </summary>
    public override int ParseOperands(string operatorStr)
    {
        if (operatorStr.Length > 2)
        {
            SimpleTokeniser tokeniser = new SimpleTokeniser(operatorStr.Substring(2), ResourceStrings.GetString(8401850));
            operands = new float[tokeniser.Count()];
            int index = 0;
            while (tokeniser.HasMoreTokens())
            {
                operands[index++] = float.Parse(tokeniser.NextToken(), ValueBase.FormatProvider);
            }
            if (operands.Length == 4)
            {
                isParsingSuccessful = true;
            }
        }
        return 0;
    }

    /// <summary>
    /// Passes the operand array to the dash state as its transform, as it is, whatever
    /// ParseOperands left in it.
    /// </summary>
    public override void Apply(IGraphicsState3 state)
    {
        DashState dash = state.GetDash();
        dash.SetTransform(this.operands);
    }

    /// <summary>
    /// Writes the token name and, only after a successful parse, the values joined by commas with
    /// the trailing comma removed. The result always ends with a semicolon.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(ResourceStrings.GetString(8401640));
        if (isParsingSuccessful)
        {
            foreach (float operand in GetValues())
            {
                sb.Append(FloatToString(operand, null));
                sb.Append(',');
            }
            if (sb[sb.Length - 1] == ',')
                sb.Remove(sb.Length - 1, 1);
        }
        sb.Append(';');
        return sb.ToString();
    }
}

internal sealed class SpacingSet
{
    public int LinkKind;
    public LengthValue TopSpacing;
    public LengthValue RightSpacing;
    public LengthValue BeforeSpacing;
    public LengthValue LeftSpacing;

    /// <summary>
    /// Each of the five values is read from its own dictionary entry of the options.
    /// </summary>
    public SpacingSet(PathOptions doc)
    {
        this.LinkKind = doc.GetDictionary(PdfName.FO_BASIC_LINK).GetInt32();
        this.TopSpacing = doc.GetDictionary(PdfName.PR_TOP).GetLength();
        this.BeforeSpacing = doc.GetDictionary(PdfName.FO_REGION_BEFORE).GetLength();
        this.LeftSpacing = doc.GetDictionary(PdfName.PR_LEFT).GetLength();
        this.RightSpacing = doc.GetDictionary(PdfName.PR_RIGHT).GetLength();
    }

    /// <summary>
    /// The fields are written in the order link kind, top, before, left, right, which differs from
    /// the declaration order.
    /// </summary>
    public override string ToString()
    {
        StringBuilder a = new StringBuilder(ResourceStrings.GetString(10121667));
        a.Append(ResourceStrings.GetString(10121645)).Append(LinkKind);
        a.Append(ResourceStrings.GetString(10121630));
        a.Append(TopSpacing);
        a.Append(ResourceStrings.GetString(10121610));
        a.Append(BeforeSpacing);
        a.Append(ResourceStrings.GetString(10121339));
        a.Append(LeftSpacing);
        a.Append(ResourceStrings.GetString(10121334));
        a.Append(RightSpacing);
        a.Append('}');
        return a.ToString();
    }
}

internal sealed class CompositeRecord : RecordBase
{
    private PropertyRecord properties = new PropertyRecord();
    private StyleRecord styles = new StyleRecord();
    private LayoutRecord layout = new LayoutRecord();

    public CompositeRecord()
    {
    }

    /// <summary>
    /// The three parts are read in the same order that WriteContent writes them. Changing one order
    /// without the other would misread the stream.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        properties.Read(reader);
        styles.Read(reader);
        layout.Read(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        properties.Write(writer);
        styles.Write(writer);
        layout.Write(writer);
    }
}

/// <summary>
/// A table-driven CRC that shifts right by one byte per step. The running value is kept
/// uncomplemented in crc, and the returned results are complemented.
/// </summary>
internal sealed class Crc32Calculator
{
    private uint crc;
    private static uint[] crcTable = Crc323.Table;

    private static uint CalcOneByte(byte data, uint value)
    {
        uint part1 = crcTable[(value ^ data) & 255];
        return part1 ^ (value >> 8);
    }

    internal uint GetCrc()
    {
        return crc;
    }

    internal void SetCrc(uint crc)
    {
        this.crc = crc;
    }

    /// <summary>
    /// The int is truncated to 16 bits, so 0x12345 is processed as 0x2345.
    /// </summary>
    public uint ComputeCrc(int value)
    {
        return UpdateWithUInt16((ushort)value);
    }

    /// <summary>
    /// Feeds the high byte before the low byte and keeps crc uncomplemented, so later calls
    /// continue from the same state. For 0x0102, byte 0x01 is fed first, then 0x02.
    /// </summary>
    public uint UpdateWithUInt16(ushort value)
    {
        byte low = (byte)value;
        byte high = (byte)(value >> 8);
        crc = CalcOneByte(high, crc);
        crc = CalcOneByte(low, crc);
        return ~crc;
    }

    /// <summary>
    /// Walks the string from its last character to its first, feeding each character's high byte
    /// and then its low byte. The value starts at all ones and is complemented at the end. An empty
    /// string returns 0.
    /// </summary>
    public static uint ComputeStringCrc(string s)
    {
        uint value = uint.MaxValue;
        int index = s.Length;
        while (index > 0)
        {
            index--;
            char ch = s[index];
            byte low = (byte)ch;
            value = CalcOneByte((byte)(ch >> 8), value);
            value = CalcOneByte(low, value);
        }
        return ~value;
    }

    /// <summary>
    /// Walks the array from its end back to its start, one byte per step. An empty array returns 0.
    /// </summary>
    public static uint ComputeBytesCrc(byte[] buff)
    {
        uint value = uint.MaxValue;
        int index = buff.Length;
        while (index > 0)
        {
            index--;
            value = CalcOneByte(buff[index], value);
        }
        return ~value;
    }
}

internal sealed class PriorityCombiner : PriorityRule
{
    private PriorityRule first;
    private PriorityRule second;

    public PriorityCombiner(PriorityRule first, PriorityRule second)
    {
        this.first = first;
        this.second = second;
    }

    /// <summary>
    /// When either rule is null the other is returned, and null is returned when both are null. A
    /// combiner is built only when both rules are present.
    /// </summary>
    public static PriorityRule Combine(PriorityRule first, PriorityRule second)
    {
        if (first == null || second == null)
        {
            if (first != null)
                return first;

            return second;
        }
        return new PriorityCombiner(first, second);
    }

    /// <summary>
    /// Both rules are always evaluated. A 2 from either rule wins over a 3, and any other pair
    /// yields 1. For example, 3 and 2 give 2, 3 and 1 give 3, and 0 and 1 give 1.
    /// </summary>
    public override short GetPriority(ChildNode node)
    {
        short firstPriority = first.GetPriority(node);
        short secondPriority = second.GetPriority(node);
        if (firstPriority == 2 || secondPriority == 2)
        {
            return 2;
        }
        if (firstPriority == 3 || secondPriority == 3)
        {
            return 3;
        }
        return 1;
    }
}
