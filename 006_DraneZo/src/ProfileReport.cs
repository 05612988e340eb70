using System;

/// <summary>
/// Builds the markup for one sheet: its rows, merged ranges, shared text references and column
/// widths. Groups are rows, and their stops are cells.
/// </summary>
internal sealed class ProfileReport : PropertyValue
{
    public static object CachedTemplate;
    public DynamicArray<object> Entries;
    public DynamicArray<object> Pages;
    public ElementBridge Stats;
    internal int GroupCounter;
    internal string Label;
    public bool Verbose;
    public TrackReport Sink;
    public ScriptContext4 Context;
    public double Scale;

    /// <summary>
    /// Builds a fixed three-level nested map once per type. Each level holds only the level below
    /// it, and the innermost holds a single null slot.
    /// </summary>
    static ProfileReport()
    {
        object outer = null;
        object inner = new DynamicObjectMap(new int[] { 1227366988 }, new object[1], new int[0], new double[0]);
        outer = new DynamicObjectMap(new int[] { 1830869467 }, new object[] { inner }, new int[0], new double[0]);
        CachedTemplate = new DynamicObjectMap(new int[] { 9342585 }, new object[] { outer }, new int[0], new double[0]);
    }

    public ProfileReport(ScriptContext4 document)
        : base(default(Handle3))
    {
        Initialize(this, document);
    }

    /// <summary>
    /// Sets up a report for the given document. The document must not be null because Verbose reads
    /// from it. Entries is created before ResetValue, so that call cannot discard it. Pages is left
    /// unset here and has to be assigned before BuildSummary or Record is used.
    /// </summary>
    protected static void Initialize(ProfileReport report, ScriptContext4 document)
    {
        report.Scale = 0.1519;
        report.Entries = new DynamicArray<object>();
        PropertyValue.ResetValue(report);
        // Starts at 1 rather than 0, so after n calls to AddGroup the counter reads n + 1.
        report.GroupCounter = 1;
        report.Verbose = document.IsStrict();
        report.Sink = null;
        report.Context = document;
    }

    /// <summary>
    /// Formats a merged range between two columns, both on row nPages + 1. The row is 1-based while
    /// nPages is 0-based, so nPages 0 gives row 1.
    /// </summary>
    public static string FormatRange(int open, int close, int nPages)
    {
        string text = StringOps.Concat(StringDecoder2.GetString(1579359450), ChartNode.ColumnName(open));
        string text2 = StringOps.Concat(StringOps.Concat(text, StringOps.ToText(nPages + 1)), StringDecoder2.GetString(1580706436));
        string text3 = StringOps.Concat(StringOps.Concat(StringOps.Concat(text2, ChartNode.ColumnName(close)), StringOps.ToText(nPages + 1)), StringDecoder2.GetString(1579440918));
        return text3;
    }

    /// <summary>
    /// Rounds up to a whole number, for example 12.2 becomes 13. The dpi argument is ignored.
    /// Values above int range overflow in the cast.
    /// </summary>
    public static double RoundUp(double inches, OptionalValue<int> dpi = default(OptionalValue<int>))
    {
        return (double)(int)Math.Ceiling(inches);
    }

