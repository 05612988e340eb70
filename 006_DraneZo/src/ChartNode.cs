/*
 * Gathers word boxes into one bounding box and tracks the spacing, clearances and decorations
 * around it, with links to parent, child, partner and previous nodes. Words enter through AddNode,
 * which widens Top, Bottom, Left and XMin and rebuilds ContentText. Merge methods such as
 * MergeInto then fold another node's items, bars, bounds, counters and links into this one. Edge
 * queries like GetLeftEdge and GetRightEdge derive positions from the bounds plus either a spacer
 * value or the computed clearance and back span. Some values are cached behind markers
 * (CachedPosition of -1, IsDirty for DisplayText), and id-keyed switch methods let dynamic code
 * read, write and invoke members by number.
 */
using System;

internal sealed partial class ChartNode : PdfDictionaryHolder
{
    /// <summary>
    /// Decoded once in the static constructor; ColumnName takes single characters from it by index.
    /// </summary>
    public static string Alphabet;
    public int Level;
    /// <summary>
    /// MergeInto sets Partner.Previous back to this node, so Partner and Previous form a two-way
    /// link between nodes.
    /// </summary>
    public ChartNode Partner;
    public ChartNode Parent;
    public ChartNode Child;
    public ChartNode Previous;
    public int SlotA;
    public int SlotB;
    public int Row;
    /// <summary>
    /// ResetState does not create this array, unlike Entries; AddBar and HasGap read it directly,
    /// so it must be assigned first, through MergeFrom or SetValueWithFlag.
    /// </summary>
    public DynamicArray<object> Bars;
    public bool HasFirstMark;
    public bool HasLastMark;
    public bool HasMidMark;
    /// <summary>
    /// Created empty by ResetState; GetFirstEntry reads its last element and GetFirstItem its
    /// first.
    /// </summary>
    public DynamicArray<object> Entries;
    public int Code;
    public bool IsFixed;
    public bool IsGroupHead;
    public Owner2 Source;
    public Presets Context;
    public ProviderRegistry3 LineStyle;
    public ProviderRegistry3 FillStyle;
    /// <summary>
    /// Null until TakeSnapshot or a member write fills it.
    /// </summary>
    public DynamicArray<object> Snapshot;
    public int Mode;
    /// <summary>
    /// Starts at 1; MergeInto can lower it to the smaller of two merged weights.
    /// </summary>
    public int Weight;
    public int Shift;
    /// <summary>
    /// Set by AddNode; GetDisplayText re-renders DisplayText only while this is true.
    /// </summary>
    public bool IsDirty;
    public double NextOffset;
    /// <summary>
    /// The back span that GetBackSpan falls back to and that ApplyNodeRule can lower to a
    /// neighbour's distance.
    /// </summary>
    public double MaxBackSpan;
    public double Extent2;
    public double Spacing;
    public RouteGroup Layout;
    /// <summary>
    /// -1 marks "not computed"; GetCachedPosition fills it lazily and MergeInto recomputes it.
    /// </summary>
    public double CachedPosition;
    public double MaxSpacing;
    public double MaxExtent;
    /// <summary>
    /// Grown in AddNode for every word after the first; GetMinSpacing returns this field.
    /// </summary>
    public double MaxWidth;
    public double MinSpacing;
    public string ContentText;
    public bool IsCollapsed;
    public string Label;
    public bool IsVisited;
    public int Order;
    public int Group;
    public bool IsHighlighted;
    public int Revision;
    public int Counter;
    public string DisplayText;

    /// <summary>
    /// SetHandler decodes each id and adds the result to the name list before calling the base
    /// class.
    /// </summary>
    private static readonly int[] MemberNameIds =
    {
        1579439602, 1579439490, 1579439510, 1579446168, 1579439523, 1580472370, 1579439542, 1580698809,
        1579439188, 1580669769, 1579439216, 1579439132, 1579439166, 1579439299, 1580438582, 1579439342,
        1580438718, 1579439358, 1579439242, 1579439249, 1579439292, 1579439948, 1579439963, 1579439974,
        1580725621, 1580725613, 1579439885, 1579439902, 1579439908, 1579444496, 1580483930, 1579439924,
        1579440064, 1579440083, 1579440125, 1579440014, 1579440026, 1579440038, 1579439693, 1579439705,
        1579439712, 1579439628, 1579439643, 1579448944, 1581149624, 1579445022, 1579439652, 1579439814,
        1579439851, 1579445106, 1581168296, 1581168262, 1579439862, 1579439773, 1580949597, 1579444681,
        1579439762, 1579424177, 1579444693, 1579439779, 1579438411, 1579444543, 1579438439, 1580722801,
        1580717372, 1579438454, 1579444649, 1579444638, 1579444665, 1579446660, 1579446363, 1579446372,
        1579438337, 1579438355, 1579438396, 1579438539, 1579438555, 1579438565, 1579438580, 1579438465
    };

    /// <summary>
    /// Runs once, before any static member is first used, so ColumnName always sees Alphabet
    /// already assigned.
    /// </summary>
    static ChartNode()
    {
        Alphabet = StringDecoder2.GetString(1581033674);
    }

    /// <summary>
    /// Passes a default handle to the base constructor, then sets every field to its starting state
    /// through ResetState.
    /// </summary>
    public ChartNode() : base(default(Handle3))
    {
        ResetState(this);
    }

    /// <summary>
    /// Sets starting values, several of them as markers: CachedPosition and NextOffset start at -1
    /// so GetCachedPosition and HasUnsetMax can tell that nothing has been set yet. Group, Order
    /// and SlotB also start at -1, while Weight and Revision start at 1. Bars is not assigned here,
    /// whereas Entries gets a fresh empty array.
    /// </summary>
    protected static void ResetState(ChartNode node)
    {
        node.DisplayText = string.Empty;
        node.Counter = 0;
        node.Revision = 1;
        node.IsHighlighted = false;
        node.Group = -1;
        node.Order = -1;
        node.IsVisited = false;
        node.IsCollapsed = false;
        node.ContentText = string.Empty;
        node.MinSpacing = 0d;
        node.MaxWidth = 0d;
        node.MaxExtent = 0d;
        node.MaxSpacing = 0d;
        node.CachedPosition = -1d;
        node.Spacing = 0d;
        node.Extent2 = 0d;
        node.MaxBackSpan = 0d;
        node.NextOffset = -1d;
        node.IsDirty = false;
        node.Shift = 0;
        node.Weight = 1;
        PdfDictionaryHolder.InitializeCollection(node);
        node.Parent = null;
        node.Child = null;
        node.Previous = null;
        node.Partner = null;
        node.Row = 0;
        node.SlotA = 0;
        node.SlotB = -1;
        node.DisplayText = string.Empty;
        node.IsFixed = false;
        node.Label = StringDecoder2.GetString(1581139911);
        node.IsGroupHead = false;
        node.HasFirstMark = false;
        node.HasLastMark = false;
        node.HasMidMark = false;
        node.Entries = new DynamicArray<object>();
        node.Source = null;
        // Both styles start at the first provider; CreateSchema's map uses the same two ids,
        // 345866559 and 725387117, paired with the second and first provider respectively.
        node.LineStyle = ProviderRegistry3.FirstProvider;
        node.FillStyle = ProviderRegistry3.FirstProvider;
        node.Snapshot = null;
    }

    /// <summary>
    /// Maps an index to a string of Alphabet characters. Indexes 0 to 25 give one character,
    /// because index/25 is then at most 1. Larger indexes give a prefix character at floor(index/26
    /// - 1), followed by ColumnName(index % 26). Example: 27 gives floor(27/26 - 1) = 0, then
    /// ColumnName(1), so Alphabet[0] + Alphabet[1]; 26 gives Alphabet[0] twice. For non-negative
    /// indexes the remainder is below 26, so the recursion stops after one level.
    /// </summary>
    public static string ColumnName(int index)
    {
        if (index / 25d <= 1d)
        {
            return StringFunctions.SubstringOptional(Alphabet, index, new OptionalValue<int>(1, true));
        }
        return StringOps.Concat(
            StringFunctions.SubstringOptional(Alphabet, (int)Math.Floor(index / 26d - 1d), new OptionalValue<int>(1, true)),
            ColumnName(index % 26));
    }

    /// <summary>
    /// Returns a fresh DynamicObjectMap that pairs six ids with default values (two providers, a
    /// false flag, the CreateDefaults result, a black color and a CreateRecord object). It also
    /// pairs five more ids with numbers that are all zero, since new double[5] starts zeroed.
    /// </summary>
    public static object CreateSchema()
    {
        object defaults = CreateDefaults();
        object record = CreateRecord();
        ColorMatchOption color = ColorMatchOption.CreateBlack();
        return new DynamicObjectMap(
            new int[] { 345866559, 553284340, 725387117, 1372334274, 1842566773, 1959331973 },
            new object[] { ProviderRegistry3.SecondProvider, false, ProviderRegistry3.FirstProvider, defaults, color, record },
            new int[] { 197336739, 784334438, 1533054011, 1636532260, 1955610050 },
            new double[5]);
    }

