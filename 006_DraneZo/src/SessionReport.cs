/*
 * Builds one text document from a list of blocks and a list of column measures. Blocks are added
 * through AddBlock, measures through SetMeasures, and change events through AddChange. Process
 * then renders column widths, one row per block with one cell per band, and a section of column
 * ranges and a section of labels, and stores the result in Text. Measures must be set before
 * Process or BuildMeasureSummary runs, because only the constructor path fills Blocks. The
 * hash-keyed get, set and invoke overrides expose the same fields and methods by name to the base
 * class's dynamic access.
 */
using System;

internal sealed class SessionReport : StringHolder
{
    /// <summary>
    /// Built once by the static constructor as three nested DataBuffers, each holding one int and
    /// one object; the innermost object is null.
    /// </summary>
    public static object DefaultTemplate;
    public ElementList3<object> Blocks;
    public ElementList3<object> Measures;
    public OptionSet2 Options;
    /// <summary>
    /// Starts at 1 in Initialize and rises by one per AddBlock, so unless it is set by field it
    /// equals the number of added blocks plus one.
    /// </summary>
    internal int blockCount;
    internal string dimension;
    public bool IsLinearized;
    /// <summary>
    /// Stays null until the first AddChange, which creates it and adds it to Context.Images;
    /// Process appends an extra fragment only when it is non-null.
    /// </summary>
    public FormNode2 ImageNode;
    public DocumentModel3 Context;
    public double Scale;

    static SessionReport()
    {
        object inner = new DataBuffer(new int[] { 1227366988 }, new object[] { null }, new int[0], new double[0]);
        object middle = new DataBuffer(new int[] { 1830869467 }, new object[] { inner }, new int[0], new double[0]);
        DefaultTemplate = new DataBuffer(new int[] { 9342585 }, new object[] { middle }, new int[0], new double[0]);
    }

    public SessionReport(DocumentModel3 model) : base(BaseArgs.Empty)
    {
        Initialize(this, model);
    }

    protected static void Initialize(SessionReport instance, DocumentModel3 model)
    {
        // Default factor applied to every measure width in BuildMeasureSummary; it can be replaced
        // through either field setter.
        instance.Scale = 0.1519;
        instance.Blocks = new ElementList3<object>();
        // Measures is not set here, so SetMeasures or a field set must come before Process.
        StringHolder.ClearText(instance);
        instance.blockCount = 1;
        instance.IsLinearized = model.GetIsLinearized();
        instance.ImageNode = null;
        instance.Context = model;
    }