    /// <summary>
    /// Writes one row: a header with its 1-based row number and extra span, one item per stop, then
    /// the closing markup. The item index passed to FormatItem counts stops from 0.
    /// </summary>
    public static string FormatGroup(RouteGroup page, int pageNumber, ScriptContext4 document)
    {
        string text = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579359459), StringOps.ToText(pageNumber + 1)), StringDecoder2.GetString(1579359472)), StringOps.ToText(page.ComputeExtraSpan())), StringDecoder2.GetString(1579359392));
        int num = 0;
        int num2 = 0;
        DynamicArray<object> stops = page.GetStops();
        for (; num2 < stops.Count; num2++)
        {
            ChartNode node = (ChartNode)stops[num2];
            text = StringOps.Concat(text, FormatItem(node, document, num, pageNumber));
            num++;
        }
        text = StringOps.Concat(text, StringDecoder2.GetString(1579360074));
        return text;
    }

    /// <summary>
    /// Writes one cell at column item.Level and 1-based row pageNo + 1. A SlotA of -1 selects the
    /// fixed text instead of an index. A cell with no Source is referenced by its index in the
    /// document, so it must be findable there.
    /// </summary>
    public static string FormatItem(ChartNode item, ScriptContext4 document, int itemNo, int pageNo)
    {
        string text = StringOps.Concat(ChartNode.ColumnName(item.Level), StringOps.ToText(pageNo + 1));
        string text2 = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579360089), text), StringDecoder2.GetString(1580700880));
        if (item.SlotA == -1)
        {
            text2 = StringOps.Concat(text2, StringDecoder2.GetString(1579360108));
        }
        else
        {
            text2 = StringOps.Concat(text2, StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579360099), StringOps.ToText(item.SlotA)), StringDecoder2.GetString(1580700880)));
        }
        if (item.Source != null)
        {
            string text3 = item.Source.Name;
            text2 = StringOps.Concat(text2, StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579360116), text3), StringDecoder2.GetString(1579360009)));
        }
        else
        {
            text2 = StringOps.Concat(text2, StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579360030), StringOps.ToText(document.FindIndex(item))), StringDecoder2.GetString(1579360009)));
        }
        return text2;
    }

    /// <summary>
    /// Returns the one Alternate string that all words of the cell share. Words without an
    /// Alternate are skipped. It returns null if no word has one or if two differ. Strings are
    /// compared by value, not by reference.
    /// </summary>
    public string GetSharedName(ChartNode it)
    {
        string text = null;
        int i = 0;
        DynamicArray<object> words = it.Words;
        while (i < words.Count)
        {
            WordBox box = (WordBox)words[i];
            i++;
            if (box.Alternate == null)
            {
                continue;
            }
            if (text == null)
            {
                text = box.Alternate;
            }
            else if (text != box.Alternate)
            {
                return null;
            }
        }
        return text;
    }

    /// <summary>
    /// Formats a reference from the cell id to a shared-name index.
    /// </summary>
    public string FormatKey(string id, int index)
    {
        string text = StringDecoder2.GetString(1579360041);
        string text2 = StringOps.Concat(StringOps.Concat(text, id), StringDecoder2.GetString(1579360054));
        string text3 = StringOps.Concat(StringOps.Concat(text2, StringOps.ToText(index)), StringDecoder2.GetString(1579440918));
        return text3;
    }

    /// <summary>
    /// Creates the stats object on first use, so callers never see null here.
    /// </summary>
    public ElementBridge GetStats()
    {
        if (Stats == null)
        {
            Stats = new ElementBridge();
        }
        return Stats;
    }

    public string GetReport()
    {
        return GetStats().BuildText();
    }

    public DynamicArray<object> AssignPages(DynamicArray<object> pageIndexes)
    {
        Pages = pageIndexes;
        return pageIndexes;
    }

    /// <summary>
    /// The first call logs the id, creates the sink over the current Pages and adds it to the
    /// document's sections. Later ids are not logged. Pages must be assigned before that first
    /// call.
    /// </summary>
    public void Record(int id, Glyph2 part)
    {
        if (Sink == null)
        {
            GetStats().LogValue(id);
            Sink = new TrackReport(Pages);
            Context.sections.Add(Sink);
        }
        // In verbose mode the part's Row is overwritten with its Column before the entry is added.
        if (Context.IsVerbose())
        {
            part.Row = part.Column;
        }
        Sink.AddEntry(part);
    }

    public void AddGroup(RouteGroup group)
    {
        Entries.Add(group);
        GroupCounter++;
    }

    public DynamicArray<object> GetGroups()
    {
        return Entries;
    }

    public int GetGroupCounter()
    {
        return GroupCounter;
    }

    /// <summary>
    /// Writes one width entry per page, 1-based, as a ceiling of Width * Scale * PointToPixel. For
    /// example, a width of 595 at scale 0.1519 gives 90.38 before the pixel factor. With no pages
    /// the result is empty. Pages must not be null.
    /// </summary>
    public string BuildSummary()
    {
        string text = string.Empty;
        if (Pages.Count > 0)
        {
            text = StringOps.Concat(text, StringDecoder2.GetString(1579360192));
            int i = 0;
            int count = Pages.Count;
            while (i < count)
            {
                int num = i++;
                text = StringOps.Concat(text, StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579360215), StringOps.ToText(num + 1)), StringDecoder2.GetString(1579360230)), StringOps.ToText(num + 1)), StringDecoder2.GetString(1579360244)), StringOps.ToText(RoundUp(((ArcSegment)Pages[num]).Width * Scale * PixelMath.PointToPixel, default(OptionalValue<int>)))), StringDecoder2.GetString(1579440918)));
            }
            text = StringOps.Concat(text, StringDecoder2.GetString(1579360132));
        }
        return text;
    }

    /// <summary>
    /// Writes the full sheet in several passes. Rows go to the first buffer, merged ranges to the
    /// second and shared-name references to the third. Then the merge and reference blocks are
    /// wrapped, the dimension label is set, and everything is joined in a fixed order. This fills
    /// lastValue and returns nothing.
    /// </summary>
    public override void Evaluate(ScriptContext4 document)
    {
        TextAccumulator stringBuilder = new TextAccumulator();
        TextAccumulator stringBuilder2 = new TextAccumulator();
        TextAccumulator stringBuilder3 = new TextAccumulator();
        int num = 0;
        string text = BuildSummary();
        int num2 = 0;
        int num3 = 0;
        DynamicArray<object> groups = GetGroups();
        while (num3 < groups.Count)
        {
            RouteGroup group = (RouteGroup)groups[num3];
            num3++;
            string text2 = FormatGroup(group, num2, document);
            stringBuilder.Builder.Append(TextEscaper.DescribeValue(text2));
            // The split runs before the stops are read, so the loop sees the group after
            // splitting.
            ChainMerger.TrySplit(group, Verbose, Pages);
            // Locked or hidden rows still emit their row markup, but contribute no merges or
            // shared-name references.
            if (!group.IsStartLocked && !SlideShowHost.isHidden)
            {
                // num4 is the 0-based column of each stop, advanced for every stop, including ones
                // that emit nothing.
                int num4 = 0;
                int num5 = 0;
                DynamicArray<object> stops = group.GetStops();
                while (num5 < stops.Count)
                {
                    ChartNode node = (ChartNode)stops[num5];
                    num5++;
                    // A stop of weight w spans columns num4 to num4 + w - 1. For example, a stop
                    // at column 2 with weight 3 covers columns 2 to 4. Group heads, single open
                    // nodes and stops of weight 1 are not merged.
                    if (!node.IsGroupHead && !node.HasSingleOpenNode() && node.GetWeight() > 1)
                    {
                        string text3 = FormatRange(num4, num4 + node.GetWeight() - 1, num2);
                        stringBuilder2.Builder.Append(TextEscaper.DescribeValue(text3));
                        num++;
                    }
                    string sharedName = GetSharedName(node);
                    if (sharedName != null)
                    {
                        string text4 = StringOps.Concat(ChartNode.ColumnName(num4), StringOps.ToText(num2 + 1));
                        // RegisterName gives the index of the shared string, and that index goes
                        // into the key.
                        string text5 = FormatKey(text4, GetStats().RegisterName(sharedName));
                        stringBuilder3.Builder.Append(TextEscaper.DescribeValue(text5));
                    }
                    num4++;
                }
            }
            num2++;
        }
        TextAccumulator stringBuilder4 = new TextAccumulator();
        // The merge block, with its count, is written only when at least one range exists.
        if (num > 0)
        {
            stringBuilder4.Builder.Append(StringDecoder2.GetString(1579360154));
            stringBuilder4.Builder.Append(TextEscaper.DescribeValue(num));
            stringBuilder4.Builder.Append(StringDecoder2.GetString(1580708027));
            stringBuilder4.Builder.Append(TextEscaper.DescribeValue(stringBuilder2));
            stringBuilder4.Builder.Append(StringDecoder2.GetString(1579360188));
        }
        if (stringBuilder3.Builder.Length > 0)
        {
            stringBuilder4.Builder.Append(StringDecoder2.GetString(1579359816));
            stringBuilder4.Builder.Append(TextEscaper.DescribeValue(stringBuilder3));
            stringBuilder4.Builder.Append(StringDecoder2.GetString(1579359829));
        }
        // The dimension label gets a range suffix ending at column 1, row num2, only when there
        // are groups. num2 is then the row count.
        Label = StringDecoder2.GetString(1579359841);
        if (Entries.Count > 0)
        {
            Label = StringOps.Concat(StringOps.Concat(StringOps.Concat(Label, StringDecoder2.GetString(1580706436)), ChartNode.ColumnName(1)), StringOps.ToText(num2));
        }
        base.lastValue = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579359864), StringDecoder2.GetString(1579368258)), StringDecoder2.GetString(1579356667)), StringDecoder2.GetString(1580718074)), StringDecoder2.GetString(1579398156)), StringDecoder2.GetString(1579398169)), StringDecoder2.GetString(1579359946)), Label), StringDecoder2.GetString(1579359922)), text), StringDecoder2.GetString(1579358659)), TextEscaper.DescribeValue(stringBuilder)), StringDecoder2.GetString(1579358701)), TextEscaper.DescribeValue(stringBuilder4)), StringDecoder2.GetString(1579358718));
        // The trailing block for tracked entries is appended only after Record has created the
        // sink.
        if (Sink != null)
        {
            base.lastValue = StringOps.Concat(base.lastValue, StringDecoder2.GetString(1579358275));
        }
        base.lastValue = StringOps.Concat(base.lastValue, StringDecoder2.GetString(1579358310));
    }

    /// <summary>
    /// Numeric writes for Scale and GroupCounter. GroupCounter takes v truncated toward zero.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int hash, double v, bool returnErrorIfFailed)
    {
        switch (hash)
        {
            case 1204094306:
                Scale = v;
                return v;
            case 1711229592:
                GroupCounter = (int)v;
                return v;
            default:
                return base.GetDoubleWithFlag(name, hash, v, returnErrorIfFailed);
        }
    }

    public override object SetMember(string name, int hash, object value, bool returnErrorIfFailed)
    {
        switch (hash)
        {
            case 1204094306:
                Scale = (double)StringOps.ToNumber(value);
                return value;
            case 571636042:
                Context = (ScriptContext4)value;
                return value;
            case 286293113:
                Sink = (TrackReport)value;
                return value;
            case 1084937405:
                // This key goes through AssignPages, while the other Pages key sets the field
                // directly. Both have the same effect on Pages.
                AssignPages((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value));
                return value;
            case 1956060598:
                Verbose = StringOps.ToBool(value);
                return value;
            case 353647462:
                Label = StringOps.ToText(value);
                return value;
            case 1711229592:
                GroupCounter = StringOps.ToInt(value);
                return value;
            case 719555986:
                Stats = (ElementBridge)value;
                return value;
            case 1935256797:
                Pages = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            case 1269757209:
                Entries = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            default:
                return base.SetMember(name, hash, value, returnErrorIfFailed);
        }
    }

    public override object GetFlags(string name, int hash, bool createAllowed, bool raiseErrorIfFailed, bool skipPrivateMembers)
    {
        switch (hash)
        {
            case 84021927:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358459), 84021927);
            case 286293113:
                return Sink;
            case 340223977:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358323), 340223977);
            case 454622881:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358209), 454622881);
            case 353647462:
                return Label;
            case 520614521:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579406685), 520614521);
            case 918963578:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
            case 848725741:
                return GetReport();
            case 571636042:
                return Context;
            case 589842553:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358337), 589842553);
            case 719555986:
                return Stats;
            case 1830869467:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579359250), 1830869467);
            case 1204094306:
                return Scale;
            case 1265217698:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358226), 1265217698);
            case 1360149472:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358243), 1360149472);
            case 1966253174:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358413), 1966253174);
            case 2006238779:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579358418), 2006238779);
            case 1956060598:
                return Verbose;
            case 1711229592:
                return GroupCounter;
            case 1935256797:
                return Pages;
            case 1269757209:
                return Entries;
            case 1928714674:
                return GetStats();
            default:
                return base.GetFlags(name, hash, createAllowed, raiseErrorIfFailed, skipPrivateMembers);
        }
    }

    public override double GetNumberWithFlags(string name, int hash, bool throwErrors, bool isCheck)
    {
        switch (hash)
        {
            case 1204094306:
                return Scale;
            case 1711229592:
                return GroupCounter;
            default:
                return base.GetNumberWithFlags(name, hash, throwErrors, isCheck);
        }
    }

    public override object Invoke(string name, int hash, object[] callArguments)
    {
        switch (hash)
        {
            case 84021927:
                return FormatKey(StringOps.ToText(callArguments[0]), StringOps.ToInt(callArguments[1]));
            case 340223977:
                return BuildSummary();
            case 454622881:
                return GetGroupCounter();
            case 520614521:
                AddGroup((RouteGroup)callArguments[0]);
                return null;
            case 589842553:
                return GetSharedName((ChartNode)callArguments[0]);
            case 1830869467:
                // This key is dispatched generically by name, not to a member of this class.
                return StringOps.CallMethod(this, name, callArguments);
            case 1265217698:
                return GetGroups();
            case 918963578:
                Record(StringOps.ToInt(callArguments[0]), (Glyph2)callArguments[1]);
                return null;
            case 1360149472:
                return AssignPages((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)callArguments[0]));
            case 1966253174:
                return GetReport();
            case 2006238779:
                return GetStats();
            default:
                return base.Invoke(name, hash, callArguments);
        }
    }

    public override void SetHandler(DynamicArray<string> targets)
    {
        targets.Add(StringDecoder2.GetString(1579358356));
        targets.Add(StringDecoder2.GetString(1579358375));
        targets.Add(StringDecoder2.GetString(1580231945));
        targets.Add(StringDecoder2.GetString(1579359048));
        targets.Add(StringDecoder2.GetString(1581235617));
        targets.Add(StringDecoder2.GetString(1579359062));
        targets.Add(StringDecoder2.GetString(1579359089));
        targets.Add(StringDecoder2.GetString(1580460870));
        targets.Add(StringDecoder2.GetString(1579358977));
        targets.Add(StringDecoder2.GetString(1580377041));
        targets.Add(StringDecoder2.GetString(1580449770));
        targets.Add(StringDecoder2.GetString(1579358994));
        base.SetHandler(targets);
    }
}