    public double GetMaxSpacing()
    {
        return MaxSpacing;
    }

    /// <summary>
    /// Takes the first available source in this order: the first bar's height, then the first
    /// word's height, then the vertical range of marked glyphs when HasOpenNode holds. If none
    /// applies, it returns 0.
    /// </summary>
    public double GetLeftGap()
    {
        if (GetFirstBar() != null)
        {
            return GetFirstBar().Height();
        }
        if (GetFirstNode() != null)
        {
            return GetFirstNode().Height();
        }
        if (HasOpenNode())
        {
            return ComputeExtentRange();
        }
        return 0d;
    }

    /// <summary>
    /// Takes the highest Top and the lowest Bottom over all marked glyphs and returns their
    /// difference. Example: glyphs (Top 10, Bottom 2) and (Top 12, Bottom 4) give 12 - 2 = 10; an
    /// empty list gives 0. GetMarkedRanges returns null unless HasOpenNode is true, so callers
    /// check that first, as GetLeftGap does.
    /// </summary>
    public double ComputeExtentRange()
    {
        double top = 0d;
        double bottom = 0d;
        DynamicArray<object> marks = GetMarkedRanges();
        for (int i = 0; i < marks.Count; i++)
        {
            Glyph2 glyph = (Glyph2)marks[i];
            // The first glyph seeds both values, so the later max and min comparisons don't start
            // from 0.
            if (i == 0)
            {
                top = glyph.Top;
                bottom = glyph.Bottom;
            }
            else
            {
                top = Math.Max(glyph.Top, top);
                bottom = Math.Min(glyph.Bottom, bottom);
            }
        }
        return top - bottom;
    }