    /// <summary>
    /// Builds the text for a range that spans columns on one row.
    /// </summary>
    public static string FormatRange(int startColumn, int endColumn, int row)
    {
        // Row numbers in the text are one-based, so row 0 is written as 1; startColumn 0,
        // endColumn 2, row 0 yields ColumnLabel(0) with 1, then ColumnLabel(2) with 1.
        string result = ValueConverter2.Concat(StringTable5.Lookup(-843937118), PriceBand.ColumnLabel(startColumn));
        result = ValueConverter2.Concat(ValueConverter2.Concat(result, ValueConverter2.ToText(row + 1)), StringTable5.Lookup(-844756051));
        result = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(result, PriceBand.ColumnLabel(endColumn)), ValueConverter2.ToText(row + 1)), StringTable5.Lookup(-843720722));
        return result;
    }

    public static double RoundUp(double value, Tolerance<int> tolerance)
    {
        // The ceiling is cast to int and widened back to double, so 15.19 becomes 16.
        return (int)Math.Ceiling(value);
    }

    /// <summary>
    /// Builds the text for one block and all of its cells.
    /// </summary>
    public static string FormatBlock(BindingInfo block, int row, DocumentModel3 model)
    {
        // Opens the row with its one-based row number and the block's display height; the closing
        // fragment is added after all cells.
        string result = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843937093), ValueConverter2.ToText(row + 1)), StringTable5.Lookup(-843936948)), ValueConverter2.ToText(block.GetDisplayHeight())), StringTable5.Lookup(-843936900));
        int column = 0;
        ElementList3<object> bands = block.GetBands();
        int index = 0;
        while (index < bands.Count)
        {
            PriceBand band = (PriceBand)bands[index];
            index++;
            // Cells are written in band order, and each cell's label comes from the band's own
            // Ordinal inside FormatSegment.
            result = ValueConverter2.Concat(result, FormatSegment(band, model, column, row));
            column++;
        }
        result = ValueConverter2.Concat(result, StringTable5.Lookup(-843937006));
        return result;
    }

    /// <summary>
    /// Builds the text for a single cell.
    /// </summary>
    public static string FormatSegment(PriceBand band, DocumentModel3 model, int column, int row)
    {
        // The cell reference pairs the band's column label with the one-based row, for example
        // Ordinal 0 on row 0 gives ColumnLabel(0) followed by 1.
        string cell = ValueConverter2.Concat(PriceBand.ColumnLabel(band.Ordinal), ValueConverter2.ToText(row + 1));
        string result = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936987), cell), StringTable5.Lookup(-844745277));
        // A ValueIndex of -1 takes a fixed fragment with no value; any other index is written into
        // the cell text.
        if (band.ValueIndex == -1)
        {
            result = ValueConverter2.Concat(result, StringTable5.Lookup(-843936984));
        }
        else
        {
            result = ValueConverter2.Concat(result, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936965), ValueConverter2.ToText(band.ValueIndex)), StringTable5.Lookup(-844745277)));
        }
        // An attached Style is referred to by its Id; without one, the model is asked for a style
        // index for the band.
        if (band.Style != null)
        {
            result = ValueConverter2.Concat(result, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936832), band.Style.Id), StringTable5.Lookup(-843936811)));
        }
        else
        {
            result = ValueConverter2.Concat(result, ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936794), ValueConverter2.ToText(model.GetStyleIndex(band))), StringTable5.Lookup(-843936811)));
        }
        return result;
    }

    /// <summary>
    /// Returns the tag shared by all tagged segments of the band, or null when they differ.
    /// </summary>
    public string FindCommonValue(PriceBand band)
    {
        // Segments whose Tag is null are ignored, so a band whose children carry no tags, or has
        // no children, returns null as well.
        string common = null;
        int index = 0;
        ElementList3<object> children = band.Children;
        while (index < children.Count)
        {
            SegmentNode segment = (SegmentNode)children[index];
            index++;
            if (segment.Tag != null)
            {
                if (common == null)
                {
                    common = segment.Tag;
                }
                else if (common != segment.Tag)
                {
                    // The first tagged segment that differs from the first tag seen stops the walk
                    // at once.
                    return null;
                }
            }
        }
        return common;
    }

    public string FormatLabel(string cell, int index)
    {
        // Wraps the cell reference and the numeric index between fixed fragments; Process passes
        // the index from Options for a band's common tag.
        string result = ValueConverter2.Concat(ValueConverter2.Concat(StringTable5.Lookup(-843936779), cell), StringTable5.Lookup(-843936882));
        result = ValueConverter2.Concat(ValueConverter2.Concat(result, ValueConverter2.ToText(index)), StringTable5.Lookup(-843720722));
        return result;
    }

    public OptionSet2 GetOrCreateOptions()
    {
        // Options is created lazily here, so any caller of GetOptionsId, Process labels, or the
        // GetField hashes that call this method creates it as a side effect.
        if (Options == null)
        {
            Options = new OptionSet2();
        }
        return Options;
    }

    public string GetOptionsId()
    {
        return GetOrCreateOptions().GetId();
    }

    public ElementList3<object> SetMeasures(ElementList3<object> measures)
    {
        Measures = measures;
        return measures;
    }

    public void AddChange(int count, ChangeEvent change)
    {
        // The image node is created only once; the first call also prepares Options with the given
        // count and builds the node from the current Measures, so SetMeasures should precede the
        // first change.
        if (ImageNode == null)
        {
            GetOrCreateOptions().Prepare(count);
            ImageNode = new FormNode2(Measures);
            Context.Images.Add(ImageNode);
        }
        // When the context is compressed, the change is reset to its original value before it is
        // recorded.
        if (Context.GetIsCompressed())
        {
            change.Current = change.Original;
        }
        ImageNode.AddChange(change);
    }

    public void AddBlock(BindingInfo block)
    {
        Blocks.Add(block);
        blockCount++;
    }

    public ElementList3<object> GetBlocks()
    {
        return Blocks;
    }

    public int GetBlockCount()
    {
        return blockCount;
    }

    /// <summary>
    /// Builds the column width section from the measures.
    /// </summary>
    public string BuildMeasureSummary()
    {
        string result = string.Empty;
        // With no measures the section is empty and Process inserts an empty string in its place.
        if (Measures.Count > 0)
        {
            result = ValueConverter2.Concat(result, StringTable5.Lookup(-843936868));
            int count = Measures.Count;
            for (int index = 0; index < count; index++)
            {
                // Width is scaled by Scale and the pixel factor and then rounded up; a width of
                // 100 at the default Scale 0.1519 gives 15.19 before the pixel factor is applied.
                double width = RoundUp(((BoundingBox5)Measures[index]).Width * Scale * DoubleComparer.PixelsPerPoint, default(Tolerance<int>));
                // The one-based index is written twice, once for each end of the column range the
                // entry covers.
                string entry = ValueConverter2.Concat(StringTable5.Lookup(-843936849), ValueConverter2.ToText(index + 1));
                entry = ValueConverter2.Concat(ValueConverter2.Concat(entry, StringTable5.Lookup(-843936834)), ValueConverter2.ToText(index + 1));
                entry = ValueConverter2.Concat(ValueConverter2.Concat(entry, StringTable5.Lookup(-843934656)), ValueConverter2.ToText(width));
                entry = ValueConverter2.Concat(entry, StringTable5.Lookup(-843720722));
                result = ValueConverter2.Concat(result, entry);
            }
            result = ValueConverter2.Concat(result, StringTable5.Lookup(-843934640));
        }
        return result;
    }

    public override void Process(DocumentModel3 model)
    {
        TextBuilderWrapper rows = new TextBuilderWrapper();
        TextBuilderWrapper merges = new TextBuilderWrapper();
        TextBuilderWrapper labels = new TextBuilderWrapper();
        int mergeCount = 0;
        // Measures are summarized first; the summary is only inserted into the final text after
        // all rows are built.
        string measures = BuildMeasureSummary();
        int row = 0;
        ElementList3<object> blocks = GetBlocks();
        int blockIndex = 0;
        while (blockIndex < blocks.Count)
        {
            BindingInfo block = (BindingInfo)blocks[blockIndex];
            blockIndex++;
            // The row text is built from the block before RowLayout.Arrange runs, while the range
            // and label pass below reads the bands after arrangement.
            string blockText = FormatBlock(block, row, model);
            rows.Builder.Append(ObjectFormatter.Format(blockText));
            RowLayout.Arrange(block, IsLinearized, Measures);
            // Skipped blocks still produce a row but contribute no ranges or labels; a debug flag
            // can also turn the pass off for every block.
            if (!block.IsSkipped && !DebugFlags.SuppressMerges)
            {
                int column = 0;
                ElementList3<object> bands = block.GetBands();
                int bandIndex = 0;
                while (bandIndex < bands.Count)
                {
                    PriceBand band = (PriceBand)bands[bandIndex];
                    bandIndex++;
                    // A band that is not flat, is not a single flagged entry and has a level above
                    // 1 covers level columns starting at its own; column 2 with level 3 gives a
                    // range from column 2 to column 4.
                    if (!band.IsFlat && !band.HasSingleFlaggedEntry() && band.GetLevel() > 1)
                    {
                        string range = FormatRange(column, column + band.GetLevel() - 1, row);
                        merges.Builder.Append(ObjectFormatter.Format(range));
                        mergeCount++;
                    }
                    string common = FindCommonValue(band);
                    if (common != null)
                    {
                        string cell = ValueConverter2.Concat(PriceBand.ColumnLabel(column), ValueConverter2.ToText(row + 1));
                        // Looking up the tag's index goes through GetOrCreateOptions, so labels
                        // can create Options here.
                        string label = FormatLabel(cell, GetOrCreateOptions().GetIndex(common));
                        labels.Builder.Append(ObjectFormatter.Format(label));
                    }
                    column++;
                }
            }
            // Row advances once per block whether or not the block was skipped, so after the loop
            // it equals the number of blocks.
            row++;
        }

        TextBuilderWrapper extras = new TextBuilderWrapper();
        // The ranges section, with its count, is written only when at least one range exists, and
        // the labels section only when some label text was appended.
        if (mergeCount > 0)
        {
            extras.Builder.Append(StringTable5.Lookup(-843934622));
            extras.Builder.Append(ObjectFormatter.Format(mergeCount));
            extras.Builder.Append(StringTable5.Lookup(-844754352));
            extras.Builder.Append(ObjectFormatter.Format(merges));
            extras.Builder.Append(StringTable5.Lookup(-843934600));
        }
        if (labels.Builder.Length > 0)
        {
            extras.Builder.Append(StringTable5.Lookup(-843934700));
            extras.Builder.Append(ObjectFormatter.Format(labels));
            extras.Builder.Append(StringTable5.Lookup(-843934687));
        }

        dimension = StringTable5.Lookup(-843934659);
        if (Blocks.Count > 0)
        {
            // With any blocks, the dimension extends to ColumnLabel(1) on the last one-based row,
            // which equals row after the loop; with none it keeps its fixed default.
            dimension = ValueConverter2.Concat(ValueConverter2.Concat(ValueConverter2.Concat(dimension, StringTable5.Lookup(-844756051)), PriceBand.ColumnLabel(1)), ValueConverter2.ToText(row));
        }

        string text = ValueConverter2.Concat(StringTable5.Lookup(-843934524), StringTable5.Lookup(-843945190));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843936189));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-844728615));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843717944));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843717915));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843934574));
        text = ValueConverter2.Concat(text, dimension);
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843934454));
        text = ValueConverter2.Concat(text, measures);
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843934309));
        text = ValueConverter2.Concat(text, ObjectFormatter.Format(rows));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843934295));
        text = ValueConverter2.Concat(text, ObjectFormatter.Format(extras));
        text = ValueConverter2.Concat(text, StringTable5.Lookup(-843934138));
        // Text is replaced, not appended to, so calling Process again rebuilds it from the current
        // blocks.
        Text = text;

        if (ImageNode != null)
        {
            Text = ValueConverter2.Concat(Text, StringTable5.Lookup(-843934181));
        }
        Text = ValueConverter2.Concat(Text, StringTable5.Lookup(-843934146));
    }

    public override double SetNumberField(string field, int hash, double value, bool handleProperties)
    {
        // Only Scale and blockCount are numeric fields here; blockCount is truncated to int, and
        // any other hash falls back to the base class.
        switch (hash)
        {
            case 1204094306:
                Scale = value;
                return value;
            case 1711229592:
                blockCount = (int)value;
                return value;
            default:
                return base.SetNumberField(field, hash, value, handleProperties);
        }
    }

    public override object SetField(string field, int hash, object value, bool handleProperties)
    {
        switch (hash)
        {
            // Each case casts or converts the value to the field's type; Measures can be written
            // through two different hashes, one of them going through SetMeasures.
            case 286293113:
                ImageNode = (FormNode2)value;
                return value;
            case 353647462:
                dimension = ValueConverter2.ToText(value);
                return value;
            case 571636042:
                Context = (DocumentModel3)value;
                return value;
            case 719555986:
                Options = (OptionSet2)value;
                return value;
            case 1084937405:
                SetMeasures((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value));
                return value;
            case 1204094306:
                Scale = ValueConverter2.ToDouble(value);
                return value;
            case 1269757209:
                Blocks = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 1711229592:
                blockCount = ValueConverter2.ToInt(value);
                return value;
            case 1935256797:
                Measures = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
                return value;
            case 1956060598:
                IsLinearized = ValueConverter2.ToBool(value);
                return value;
            default:
                return base.SetField(field, hash, value, handleProperties);
        }
    }

    public override object GetField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
    {
        // The hashes that return a PropertyAccessor are the same hashes InvokeMethod handles, so
        // reading a method's name yields an accessor bound to this instance.
        switch (hash)
        {
            case 84021927:
                return new PropertyAccessor(this, StringTable5.Lookup(-843933885), 84021927);
            case 286293113:
                return ImageNode;
            case 340223977:
                return new PropertyAccessor(this, StringTable5.Lookup(-843934005), 340223977);
            case 353647462:
                return dimension;
            case 454622881:
                return new PropertyAccessor(this, StringTable5.Lookup(-843933987), 454622881);
            case 520614521:
                return new PropertyAccessor(this, StringTable5.Lookup(-843955943), 520614521);
            case 571636042:
                return Context;
            case 589842553:
                return new PropertyAccessor(this, StringTable5.Lookup(-843933859), 589842553);
            case 719555986:
                return Options;
            case 848725741:
                // Reading this hash, or the one that returns GetOrCreateOptions, creates Options
                // if it does not yet exist.
                return GetOptionsId();
            case 918963578:
                return new PropertyAccessor(this, StringTable5.Lookup(-843739483), 918963578);
            case 1204094306:
                return Scale;
            case 1265217698:
                return new PropertyAccessor(this, StringTable5.Lookup(-843933974), 1265217698);
            case 1269757209:
                return Blocks;
            case 1360149472:
                return new PropertyAccessor(this, StringTable5.Lookup(-843933957), 1360149472);
            case 1711229592:
                return blockCount;
            case 1830869467:
                return new PropertyAccessor(this, StringTable5.Lookup(-843937046), 1830869467);
            case 1928714674:
                return GetOrCreateOptions();
            case 1935256797:
                return Measures;
            case 1956060598:
                return IsLinearized;
            case 1966253174:
                return new PropertyAccessor(this, StringTable5.Lookup(-843934071), 1966253174);
            case 2006238779:
                return new PropertyAccessor(this, StringTable5.Lookup(-843934038), 2006238779);
            default:
                return base.GetField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }

    public override double GetNumberField(string field, int hash, bool throwErrors, bool handleProperties)
    {
        switch (hash)
        {
            case 1204094306:
                return Scale;
            case 1711229592:
                return blockCount;
            default:
                return base.GetNumberField(field, hash, throwErrors, handleProperties);
        }
    }

    public override object InvokeMethod(string field, int hash, object[] args)
    {
        switch (hash)
        {
            case 84021927:
                return FormatLabel(ValueConverter2.ToText(args[0]), ValueConverter2.ToInt(args[1]));
            case 340223977:
                return BuildMeasureSummary();
            case 454622881:
                return GetBlockCount();
            case 520614521:
                AddBlock((BindingInfo)args[0]);
                return null;
            case 589842553:
                return FindCommonValue((PriceBand)args[0]);
            case 918963578:
                AddChange(ValueConverter2.ToInt(args[0]), (ChangeEvent)args[1]);
                return null;
            case 1265217698:
                return GetBlocks();
            case 1360149472:
                return SetMeasures((ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)args[0]));
            case 1830869467:
                // This hash is passed on to ValueConverter2.CallField with the field name and
                // arguments instead of calling a member here.
                return ValueConverter2.CallField(this, field, args);
            case 1966253174:
                return GetOptionsId();
            case 2006238779:
                return GetOrCreateOptions();
            default:
                return base.InvokeMethod(field, hash, args);
        }
    }

    public override void ListProperties(ElementList3<string> names)
    {
        // Adds twelve names, then lets the base class add its own.
        names.Add(StringTable5.Lookup(-843933856));
        names.Add(StringTable5.Lookup(-843933825));
        names.Add(StringTable5.Lookup(-845035902));
        names.Add(StringTable5.Lookup(-843933932));
        names.Add(StringTable5.Lookup(-844228809));
        names.Add(StringTable5.Lookup(-843933906));
        names.Add(StringTable5.Lookup(-843933747));
        names.Add(StringTable5.Lookup(-845001494));
        names.Add(StringTable5.Lookup(-843933731));
        names.Add(StringTable5.Lookup(-844954334));
        names.Add(StringTable5.Lookup(-845016725));
        names.Add(StringTable5.Lookup(-843933718));
        base.ListProperties(names);
    }
}