    /// <summary>
    /// True when any marked glyph reports IsHovered; false when there is no open node and
    /// GetMarkedRanges returns null.
    /// </summary>
    public bool HasFirstMarks()
    {
        DynamicArray<object> marks = GetMarkedRanges();
        if (marks == null)
        {
            return false;
        }
        for (int i = 0; i < marks.Count; i++)
        {
            Glyph2 glyph = (Glyph2)marks[i];
            if (glyph.IsHovered)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as HasFirstMarks, but it tests IsPressed.
    /// </summary>
    public bool HasPressedMarks()
    {
        DynamicArray<object> marks = GetMarkedRanges();
        if (marks == null)
        {
            return false;
        }
        for (int i = 0; i < marks.Count; i++)
        {
            Glyph2 glyph = (Glyph2)marks[i];
            if (glyph.IsPressed)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Null for a null or empty Bars list, otherwise the last bar.
    /// </summary>
    public LabelGroup GetLastBar()
    {
        if (Bars == null || Bars.Count <= 0)
        {
            return null;
        }
        return (LabelGroup)Bars[Bars.Count - 1];
    }

    /// <summary>
    /// Unlike the bar and entry getters, this has no empty check, so callers need at least one
    /// item.
    /// </summary>
    public WordBox GetFirstNode()
    {
        return (WordBox)Items[0];
    }

    public WordBox GetLastNode()
    {
        return (WordBox)Items[Items.Count - 1];
    }

    public LabelGroup GetFirstBar()
    {
        if (Bars == null || Bars.Count <= 0)
        {
            return null;
        }
        return (LabelGroup)Bars[0];
    }

    /// <summary>
    /// Returns the last element of Entries, while GetFirstItem returns element 0; both give null
    /// when Entries is empty.
    /// </summary>
    public Cluster GetFirstEntry()
    {
        if (Entries.Count <= 0)
        {
            return null;
        }
        return (Cluster)Entries[Entries.Count - 1];
    }

    public Cluster GetFirstItem()
    {
        if (Entries.Count <= 0)
        {
            return null;
        }
        return (Cluster)Entries[0];
    }

    /// <summary>
    /// Builds an IntervalNode that spans this node vertically and runs from GetLeftEdge to
    /// GetRightEdge horizontally. The point therefore includes clearances and spacers rather than
    /// the raw Left and XMin.
    /// </summary>
    public IntervalNode CreatePoint()
    {
        IntervalNode point = new IntervalNode();
        point.Top = Top;
        point.Bottom = Bottom;
        point.Left = GetLeftEdge();
        point.XMin = GetRightEdge();
        return point;
    }

    /// <summary>
    /// Horizontal width including clearances: a left edge of 90 and a right edge of 130 give 40.
    /// </summary>
    public double GetPositionDelta()
    {
        return GetRightEdge() - GetLeftEdge();
    }

    /// <summary>
    /// An upper spacer's MinValue overrides the computed edge. Otherwise the edge sits
    /// GetLeftClearance to the left of Left, so Left 100 with a clearance of 6 gives 94.
    /// </summary>
    public double GetLeftEdge()
    {
        if (HasUpperSpacer())
        {
            return UpperSpacer.MinValue;
        }
        return Left - GetLeftClearance();
    }

    /// <summary>
    /// A lower spacer's MinValue wins. Otherwise the edge is XMin plus GetBackSpan, so XMin 50 with
    /// a back span of 8 gives 58.
    /// </summary>
    public double GetRightEdge()
    {
        double edge = 0d;
        if (HasLowerSpacer())
        {
            edge = LowerSpacer.MinValue;
        }
        else
        {
            edge = XMin + GetBackSpan();
        }
        return edge;
    }

    /// <summary>
    /// Asks the merger for the path between the two points, passing end first. When the path is
    /// non-empty, it stores two members of the path's maximum entry as a new UpperSpacer's MinValue
    /// and Label. An empty path clears UpperSpacer. The path is returned either way, and since
    /// GetLeftEdge and GetLeftBoundary read UpperSpacer, this call changes both.
    /// </summary>
    public DynamicArray<object> ResolveSegment(IntervalNode start, IntervalNode end, TrajectoryMerger merger)
    {
        DynamicArray<object> path = merger.CollectBetween(end, start, false);
        if (path.Count > 0)
        {
            UpperSpacer = new DisplaySettings();
            object best = TrajectoryMerger.FindMaximum(path);
            UpperSpacer.MinValue = StringOps.GetDouble(best, StringDecoder2.GetString(1581166661), 847852583, true);
            UpperSpacer.Label = StringOps.ToStringValue(StringOps.GetMember(best, StringDecoder2.GetString(1580696711), 1247572323, true));
        }
        else
        {
            UpperSpacer = null;
        }
        return path;
    }

    public bool GetHighlighted()
    {
        return IsHighlighted;
    }

    public bool SetHighlighted(bool value)
    {
        IsHighlighted = value;
        return value;
    }

    public RouteGroup GetLayout()
    {
        return Layout;
    }

    /// <summary>
    /// A node with no Layout has no parent track and gets null.
    /// </summary>
    public Command GetParentTrack()
    {
        if (Layout == null)
        {
            return null;
        }
        return Layout.ParentTrack;
    }

    public RouteGroup SetLayout(RouteGroup value)
    {
        Layout = value;
        return value;
    }

    /// <summary>
    /// Copies only the horizontal bounds, MaxBackSpan, MinSpacing, MaxExtent and the highlight
    /// flag. Top, Bottom, items, links and every other field come from ResetState in the new node's
    /// constructor.
    /// </summary>
    public ChartNode Duplicate()
    {
        ChartNode copy = new ChartNode();
        copy.Left = Left;
        copy.XMin = XMin;
        copy.MaxBackSpan = MaxBackSpan;
        copy.MinSpacing = MinSpacing;
        copy.MaxExtent = MaxExtent;
        copy.SetHighlighted(GetHighlighted());
        return copy;
    }

    /// <summary>
    /// Seeds the bounds from the word; AddNode calls this for the first word, and later words only
    /// widen these values.
    /// </summary>
    public void CopyFromNode(WordBox word)
    {
        Left = word.Left;
        Bottom = word.Bottom;
        Top = word.Top;
        XMin = word.XMin;
        MaxExtent = word.GetAverageWidth();
    }

    /// <summary>
    /// Claims the word, marks DisplayText stale and sets the node's mark flags for any mark the
    /// word carries. The first word sets the bounds and is hidden. Each later word grows them: Top
    /// and XMin to the larger value, Bottom and Left to the smaller. Example: Left 10/XMin 40 plus
    /// a word at Left 5/XMin 35 becomes Left 5/XMin 40. The word is appended before ContentText is
    /// rebuilt, so its text is included.
    /// </summary>
    public void AddNode(WordBox word)
    {
        word.Container = this;
        IsDirty = true;
        if (word.IsFirstMark)
        {
            HasFirstMark = true;
        }
        if (word.IsLastMark)
        {
            HasLastMark = true;
        }
        if (word.ContainsLetter)
        {
            HasMidMark = true;
        }
        if (Items.Count == 0)
        {
            CopyFromNode(word);
            word.SetIsHidden(true);
        }
        else
        {
            // MaxWidth only tracks words after the first, because the first-word branch doesn't
            // update it.
            MaxWidth = Math.Max(MaxWidth, CombinedHeight(word));
            if (Top < word.Top)
            {
                Top = word.Top;
            }
            if (Bottom > word.Bottom)
            {
                Bottom = word.Bottom;
            }
            if (Left > word.Left)
            {
                Left = word.Left;
            }
            if (XMin < word.XMin)
            {
                XMin = word.XMin;
            }
            if (MaxExtent < word.GetAverageWidth())
            {
                MaxExtent = word.GetAverageWidth();
            }
        }
        // A selected word highlights the whole node, and nothing in AddNode clears the flag again.
        if (word.GetIsSelected())
        {
            SetHighlighted(true);
        }
        Items.Add(word);
        RefreshText();
    }

    /// <summary>
    /// Calls AcceptLeftVisitor, then rebuilds ContentText from scratch by joining every item's text
    /// in list order.
    /// </summary>
    public void RefreshText()
    {
        AcceptLeftVisitor();
        ContentText = string.Empty;
        DynamicArray<object> items = Items;
        for (int i = 0; i < items.Count; i++)
        {
            WordBox word = (WordBox)items[i];
            ContentText = StringOps.Concat(ContentText, word.GetText());
        }
    }

    /// <summary>
    /// NextOffset starts at -1 in ResetState, so this is true when it was never set or was set to
    /// exactly -1.
    /// </summary>
    public bool HasUnsetMax()
    {
        return GetNextOffset() == -1d;
    }

    /// <summary>
    /// Looks for child points that both nodes share by reference. It returns true when the
    /// container of such a point covers the given range, meaning its Left is at most left and its
    /// XMin at least right. lastContainer skips re-testing the container of the previous match. If
    /// either node has null children, the result is false. The nested scan costs the product of
    /// both list lengths.
    /// </summary>
    public bool IntersectsWith(ChartNode other, double left, double right)
    {
        if (GetChildren() == null || other.GetChildren() == null)
        {
            return false;
        }
        ChartNode lastContainer = null;
        DynamicArray<object> mine = GetChildren();
        for (int i = 0; i < mine.Count; i++)
        {
            IntervalNode point = (IntervalNode)mine[i];
            DynamicArray<object> theirs = other.GetChildren();
            for (int j = 0; j < theirs.Count; j++)
            {
                IntervalNode candidate = (IntervalNode)theirs[j];
                if (ReferenceEquals(point, candidate) && !ReferenceEquals(lastContainer, point.Container))
                {
                    lastContainer = point.Container;
                    if (lastContainer != null && lastContainer.Left <= left && lastContainer.XMin >= right)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public int GetRevision()
    {
        return Revision;
    }

    public int SetRevision(int value)
    {
        Revision = value;
        return value;
    }

    public bool GetIsCollapsed()
    {
        return IsCollapsed;
    }

    /// <summary>
    /// False when there is no Layout, otherwise the layout's own IsAnchored flag.
    /// </summary>
    public bool IsAnchored()
    {
        if (Layout == null)
        {
            return false;
        }
        return Layout.IsAnchored;
    }

    public bool IsNotGroupHead()
    {
        return !IsGroupHead;
    }

    /// <summary>
    /// Scans items in order and stops at the first decisive one: a synthetic word without style
    /// gives true, and a word with non-empty text gives false. So the result is true only when such
    /// a synthetic word comes before any word with text, and an empty list gives false. The
    /// synthetic test runs first, so a synthetic unstyled word that also has text still counts as
    /// true.
    /// </summary>
    public bool HasOpenNode()
    {
        DynamicArray<object> items = Items;
        for (int i = 0; i < items.Count; i++)
        {
            WordBox word = (WordBox)items[i];
            if (word.IsSynthetic)
            {
                if (!word.HasStyle())
                {
                    return true;
                }
            }
            if (word.GetText() != string.Empty)
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// True only for exactly one item whose IsSingle flag is set.
    /// </summary>
    public bool HasSingleNodeFlag()
    {
        if (Items.Count != 1)
        {
            return false;
        }
        return ((WordBox)Items[0]).IsSingle;
    }

    /// <summary>
    /// Returns the Owner of each synthetic item, but only when HasOpenNode holds. Otherwise it
    /// returns null rather than an empty array, and callers must handle that.
    /// </summary>
    public DynamicArray<object> GetMarkedRanges()
    {
        if (HasOpenNode())
        {
            DynamicArray<object> marks = new DynamicArray<object>();
            DynamicArray<object> items = Items;
            for (int i = 0; i < items.Count; i++)
            {
                WordBox word = (WordBox)items[i];
                if (word.IsSynthetic)
                {
                    marks.Add(word.Owner);
                }
            }
            return marks;
        }
        return null;
    }

    public bool SetIsCollapsed(bool value)
    {
        IsCollapsed = value;
        return value;
    }

    public int GetWeight()
    {
        return Weight;
    }

    public int SetWeight(int value)
    {
        Weight = value;
        return value;
    }

    public double GetNextOffset()
    {
        return NextOffset;
    }

    public double GetSpacing()
    {
        return Spacing;
    }

    public double SetSpacing(double value)
    {
        Spacing = value;
        return value;
    }

    /// <summary>
    /// Distance from the upper spacer's MinValue to Left, so Left 100 and MinValue 92 give 8;
    /// without a spacer it is 0.
    /// </summary>
    public double GetLeftBoundary()
    {
        if (HasUpperSpacer())
        {
            return Left - UpperSpacer.MinValue;
        }
        return 0d;
    }

    /// <summary>
    /// LowerAnchor.MaxValue minus Top when that anchor exists, otherwise 0.
    /// </summary>
    public double GetRightSpan()
    {
        if (HasLowerAnchor())
        {
            return LowerAnchor.MaxValue - Top;
        }
        return 0d;
    }

    /// <summary>
    /// Bottom minus UpperAnchor.MaxValue when that anchor exists, otherwise 0.
    /// </summary>
    public double GetLowerSpan()
    {
        if (HasUpperAnchor())
        {
            return Bottom - UpperAnchor.MaxValue;
        }
        return 0d;
    }

    public double SetBackSpan(double value)
    {
        MaxBackSpan = value;
        return value;
    }

    /// <summary>
    /// Stores the raw value but returns a snapped one. It finds the largest child XMin, across all
    /// items, that lies above XMin and no further than XMin + value, and measures it from XMin.
    /// Example: XMin 100, value 20 and children at 105, 118 and 125 give a limit of 120 and a
    /// result of 18. A value of 0 returns 0 at once, and if no child fits, the result is 0. Writes
    /// through GetDoubleWithFlag or SetValueWithFlag return the input rather than this result.
    /// </summary>
    public double SetNextOffset(double value)
    {
        NextOffset = value;
        if (value == 0d)
        {
            return value;
        }
        double limit = XMin + NextOffset;
        double best = XMin;
        DynamicArray<object> items = Items;
        for (int i = 0; i < items.Count; i++)
        {
            WordBox word = (WordBox)items[i];
            DynamicArray<object> children = word.GetChildren();
            for (int j = 0; j < children.Count; j++)
            {
                IntervalNode child = (IntervalNode)children[j];
                if (child.XMin <= limit && child.XMin > best)
                {
                    best = child.XMin;
                }
            }
        }
        return best - XMin;
    }

    public double GetExtent()
    {
        return Extent2;
    }

    public double GetMaxExtent()
    {
        return MaxExtent;
    }

    /// <summary>
    /// Returns MaxWidth; GetFlags and GetNumberWithFlags expose it under id 246767540.
    /// </summary>
    public double GetMinSpacing()
    {
        return MaxWidth;
    }

    public double SetExtent(double value)
    {
        Extent2 = value;
        return value;
    }

    /// <summary>
    /// Uses the left boundary when it is non-zero and less than twice MinSpacing, otherwise
    /// MinSpacing. Example: MinSpacing 5 with a boundary of 8 gives 8, with a boundary of 12 gives
    /// 5, and with no upper spacer (boundary 0) gives 5.
    /// </summary>
    public double GetLeftClearance()
    {
        if (GetLeftBoundary() != 0d && GetLeftBoundary() < MinSpacing * 2d)
        {
            return GetLeftBoundary();
        }
        return MinSpacing;
    }

    /// <summary>
    /// Pops entries until Entries is empty; the popped clusters are dropped.
    /// </summary>
    public void RemoveEmptyNodes()
    {
        while (Entries.Count > 0)
        {
            Cluster removed = (Cluster)Entries.Pop().Value;
        }
    }

    /// <summary>
    /// Same rule as GetLeftClearance on the right side: Spacing is used when it is non-zero and
    /// less than twice MaxBackSpan, otherwise MaxBackSpan. Example: MaxBackSpan 5 with Spacing 8
    /// gives 8, and with Spacing 12 gives 5.
    /// </summary>
    public double GetBackSpan()
    {
        if (Spacing != 0d && Spacing < MaxBackSpan * 2d)
        {
            return Spacing;
        }
        return MaxBackSpan;
    }

    public double SetMinSpacing(double value)
    {
        MinSpacing = value;
        return value;
    }

    /// <summary>
    /// -1 means not computed, so the first read fills the cache from ComputePosition. Later reads
    /// return the stored value until MergeInto or a member write replaces it. A computed result of
    /// exactly -1 is recomputed on every read.
    /// </summary>
    public double GetCachedPosition()
    {
        if (CachedPosition == -1d)
        {
            CachedPosition = ComputePosition();
        }
        return CachedPosition;
    }

    /// <summary>
    /// Width from the extent start (Left - Extent2) to XMin + NextOffset. Example: Left 10, Extent2
    /// 2, XMin 50 and NextOffset 5 give 55 - 8 = 47. While NextOffset is still -1, the result is
    /// one less than the plain span.
    /// </summary>
    public double ComputePosition()
    {
        double start = Left - Extent2;
        return XMin + NextOffset - start;
    }

    public string GetLabel()
    {
        return Label;
    }

    /// <summary>
    /// Compares the horizontal ranges [Left - GetLeftBoundary(), XMin + Spacing] of both nodes
    /// through IntervalNode.OverlapsRange. The right end uses Spacing directly, without the
    /// GetBackSpan limit.
    /// </summary>
    public bool OverlapsNode(ChartNode other)
    {
        return IntervalNode.OverlapsRange(
            Left - GetLeftBoundary(),
            XMin + GetSpacing(),
            other.Left - other.GetLeftBoundary(),
            other.XMin + other.GetSpacing());
    }

    public string SetLabel(string value)
    {
        Label = value;
        return value;
    }

    /// <summary>
    /// Renders the compact signature and clears IsDirty, so GetDisplayText serves this string until
    /// the node is marked stale again.
    /// </summary>
    public void UpdateDisplayText(bool anchored)
    {
        DisplayText = SignatureRenderer.RenderSignature(Strategy.Compact, this, anchored);
        IsDirty = false;
    }

    /// <summary>
    /// Re-renders lazily, with the current anchored state, only when AddNode or a member write has
    /// set IsDirty.
    /// </summary>
    public string GetDisplayText()
    {
        if (IsDirty)
        {
            UpdateDisplayText(IsAnchored());
        }
        return DisplayText;
    }

    public string GetContentText()
    {
        return ContentText;
    }

    public string SetDisplayText(string value)
    {
        DisplayText = value;
        return value;
    }

    /// <summary>
    /// True when any of the four decorations (upper or lower anchor or spacer) is present.
    /// </summary>
    public bool IsDecorated()
    {
        if (HasUpperAnchor() || HasUpperSpacer() || HasLowerSpacer())
        {
            return true;
        }
        return HasLowerAnchor();
    }

    /// <summary>
    /// Applies ApplyNodeRule to each child point whose layout rank equals rank. Every child must be
    /// a ChartNode at run time and have a Layout, otherwise the cast or the GetRank call fails.
    /// </summary>
    public void SetStateForGroup(int rank, bool sameRow)
    {
        DynamicArray<object> children = GetChildren();
        for (int i = 0; i < children.Count; i++)
        {
            IntervalNode child = (IntervalNode)children[i];
            ChartNode node = (ChartNode)(object)child;
            if (node.GetLayout().GetRank() != rank)
            {
                continue;
            }
            ApplyNodeRule(node, sameRow);
        }
    }

    /// <summary>
    /// Lets a neighbour tighten two spacings; nodes already visited are ignored. If the neighbour's
    /// XMin falls strictly between XMin + back span and XMin + NextOffset, MaxBackSpan becomes that
    /// distance, unless a Parent exists and is not separated from the neighbour. If the neighbour's
    /// Left lies left of GetRightClearance, and either past the extent start or (with Extent2 0) on
    /// the same Row while sameRow is set, MinSpacing becomes Left - other.Left. Example: Left 100,
    /// clearance 4 and Extent2 15 with a neighbour at Left 90 give MinSpacing 10.
    /// </summary>
    public void ApplyNodeRule(ChartNode other, bool sameRow)
    {
        if (other.IsVisited)
        {
            return;
        }
        if (other.XMin > XMin + GetBackSpan() && other.XMin < XMin + GetNextOffset())
        {
            bool separated = Parent != null && !Parent.IsSeparatedFrom(other);
            // The non-short-circuit | is harmless here, because separated already guards the case
            // where Parent is null.
            if (Parent == null | separated)
            {
                SetBackSpan(other.XMin - XMin);
            }
        }
        if (other.Left < GetRightClearance())
        {
            // By operator precedence this reads as other.Left > start || ((Extent2 == 0 && same
            // Row) & sameRow).
            if (other.Left > GetExtentStart() || (GetExtent() == 0d && other.Row == Row) & sameRow)
            {
                SetMinSpacing(Left - other.Left);
            }
        }
    }

    /// <summary>
    /// Equals GetLeftEdge when there is no upper spacer; unlike GetLeftEdge, it ignores the spacer.
    /// </summary>
    public double GetRightClearance()
    {
        return Left - GetLeftClearance();
    }

    /// <summary>
    /// Before appending, records in MaxSpacing the largest gap between the previous last bar's
    /// Bottom and the new bar's Top; the first bar records nothing. Example: a last bar with Bottom
    /// 40 and a new bar with Top 32 give 8, if MaxSpacing was smaller. Bars must already exist,
    /// since ResetState does not create it.
    /// </summary>
    public void AddBar(LabelGroup bar)
    {
        if (Bars.Count > 0)
        {
            MaxSpacing = Math.Max(GetLastBar().Bottom - bar.Top, MaxSpacing);
        }
        Bars.Add(bar);
    }

    /// <summary>
    /// Left shifted by Extent2, so Left 30 and Extent2 4 give 26; ApplyNodeRule and ComputePosition
    /// both measure from this point.
    /// </summary>
    public double GetExtentStart()
    {
        return Left - GetExtent();
    }

    /// <summary>
    /// For each side where other reaches further (higher Top, lower Bottom, larger XMin, smaller
    /// Left), copies other's matching counter into this node's, then zeroes Epsilon. The
    /// comparisons use the current bounds, so MergeInto calls this before MergeRanges widens them;
    /// after widening, the comparisons would copy nothing.
    /// </summary>
    public void MergeCounters(ChartNode other)
    {
        if (Top < other.Top)
        {
            GetCountIndex().SetAlpha(other.GetCountIndex().GetAlpha());
        }
        if (Bottom > other.Bottom)
        {
            GetCountIndex().SetBeta(other.GetCountIndex().GetBeta());
        }
        if (XMin < other.XMin)
        {
            GetCountIndex().SetGamma(other.GetCountIndex().GetGamma());
        }
        if (Left > other.Left)
        {
            GetCountIndex().SetDelta(other.GetCountIndex().GetDelta());
        }
        GetCountIndex().SetEpsilon(0);
    }

    /// <summary>
    /// A group head adopts other's Entries, Bars and Items and returns, after which both nodes hold
    /// the same Entries and Bars arrays. Any other node appends other's items and feeds other's
    /// bars through AddBar, which also updates MaxSpacing. Bars are merged only when both nodes
    /// have a Bars array. IsGroupHead is read here before MergeInto updates it.
    /// </summary>
    public void MergeFrom(ChartNode other)
    {
        if (IsGroupHead)
        {
            Entries = other.Entries;
            Bars = other.Bars;
            Items = other.Items;
            return;
        }
        Items = Items.Concat(other.Items);
        if (Bars != null && other.Bars != null)
        {
            DynamicArray<object> bars = other.Bars;
            for (int i = 0; i < bars.Count; i++)
            {
                LabelGroup bar = (LabelGroup)bars[i];
                AddBar(bar);
            }
        }
        _ = Entries.Count;
    }

    /// <summary>
    /// Adds each of other's child points that this node doesn't already hold by reference, and
    /// raises the Eta counter once per added point, so duplicates are neither added nor counted.
    /// The check rescans the growing list for each candidate.
    /// </summary>
    public void AddMissingPoints(ChartNode other)
    {
        DynamicArray<object> theirs = other.GetChildren();
        for (int i = 0; i < theirs.Count; i++)
        {
            IntervalNode point = (IntervalNode)theirs[i];
            bool found = false;
            DynamicArray<object> mine = GetChildren();
            for (int j = 0; j < mine.Count; j++)
            {
                IntervalNode existing = (IntervalNode)mine[j];
                if (ReferenceEquals(point, existing))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                GetChildren().Add(point);
                CounterSet counters = GetCountIndex();
                counters.SetEta(counters.GetEta() + 1);
            }
        }
    }

    /// <summary>
    /// A plain node ignores a group head, and a group head merging a plain node takes over its
    /// bounds and spacing values wholesale. Two nodes of the same kind take the right-side values
    /// (MaxBackSpan, NextOffset) from whichever has the larger XMin and the left-side values
    /// (MinSpacing, Extent2) from whichever has the smaller Left, then union the bounds. Example:
    /// this at Left 20/XMin 60 and other at Left 10/XMin 50 take only the left-side values from
    /// other and end at Left 10/XMin 60.
    /// </summary>
    public void MergeRanges(ChartNode other)
    {
        if (IsNotGroupHead() && other.IsGroupHead)
        {
            return;
        }
        if (IsGroupHead && other.IsNotGroupHead())
        {
            Left = other.Left;
            XMin = other.XMin;
            Top = other.Top;
            Bottom = other.Bottom;
            if (XMin < other.XMin)
            {
                if (Parent != null)
                {
                    MinSpacing = other.Left - Parent.XMin;
                }
            }
            else
            {
                MinSpacing = other.MinSpacing;
            }
            MaxBackSpan = other.MaxBackSpan;
            NextOffset = other.NextOffset;
            MinSpacing = other.MinSpacing;
            Extent2 = other.Extent2;
            return;
        }
        // These comparisons must run before the union below, which would make them always false.
        if (XMin < other.XMin)
        {
            MaxBackSpan = other.MaxBackSpan;
            NextOffset = other.NextOffset;
        }
        if (Left > other.Left)
        {
            MinSpacing = other.MinSpacing;
            Extent2 = other.Extent2;
        }
        Top = Math.Max(Top, other.Top);
        Bottom = Math.Min(Bottom, other.Bottom);
        Left = Math.Min(Left, other.Left);
        XMin = Math.Max(XMin, other.XMin);
    }

    /// <summary>
    /// Folds other into this node in a fixed order. It merges items and bars, keeps the group-head
    /// flag only if both were heads, and merges counters on the pre-merge bounds. Next it takes
    /// spacing, spacer and child when other has the larger XMin (else other's upper spacer), then
    /// max extent, bounds, child points, and partner and anchor when IsSeparatedFrom holds.
    /// CachedPosition is recomputed last. Unless removeFromStops is false, other leaves its
    /// layout's stops, so it needs a Layout then.
    /// </summary>
    public void MergeInto(ChartNode other, OptionalValue<bool> removeFromStops)
    {
        OptionalValue<bool> remove;
        // An absent argument counts as true, so other is removed from its layout's stops by
        // default.
        if (removeFromStops.HasValue)
        {
            remove = removeFromStops;
        }
        else
        {
            remove = new OptionalValue<bool>(true, true);
        }
        MergeFrom(other);
        if (!IsGroupHead || !other.IsGroupHead)
        {
            IsGroupHead = false;
        }
        MergeCounters(other);
        if (XMin < other.XMin)
        {
            if (other.IsNotGroupHead())
            {
                Spacing = other.Spacing;
            }
            if (other.HasLowerSpacer())
            {
                LowerSpacer = other.LowerSpacer;
            }
            // other's child is re-parented to this node and becomes this node's child.
            if (other.Child != null)
            {
                other.Child.Parent = this;
                Child = other.Child;
            }
        }
        else if (other.HasUpperSpacer())
        {
            UpperSpacer = other.UpperSpacer;
        }
        // Whenever other has no child, this node's child link is cleared as well, even if the
        // child belonged to this node.
        if (other.Child == null)
        {
            Child = null;
        }
        if (!other.IsGroupHead && MaxExtent < other.MaxExtent)
        {
            MaxExtent = other.MaxExtent;
        }
        MergeRanges(other);
        AddMissingPoints(other);
        if (IsSeparatedFrom(other))
        {
            // Takes over other's partner unless that partner is this node, and points the new
            // partner's Previous back here.
            if (!ReferenceEquals(this, other.Partner))
            {
                Partner = other.Partner;
                if (Partner != null)
                {
                    Partner.Previous = this;
                }
            }
            // other's upper anchor replaces this one unless both nodes have one and this one's
            // MaxValue is at least as large; if this node has none, or other has none, other's
            // value is taken.
            if (!HasUpperAnchor() || !other.HasUpperAnchor() || UpperAnchor.MaxValue < other.UpperAnchor.MaxValue)
            {
                UpperAnchor = other.UpperAnchor;
            }
        }
        // Refreshed here because MergeRanges changed Left, XMin and the spacing values that
        // ComputePosition reads.
        CachedPosition = ComputePosition();
        // Weight drops to the smaller of the two when OverlapPercentage reports 40 or less, so
        // weights 3 and 1 give 1.
        if (OverlapPercentage(other) <= 40d)
        {
            SetWeight(PixelMath.Min(GetWeight(), other.GetWeight()));
        }
        if (remove.Value)
        {
            other.GetLayout().GetStops().Remove(other);
        }
    }

    /// <summary>
    /// Joins word texts across the bars when Bars exists, otherwise across Items. A non-null but
    /// empty Bars yields an empty string even if Items holds words.
    /// </summary>
    public string BuildText()
    {
        string text = string.Empty;
        if (Bars != null)
        {
            DynamicArray<object> bars = Bars;
            for (int i = 0; i < bars.Count; i++)
            {
                LabelGroup bar = (LabelGroup)bars[i];
                DynamicArray<object> words = bar.Items;
                for (int j = 0; j < words.Count; j++)
                {
                    WordBox word = (WordBox)words[j];
                    text = StringOps.Concat(text, word.GetText());
                }
            }
        }
        else
        {
            DynamicArray<object> items = Items;
            for (int i = 0; i < items.Count; i++)
            {
                WordBox word = (WordBox)items[i];
                text = StringOps.Concat(text, word.GetText());
            }
        }
        return text;
    }

    /// <summary>
    /// Builds a one-line diagnostic from the BuildText text followed by the bounds, the left
    /// boundary, Spacing, Order, Group, the clearance and back span, Extent2, NextOffset, three
    /// counter values, Weight, Shift and the anchored flag, with decoded literals between them. It
    /// reads Counters here, while the merge methods use GetCountIndex.
    /// </summary>
    public string ToDetailString()
    {
        string head = StringOps.Concat(StringDecoder2.GetString(1579437292), BuildText());
        string details = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579437283), StringOps.ToStringValue(Left)), StringDecoder2.GetString(1579593673));
        details = StringOps.Concat(StringOps.Concat(StringOps.Concat(details, StringOps.ToStringValue(XMin)), StringDecoder2.GetString(1580704150)), StringDecoder2.GetString(1579437300));
        details = StringOps.Concat(details, StringOps.ToStringValue(Top));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579593673));
        details = StringOps.Concat(details, StringOps.ToStringValue(Bottom));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437198));
        details = StringOps.Concat(details, StringOps.ToStringValue(GetLeftBoundary()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579593673));
        details = StringOps.Concat(details, StringOps.ToStringValue(Spacing));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437186));
        details = StringOps.Concat(details, StringOps.ToStringValue(Order));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437202));
        details = StringOps.Concat(details, StringOps.ToStringValue(Group));
        details = StringOps.Concat(details, StringDecoder2.GetString(1580706464));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437219));
        details = StringOps.Concat(details, StringOps.ToStringValue(GetLeftClearance()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579593673));
        details = StringOps.Concat(details, StringOps.ToStringValue(GetBackSpan()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437233));
        details = StringOps.Concat(details, StringOps.ToStringValue(Extent2));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579593673));
        details = StringOps.Concat(details, StringOps.ToStringValue(NextOffset));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437894));
        details = StringOps.Concat(details, StringOps.ToStringValue(Counters.GetDelta()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437908));
        details = StringOps.Concat(details, StringOps.ToStringValue(Counters.GetGamma()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437930));
        details = StringOps.Concat(details, StringOps.ToStringValue(Counters.GetEpsilon()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437944));
        details = StringOps.Concat(details, StringOps.ToStringValue(GetWeight()));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437839));
        details = StringOps.Concat(details, StringOps.ToStringValue(Shift));
        details = StringOps.Concat(details, StringDecoder2.GetString(1579437853));
        details = StringOps.Concat(details, TextEscaper.DescribeValue(IsAnchored()));
        return StringOps.Concat(head, details);
    }

    /// <summary>
    /// Returns a fresh record holding a state string, and a label when one is set, for each of the
    /// four decorations present; absent decorations add nothing.
    /// </summary>
    public object BuildReport()
    {
        object record = CreateRecord();
        if (HasUpperSpacer())
        {
            AddStyle(record, UpperSpacer, 1579443817, 986739594, 1579443833, 17776572);
        }
        if (HasLowerSpacer())
        {
            AddStyle(record, LowerSpacer, 1579443721, 2106822613, 1579443736, 1137859591);
        }
        if (HasLowerAnchor())
        {
            AddStyle(record, LowerAnchor, 1579443755, 731868796, 1579443768, 1910389422);
        }
        if (HasUpperAnchor())
        {
            AddStyle(record, UpperAnchor, 1579443913, 1306579494, 1579443931, 337616472);
        }
        return record;
    }

    /// <summary>
    /// Picks the state string by priority: IsVisible first, then IsHidden, else a third value, so
    /// settings with both flags set report as visible. The label member is written only when
    /// settings is not empty. The ToStringValue wrappers' results are discarded.
    /// </summary>
    private static void AddStyle(object record, DisplaySettings settings, int styleNameId, int styleHash, int labelNameId, int labelHash)
    {
        int valueId;
        if (settings.IsVisible)
        {
            valueId = 1580722396;
        }
        else if (settings.IsHidden)
        {
            valueId = 1580679283;
        }
        else
        {
            valueId = 1580679294;
        }
        StringOps.ToStringValue(StringOps.SetMember(record, StringDecoder2.GetString(styleNameId), styleHash, StringDecoder2.GetString(valueId)));
        if (!settings.IsEmpty())
        {
            StringOps.ToStringValue(StringOps.SetMember(record, StringDecoder2.GetString(labelNameId), labelHash, settings.Label));
        }
    }

    /// <summary>
    /// True only for exactly one item whose ClampSize flag is set.
    /// </summary>
    public bool HasSingleOpenNode()
    {
        if (Items.Count != 1)
        {
            return false;
        }
        if (!((WordBox)Items[0]).ClampSize)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Walks every word of every bar in order, across bar boundaries, and returns true at the first
    /// pair of neighbours whose payloads IsSamePayload rejects. Group heads, and nodes with one
    /// word or fewer, give false. Bars must be non-null.
    /// </summary>
    public bool HasGap()
    {
        if (IsGroupHead)
        {
            return false;
        }
        WordBox previous = null;
        DynamicArray<object> bars = Bars;
        for (int i = 0; i < bars.Count; i++)
        {
            LabelGroup bar = (LabelGroup)bars[i];
            DynamicArray<object> words = bar.Items;
            for (int j = 0; j < words.Count; j++)
            {
                WordBox word = (WordBox)words[j];
                if (previous != null && !previous.IsSamePayload(word.BuildPayload()))
                {
                    return true;
                }
                previous = word;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the same two members as ResolveSegment, but from source and into a new LowerSpacer,
    /// then sets Spacing to the gap from XMin. Example: XMin 40 and MinValue 52 give Spacing 12,
    /// while GetRightEdge now returns 52 directly.
    /// </summary>
    public void SetSecondaryRange(object source)
    {
        LowerSpacer = new DisplaySettings();
        LowerSpacer.MinValue = StringOps.GetDouble(source, StringDecoder2.GetString(1581166661), 847852583, true);
        LowerSpacer.Label = StringOps.ToStringValue(StringOps.GetMember(source, StringDecoder2.GetString(1580696711), 1247572323, true));
        SetSpacing(LowerSpacer.MinValue - XMin);
    }

    public void InsertItem(int index, Cluster item)
    {
        Entries.Insert(index, item);
    }

    public void TakeSnapshot()
    {
        Snapshot = GetChildren().CloneList();
    }

    /// <summary>
    /// A lighter reset than ResetState: it clears counters, partner links and visited state and
    /// restores Weight to 1. Geometry, Parent, Child, items and cached values stay as they are.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        Counters.ResetAll();
        Partner = null;
        Previous = null;
        SetWeight(1);
        IsVisited = false;
    }

    /// <summary>
    /// Writes a numeric value to the member with the given id and returns the input unchanged.
    /// Integer members take a truncating cast, so 2.7 becomes 2. Some ids go through setters such
    /// as SetNextOffset or SetSpacing while others assign the field directly; any setter result is
    /// dropped. Unknown ids fall through to the base class.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 227901367:
                Counter = (int)value;
                return value;
            case 371078752:
                Revision = (int)value;
                return value;
            case 977334263:
                Group = (int)value;
                return value;
            case 1281091404:
                Order = (int)value;
                return value;
            case 1782229959:
                MinSpacing = value;
                return value;
            case 1078790100:
                MaxWidth = value;
                return value;
            case 2066493909:
                MaxExtent = value;
                return value;
            case 1471738283:
                MaxSpacing = value;
                return value;
            case 1954547906:
                CachedPosition = value;
                return value;
            case 447212619:
                Spacing = value;
                return value;
            case 1693413209:
                Extent2 = value;
                return value;
            case 1210443960:
                MaxBackSpan = value;
                return value;
            case 731661542:
                NextOffset = value;
                return value;
            case 491534435:
                Shift = (int)value;
                return value;
            case 738215374:
                Weight = (int)value;
                return value;
            case 1832628997:
                Mode = (int)value;
                return value;
            case 1580237440:
                SetRevision((int)value);
                return value;
            case 1656371307:
                SetSpacing(value);
                return value;
            case 1920695512:
                SetBackSpan(value);
                return value;
            case 841677735:
                SetMinSpacing(value);
                return value;
            case 1441913094:
                SetNextOffset(value);
                return value;
            case 752860985:
                SetExtent(value);
                return value;
            case 1448466926:
                SetWeight((int)value);
                return value;
            case 16379:
                Code = (int)value;
                return value;
            case 1032703036:
                Row = (int)value;
                return value;
            case 1352169932:
                SlotB = (int)value;
                return value;
            case 1201785987:
                SlotA = (int)value;
                return value;
            case 1357946352:
                Level = (int)value;
                return value;
            default:
                return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// The object-valued counterpart of GetDoubleWithFlag. It converts values with StringOps for
    /// numeric, boolean and string members and casts them for reference members, so a value of the
    /// wrong type throws InvalidCastException. It returns the input unchanged, and ids not listed
    /// go to the base class.
    /// </summary>
    public override object SetValueWithFlag(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 583115375:
                DisplayText = StringOps.ToStringValue(value);
                return value;
            case 227901367:
                Counter = StringOps.ToInt(value);
                return value;
            case 371078752:
                Revision = StringOps.ToInt(value);
                return value;
            case 1734012273:
                IsHighlighted = StringOps.ToBool(value);
                return value;
            case 977334263:
                Group = StringOps.ToInt(value);
                return value;
            case 1281091404:
                Order = StringOps.ToInt(value);
                return value;
            case 1765707753:
                IsVisited = StringOps.ToBool(value);
                return value;
            case 1292432058:
                Label = StringOps.ToStringValue(value);
                return value;
            case 957114911:
                IsCollapsed = StringOps.ToBool(value);
                return value;
            case 1291439277:
                ContentText = StringOps.ToStringValue(value);
                return value;
            case 1782229959:
                MinSpacing = (double)StringOps.ToDouble(value);
                return value;
            case 1078790100:
                MaxWidth = (double)StringOps.ToDouble(value);
                return value;
            case 2066493909:
                MaxExtent = (double)StringOps.ToDouble(value);
                return value;
            case 1471738283:
                MaxSpacing = (double)StringOps.ToDouble(value);
                return value;
            case 1954547906:
                CachedPosition = (double)StringOps.ToDouble(value);
                return value;
            case 2136255248:
                Layout = (RouteGroup)value;
                return value;
            case 447212619:
                Spacing = (double)StringOps.ToDouble(value);
                return value;
            case 1693413209:
                Extent2 = (double)StringOps.ToDouble(value);
                return value;
            case 1210443960:
                MaxBackSpan = (double)StringOps.ToDouble(value);
                return value;
            case 731661542:
                NextOffset = (double)StringOps.ToDouble(value);
                return value;
            case 567164785:
                IsDirty = StringOps.ToBool(value);
                return value;
            case 491534435:
                Shift = StringOps.ToInt(value);
                return value;
            case 738215374:
                Weight = StringOps.ToInt(value);
                return value;
            case 1832628997:
                Mode = StringOps.ToInt(value);
                return value;
            case 1155919697:
                SetDisplayText(StringOps.ToStringValue(value));
                return value;
            case 937565914:
                SetLabel(StringOps.ToStringValue(value));
                return value;
            case 1580237440:
                SetRevision(StringOps.ToInt(value));
                return value;
            case 556239600:
                SetLayout((RouteGroup)value);
                return value;
            case 296780177:
                SetHighlighted(StringOps.ToBool(value));
                return value;
            case 1656371307:
                SetSpacing((double)StringOps.ToDouble(value));
                return value;
            case 1920695512:
                SetBackSpan((double)StringOps.ToDouble(value));
                return value;
            case 841677735:
                SetMinSpacing((double)StringOps.ToDouble(value));
                return value;
            case 1012810002:
                Snapshot = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 1441913094:
                SetNextOffset((double)StringOps.ToDouble(value));
                return value;
            case 752860985:
                SetExtent((double)StringOps.ToDouble(value));
                return value;
            case 725387117:
                FillStyle = (ProviderRegistry3)value;
                return value;
            case 345866559:
                LineStyle = (ProviderRegistry3)value;
                return value;
            case 1448466926:
                SetWeight(StringOps.ToInt(value));
                return value;
            case 1977578908:
                Context = (Presets)value;
                return value;
            case 841155415:
                Source = (Owner2)value;
                return value;
            case 1504773667:
                IsGroupHead = StringOps.ToBool(value);
                return value;
            case 874674687:
                SetIsCollapsed(StringOps.ToBool(value));
                return value;
            case 425332225:
                IsFixed = StringOps.ToBool(value);
                return value;
            case 16379:
                Code = StringOps.ToInt(value);
                return value;
            case 1371170149:
                Entries = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 259006278:
                HasMidMark = StringOps.ToBool(value);
                return value;
            case 1768212627:
                HasLastMark = StringOps.ToBool(value);
                return value;
            case 1876052816:
                HasFirstMark = StringOps.ToBool(value);
                return value;
            case 801263090:
                Bars = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 1032703036:
                Row = StringOps.ToInt(value);
                return value;
            case 1352169932:
                SlotB = StringOps.ToInt(value);
                return value;
            case 1201785987:
                SlotA = StringOps.ToInt(value);
                return value;
            case 1162608020:
                Previous = (ChartNode)value;
                return value;
            case 61513883:
                Child = (ChartNode)value;
                return value;
            case 1474334760:
                Parent = (ChartNode)value;
                return value;
            case 1223981388:
                Partner = (ChartNode)value;
                return value;
            case 1357946352:
                Level = StringOps.ToInt(value);
                return value;
            default:
                return base.SetValueWithFlag(name, id, value, flag);
        }
    }

    /// <summary>
    /// Wraps this node, a decoded member name and the id in a TargetMethodBinding; GetFlags returns
    /// these for method ids that Invoke handles under the same number, such as 55277803 for
    /// GetCachedPosition.
    /// </summary>
    private TargetMethodBinding Bind(int nameId, int memberId)
    {
        return new TargetMethodBinding(this, StringDecoder2.GetString(nameId), memberId);
    }

    /// <summary>
    /// Reads a member by id: field ids return the field, getter ids return the computed value, and
    /// method ids return a binding. Some ids read a different quantity than the same id writes:
    /// 841677735 reads GetLeftClearance but writes MinSpacing, and 1920695512 reads GetBackSpan but
    /// writes MaxBackSpan. A written value therefore need not read back unchanged.
    /// </summary>
    public override object GetFlags(string name, int id, bool flagA, bool flagB, bool flagC)
    {
        switch (id)
        {
            case 16379: return Code;
            case 34506187: return GetMaxSpacing();
            case 55277803: return Bind(1579445669, 55277803);
            case 61513883: return Child;
            case 95336278: return Bind(1579436608, 95336278);
            case 166466555: return Bind(1579437572, 166466555);
            case 143608744: return Bind(1580705015, 143608744);
            case 117802505: return Bind(1579566454, 117802505);
            case 147518443: return Bind(1579436967, 147518443);
            case 141139825: return GetFirstBar();
            case 186387701: return Bind(1579437877, 186387701);
            case 236281249: return Bind(1579436404, 236281249);
            case 246709411: return Bind(1579436808, 246709411);
            case 227901367: return Counter;
            case 167351502: return Bind(1579446138, 167351502);
            case 249146056: return Bind(1579446585, 249146056);
            case 296780177: return GetHighlighted();
            case 246767540: return GetMinSpacing();
            case 345866559: return LineStyle;
            case 259006278: return HasMidMark;
            case 528252003: return Bind(1579437991, 528252003);
            case 586674979: return Bind(1579437637, 586674979);
            case 391342875: return Bind(1579437650, 391342875);
            case 610626555: return Bind(1579437762, 610626555);
            case 583115375: return DisplayText;
            case 502907603: return Bind(1579436138, 502907603);
            case 648841645: return Bind(1579436146, 648841645);
            case 359981910: return Bind(1579436857, 359981910);
            case 505722359: return Bind(1579436699, 505722359);
            case 653601899: return Bind(1579439559, 653601899);
            case 497575572: return Bind(1579439595, 497575572);
            case 371078752: return Revision;
            case 447212619: return Spacing;
            case 567164785: return IsDirty;
            case 491534435: return Shift;
            case 556239600: return GetLayout();
            case 394901372: return GetLowerSpan();
            case 586893848: return GetFirstEntry();
            case 585405758: return GetFirstItem();
            case 425332225: return IsFixed;
            case 805355024: return Bind(1579437977, 805355024);
            case 946786476: return Bind(1580888417, 946786476);
            case 709064246: return Bind(1579437809, 709064246);
            case 932033622: return Bind(1579449307, 932033622);
            case 823246794: return Bind(1579437741, 823246794);
            case 933026403: return Bind(1579437746, 933026403);
            case 949683966: return Bind(1579436325, 949683966);
            case 860867216: return Bind(1579436432, 860867216);
            case 721066479: return Bind(1579436057, 721066479);
            case 1033572968: return Bind(1579436071, 1033572968);
            case 758795016: return Bind(1579436926, 758795016);
            case 957439101: return Bind(1579437009, 957439101);
            case 970027768: return Bind(1579436935, 970027768);
            case 663830739: return Bind(1579436665, 663830739);
            case 759849562: return Bind(1579446257, 759849562);
            case 759000214: return Bind(1579436603, 759000214);
            case 731698888: return Bind(1579436736, 731698888);
            case 890243758: return Bind(1579436787, 890243758);
            case 694900079: return Bind(1579439435, 694900079);
            case 680906487: return Bind(1579439480, 680906487);
            case 688001040: return Bind(1579439385, 688001040);
            case 977334263: return Group;
            case 957114911: return IsCollapsed;
            case 731661542: return NextOffset;
            case 738215374: return Weight;
            case 937565914: return GetLabel();
            case 891511447: return GetParentTrack();
            case 936573133: return GetContentText();
            case 817299812: return GetRightSpan();
            case 841677735: return GetLeftClearance();
            case 1012810002: return Snapshot;
            case 781688309: return GetMaxExtent();
            case 752860985: return GetExtent();
            case 725387117: return FillStyle;
            case 841155415: return Source;
            case 658500337: return HasOpenNode();
            case 874674687: return GetIsCollapsed();
            case 757179436: return HasSingleOpenNode();
            case 877522413: return IsDecorated();
            case 801263090: return Bars;
            case 1032703036: return Row;
            case 1695393410: return Bind(1579424347, 1695393410);
            case 2039004783: return Bind(1579437842, 2039004783);
            case 1969050982: return Bind(1579438019, 1969050982);
            case 1240046114: return Bind(1579438062, 1240046114);
            case 1845713859: return Bind(1579438067, 1845713859);
            case 1984692446: return Bind(1579438005, 1984692446);
            case 1951225733: return Bind(1579437684, 1951225733);
            case 1560061774: return Bind(1579437586, 1560061774);
            case 2081071746: return Bind(1579446575, 2081071746);
            case 1648878524: return Bind(1579437626, 1648878524);
            case 1159620950: return Bind(1579437800, 1159620950);
            case 1809856436: return Bind(1579425414, 1809856436);
            case 1710896087: return Bind(1579437724, 1710896087);
            case 1111882359: return Bind(1579436355, 1111882359);
            case 1544085258: return Bind(1579436396, 1544085258);
            case 1638803762: return Bind(1579436319, 1638803762);
            case 1455268508: return Bind(1579436493, 1455268508);
            case 1787163979: return Bind(1579436501, 1787163979);
            case 1899215742: return Bind(1579436531, 1899215742);
            case 1312484419: return Bind(1579436472, 1312484419);
            case 1791266837: return Bind(1579436099, 1791266837);
            case 1733895412: return Bind(1579436236, 1733895412);
            case 1904982479: return Bind(1579436245, 1904982479);
            case 1319038251: return Bind(1579436284, 1319038251);
            case 1911536311: return Bind(1579436167, 1911536311);
            case 2139132770: return Bind(1579436206, 2139132770);
            case 2062080494: return Bind(1579436870, 2062080494);
            case 1568964222: return Bind(1579436886, 1568964222);
            case 1586449425: return Bind(1579436821, 1586449425);
            case 1657761545: return Bind(1579437054, 1657761545);
            case 1756383582: return Bind(1579424969, 1756383582);
            case 1999915571: return Bind(1579436627, 1999915571);
            case 1214452573: return Bind(1579564293, 1214452573);
            case 1076769198: return Bind(1579436549, 1076769198);
            case 1653300935: return Bind(1579436591, 1653300935);
            case 1217330843: return Bind(1579436779, 1217330843);
            case 1048475143: return Bind(1579436704, 1048475143);
            case 1546167535: return Bind(1579439443, 1546167535);
            case 1913691991: return Bind(1579448475, 1913691991);
            case 2029105248: return Bind(1579446534, 2029105248);
            case 2109326188: return Bind(1579439423, 2109326188);
            case 1734012273: return IsHighlighted;
            case 1281091404: return Order;
            case 1765707753: return IsVisited;
            case 1292432058: return Label;
            case 1291439277: return ContentText;
            case 1782229959: return MinSpacing;
            case 1078790100: return MaxWidth;
            case 2066493909: return MaxExtent;
            case 1471738283: return MaxSpacing;
            case 1954547906: return CachedPosition;
            case 2136255248: return Layout;
            case 1693413209: return Extent2;
            case 1210443960: return MaxBackSpan;
            case 1832628997: return Mode;
            case 1155919697: return GetDisplayText();
            case 1580237440: return GetRevision();
            case 1780015704: return GetLeftBoundary();
            case 1656371307: return GetSpacing();
            case 1452055543: return GetExtentStart();
            case 1540872293: return GetRightClearance();
            case 1920695512: return GetBackSpan();
            case 1468643430: return GetLastNode();
            case 1805685760: return GetFirstNode();
            case 1311884514: return GetCachedPosition();
            case 1441913094: return GetNextOffset();
            case 1448466926: return GetWeight();
            case 1977578908: return Context;
            case 1460957991: return HasSingleNodeFlag();
            case 1503316122: return IsNotGroupHead();
            case 1504773667: return IsGroupHead;
            case 1608599866: return IsAnchored();
            case 1371170149: return Entries;
            case 1768212627: return HasLastMark;
            case 1876052816: return HasFirstMark;
            case 1951581143: return GetLastBar();
            case 1352169932: return SlotB;
            case 1201785987: return SlotA;
            case 1162608020: return Previous;
            case 1474334760: return Parent;
            case 1223981388: return Partner;
            case 1357946352: return Level;
            default:
                return base.GetFlags(name, id, flagA, flagB, flagC);
        }
    }

    /// <summary>
    /// Numeric-only twin of GetFlags. Integer fields widen to double, and method ids are not listed
    /// here, so they go to the base class.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool flagA, bool flagB)
    {
        switch (id)
        {
            case 16379: return Code;
            case 34506187: return GetMaxSpacing();
            case 227901367: return Counter;
            case 246767540: return GetMinSpacing();
            case 371078752: return Revision;
            case 394901372: return GetLowerSpan();
            case 447212619: return Spacing;
            case 731661542: return NextOffset;
            case 491534435: return Shift;
            case 977334263: return Group;
            case 1078790100: return MaxWidth;
            case 738215374: return Weight;
            case 817299812: return GetRightSpan();
            case 841677735: return GetLeftClearance();
            case 781688309: return GetMaxExtent();
            case 752860985: return GetExtent();
            case 1032703036: return Row;
            case 1201785987: return SlotA;
            case 1281091404: return Order;
            case 1782229959: return MinSpacing;
            case 2066493909: return MaxExtent;
            case 1471738283: return MaxSpacing;
            case 1954547906: return CachedPosition;
            case 1693413209: return Extent2;
            case 1210443960: return MaxBackSpan;
            case 1832628997: return Mode;
            case 1580237440: return GetRevision();
            case 1780015704: return GetLeftBoundary();
            case 1656371307: return GetSpacing();
            case 1452055543: return GetExtentStart();
            case 1540872293: return GetRightClearance();
            case 1920695512: return GetBackSpan();
            case 1311884514: return GetCachedPosition();
            case 1441913094: return GetNextOffset();
            case 1448466926: return GetWeight();
            case 1352169932: return SlotB;
            case 1357946352: return Level;
            default:
                return base.GetNumberWithFlags(name, id, flagA, flagB);
        }
    }

    /// <summary>
    /// Runs a method by id with positional arguments, converted through StringOps or casts; void
    /// methods return null. A missing argument throws IndexOutOfRangeException, except for
    /// MergeInto's optional second one. Id 1695393410 hands the call to StringOps.InvokeMember by
    /// name.
    /// </summary>
    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 55277803:
                return GetCachedPosition();
            case 95336278:
                RefreshText();
                return null;
            case 117802505:
                UpdateDisplayText(StringOps.ToBool(args[0]));
                return null;
            case 143608744:
                return GetDisplayText();
            case 147518443:
                return HasUnsetMax();
            case 186387701:
                InsertItem(StringOps.ToInt(args[0]), (Cluster)args[1]);
                return null;
            case 166466555:
                MergeCounters((ChartNode)args[0]);
                return null;
            case 236281249:
                return GetBackSpan();
            case 246709411:
                return IsNotGroupHead();
            case 167351502:
                return SetHighlighted(StringOps.ToBool(args[0]));
            case 528252003:
                return BuildText();
            case 586674979:
                MergeRanges((ChartNode)args[0]);
                return null;
            case 391342875:
                AddMissingPoints((ChartNode)args[0]);
                return null;
            case 610626555:
                ApplyNodeRule((ChartNode)args[0], StringOps.ToBool(args[1]));
                return null;
            case 502907603:
                return GetLowerSpan();
            case 648841645:
                return GetRightSpan();
            case 359981910:
                return GetIsCollapsed();
            case 505722359:
                return CreatePoint();
            case 249146056:
                return GetFirstBar();
            case 497575572:
                return GetMaxSpacing();
            case 805355024:
                return BuildReport();
            case 946786476:
                return ToDetailString();
            case 709064246:
                return IsDecorated();
            case 932033622:
                return GetContentText();
            case 823246794:
                return OverlapsNode((ChartNode)args[0]);
            case 933026403:
                return GetLabel();
            case 949683966:
                return GetLeftClearance();
            case 860867216:
                return GetExtent();
            case 721066479:
                return GetLeftBoundary();
            case 758795016:
                return HasOpenNode();
            case 957439101:
                return SetRevision(StringOps.ToInt(args[0]));
            case 970027768:
                return IntersectsWith((ChartNode)args[0], (double)StringOps.ToDouble(args[1]), (double)StringOps.ToDouble(args[2]));
            case 663830739:
                return SetLayout((RouteGroup)args[0]);
            case 759849562:
                return GetHighlighted();
            case 759000214:
                return ResolveSegment((IntervalNode)args[0], (IntervalNode)args[1], (TrajectoryMerger)args[2]);
            case 731698888:
                return GetRightEdge();
            case 890243758:
                return GetPositionDelta();
            case 694900079:
                return GetFirstEntry();
            case 680906487:
                return HasPressedMarks();
            case 688001040:
                return HasFirstMarks();
            case 653601899:
                return GetLeftGap();
            case 1695393410:
                return StringOps.InvokeMember(this, name, args);
            case 2039004783:
                TakeSnapshot();
                return null;
            case 1969050982:
                SetSecondaryRange(args[0]);
                return null;
            case 1240046114:
                return HasGap();
            case 1845713859:
                return HasSingleOpenNode();
            case 1984692446:
                // args.Length guards the optional flag, so a one-argument call passes null for it.
                MergeInto((ChartNode)args[0], OptionalValue<object>.FromObjectAs<bool>(args.Length > 1 ? args[1] : null));
                return null;
            case 1951225733:
                MergeFrom((ChartNode)args[0]);
                return null;
            case 1560061774:
                return GetExtentStart();
            case 2081071746:
                AddBar((LabelGroup)args[0]);
                return null;
            case 1648878524:
                return GetRightClearance();
            case 1159620950:
                SetStateForGroup(StringOps.ToInt(args[0]), StringOps.ToBool(args[1]));
                return null;
            case 1809856436:
                return SetDisplayText(StringOps.ToStringValue(args[0]));
            case 1710896087:
                return SetLabel(StringOps.ToStringValue(args[0]));
            case 1111882359:
                return ComputePosition();
            case 1544085258:
                return SetMinSpacing((double)StringOps.ToDouble(args[0]));
            case 1638803762:
                RemoveEmptyNodes();
                return null;
            case 1455268508:
                return SetExtent((double)StringOps.ToDouble(args[0]));
            case 1787163979:
                return GetMinSpacing();
            case 1899215742:
                return GetMaxExtent();
            case 1312484419:
                return SetNextOffset((double)StringOps.ToDouble(args[0]));
            case 1791266837:
                return SetBackSpan((double)StringOps.ToDouble(args[0]));
            case 1033572968:
                return SetSpacing((double)StringOps.ToDouble(args[0]));
            case 1733895412:
                return GetSpacing();
            case 1904982479:
                return GetNextOffset();
            case 1319038251:
                return SetWeight(StringOps.ToInt(args[0]));
            case 1911536311:
                return GetWeight();
            case 2139132770:
                return SetIsCollapsed(StringOps.ToBool(args[0]));
            case 2062080494:
                return GetMarkedRanges();
            case 1568964222:
                return HasSingleNodeFlag();
            case 1586449425:
                return IsAnchored();
            case 1657761545:
                return GetRevision();
            case 1756383582:
                AddNode((WordBox)args[0]);
                return null;
            case 1999915571:
                CopyFromNode((WordBox)args[0]);
                return null;
            case 1214452573:
                return Duplicate();
            case 1076769198:
                return GetParentTrack();
            case 1653300935:
                return GetLayout();
            case 1217330843:
                return GetLeftEdge();
            case 1048475143:
                return GetFirstItem();
            case 1546167535:
                return GetLastNode();
            case 1913691991:
                return GetFirstNode();
            case 2029105248:
                return GetLastBar();
            case 2109326188:
                return ComputeExtentRange();
            default:
                return base.Invoke(name, id, args);
        }
    }

    /// <summary>
    /// Adds this class's member names, decoded from MemberNameIds, then passes the list on to the
    /// base class.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        foreach (int id in MemberNameIds)
        {
            names.Add(StringDecoder2.GetString(id));
        }
        base.SetHandler(names);
    }

    /// <summary>
    /// Returns the same text as ToDetailString.
    /// </summary>
    public override string ToString()
    {
        return ToDetailString();
    }
}
