/*
 * Builds a text document by appending decoded fragments and numbers scaled by 20 to the Writer
 * buffer, then wraps that body in RenderAll with a preamble and a closing fragment. The Write
 * methods share three pieces of state: the Writer, the Indentation counter that tile and glyph
 * markup consume and decrement, and the Resolver, whose symbol ids go into header, footer and
 * glyph markup. WriteHeaderFooter builds its block once into SubWriter and reuses it on every
 * later call. The overrides at the end expose fields and methods by numeric id: one id names the
 * same member in the get, set and invoke paths, and each method id in GetFlags has a matching case
 * in Invoke.
 */
using System;

internal sealed partial class PagerRenderer : DynamicMemberBase
{
    /// <summary>
    /// Ids of the fragments that RenderAll joins in array order ahead of the body, so reordering
    /// entries reorders the output.
    /// </summary>
    private static readonly int[] PreambleIds =
    {
        1579398407, 1579398597, 1579398635, 1579398562, 1579398223, 1579398156, 1579398169,
        1579398363, 1580718074, 1579398295, 1579398305, 1579399008, 1580275705, 1579398951,
        1580275290, 1579398960, 1580726898, 1579399052, 1579399064, 1579398749, 1579398761,
        1579398674, 1579398712, 1579398907, 1579398791, 1579397471, 1579397483, 1579397409,
        1579397581, 1579397622, 1579397506, 1579397210, 1580272275, 1579397220, 1579397145
    };

    /// <summary>
    /// Glyphs without a source, recorded by WriteGlyph in call order.
    /// </summary>
    public DynamicArray<object> Attributes;
    /// <summary>
    /// Registry that WriteHeaderFooter and WriteGlyph register keys with; WriteGlyph puts the int
    /// it returns into the glyph markup.
    /// </summary>
    public MetricRegistry Resolver;
    public TextFormatter4 Preferences;
    /// <summary>
    /// Slot numbers added by the title branch of WriteHeaderFooter, in order 1, then 2 if headers
    /// are shown, then the footer index.
    /// </summary>
    public DynamicArray<int> SlotIds;
    /// <summary>
    /// Slot numbers added by the legend branch of WriteHeaderFooter, numbered the same way as
    /// SlotIds.
    /// </summary>
    public DynamicArray<int> OtherSlotIds;
    public string CachedText;
    /// <summary>
    /// Null until the first WriteHeaderFooter call builds it; later calls append it again without
    /// rebuilding.
    /// </summary>
    public TextAccumulator SubWriter;
    /// <summary>
    /// Descending counter passed into tile and glyph markup, so each of those items gets a distinct
    /// value.
    /// </summary>
    public int Indentation;
    /// <summary>
    /// Main body buffer that every Write method appends to and RenderAll reads without clearing, so
    /// RenderAll can be called more than once.
    /// </summary>
    public TextAccumulator Writer;
    /// <summary>
    /// Set by WriteNode when a node reports an open node and cleared by WriteSummary.
    /// </summary>
    public bool IsDirty;

    public PagerRenderer()
    {
        IsDirty = false;
        // Starting value of the counter: the first tile or glyph uses this value, the next uses
        // one less, and so on.
        Indentation = 251657216;
        SubWriter = null;
        CachedText = null;
        Attributes = new DynamicArray<object>();
        Writer = new TextAccumulator();
        Resolver = new MetricRegistry();
        Preferences = new TextFormatter4();
        SlotIds = new DynamicArray<int>();
        OtherSlotIds = new DynamicArray<int>();
    }

    public static string ResolveLabel(DisplaySettings settings)
    {
        // Default text, replaced by FormatLabel's result only when the label differs from the
        // compared string.
        var result = StringDecoder2.GetString(1580722351);
        if (settings.Label != StringDecoder2.GetString(1579437366))
        {
            result = settings.FormatLabel();
        }
        return result;
    }

    public static int ToTwips(double px)
    {
        // Scales by 20 and by the conversion factor, then rounds up, so any fractional product
        // goes to the next integer: 40.1 gives 41, and -40.5 gives -40 because Ceiling rounds
        // toward positive infinity.
        int num = (int)Math.Ceiling(px * 20 * PixelMath.PointToPixel);
        return num;
    }

    public string SetText(object value)
    {
        // Caches the converted text so GetText, and the dynamic getter for the same id, return it
        // without converting again.
        this.CachedText = StringOps.ToText(value);
        return this.CachedText;
    }

    public string GetText()
    {
        return this.CachedText;
    }

    public void WriteSectionLayout(Dimensions2 layout, ComponentState state)
    {
        // The opening fragment is written only for layouts that are not nested, and the closing
        // fragment at the end of the method follows the same rule.
        if (!layout.IsNested)
        {
            this.Writer.Builder.Append(StringDecoder2.GetString(1579395459));
        }

        this.Writer.Builder.Append(StringDecoder2.GetString(1579395500));
        // Column fragments appear only for two or more columns; spacing is scaled by 20 and
        // rounded half away from zero, so 0.125 gives 2.5, then 3.
        if (layout.ColumnCount > 1)
        {
            this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579395519), StringOps.ToText(layout.ColumnCount))));
            this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579395141), StringOps.ToText(MathUtil2.RoundHalfAway(layout.ColumnSpacing * 20))), StringDecoder2.GetString(1579440918))));
        }

        this.Writer.Builder.Append(StringDecoder2.GetString(1579395159));
        var high = string.Empty;
        // Left empty unless Offset exceeds Extent, so in the usual case nothing is inserted into
        // the middle of the extent fragment below.
        if (layout.Offset > layout.Extent)
        {
            high = StringDecoder2.GetString(1579395184);
        }

        // The offset is shifted by one before scaling: Offset 2 gives (2 + 1) * 20 - 2 = 58.
        this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579395092), StringOps.ToText(MathUtil2.RoundHalfAway((layout.Offset + 1) * 20 - 2)))));
        // The extent is scaled with a fixed addition, so Extent 3 gives 3 * 20 + 6 = 66, followed
        // by the optional high suffix.
        this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579395104), StringOps.ToText(MathUtil2.RoundHalfAway(layout.Extent * 20 + 6))), StringDecoder2.GetString(1580700880)), high), StringDecoder2.GetString(1580690398))));
        // Width, depth, spacing and height come from the layout's getters, and each is scaled by
        // 20 and rounded the same way.
        this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579395126), StringOps.ToText(MathUtil2.RoundHalfAway(layout.GetWidth() * 20)))));
        this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579395295), StringOps.ToText(MathUtil2.RoundHalfAway(layout.GetDepth() * 20)))));
        this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringDecoder2.GetString(1579395305), StringOps.ToText(MathUtil2.RoundHalfAway(layout.GetSpacing() * 20)))));
        this.Writer.Builder.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579395322), StringOps.ToText(MathUtil2.RoundHalfAway(layout.GetHeight() * 20))), StringDecoder2.GetString(1579440918))));
        this.Writer.Builder.Append(StringDecoder2.GetString(1579395205));
        if (!layout.IsNested)
        {
            this.Writer.Builder.Append(StringDecoder2.GetString(1579395223));
        }
    }

    public void WriteHeaderFooter(SettingsStore3 settings)
    {
        // After the first call the cached block is appended as it stands, so later settings are
        // ignored and no slot ids are added again.
        if (SubWriter != null)
        {
            this.Writer.Builder.Append(TextEscaper.DescribeValue(SubWriter));
            return;
        }

        this.SubWriter = new TextAccumulator();
        // Without titles, this branch adds nothing and leaves SlotIds unchanged.
        if (settings.ShowTitles)
        {
            this.SubWriter.Builder.Append(StringDecoder2.GetString(1579395234));
            this.SubWriter.Builder.Append(TextEscaper.DescribeValue(Resolver.RegisterSymbol(StringDecoder2.GetString(1579395950), StringDecoder2.GetString(1579395897), null)));
            this.SubWriter.Builder.Append(StringDecoder2.GetString(1579440918));
            this.SlotIds.Add(1);
            // The footer's slot number depends on whether a header slot was taken: 2 without
            // headers, 3 with them.
            var typeArgumentIndex = 2;
            if (settings.ShowHeaders)
            {
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579396043));
                this.SubWriter.Builder.Append(TextEscaper.DescribeValue(Resolver.RegisterSymbol(StringDecoder2.GetString(1579395950), StringDecoder2.GetString(1579396085), null)));
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579440918));
                this.SlotIds.Add(2);
                typeArgumentIndex = 3;
            }

            if (settings.ShowFooters)
            {
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579395975));
                // The footer key embeds its slot number. With headers off and footers on, SlotIds
                // ends as [1, 2]; with both on, it ends as [1, 2, 3].
                this.SubWriter.Builder.Append(TextEscaper.DescribeValue(Resolver.RegisterSymbol(StringDecoder2.GetString(1579395950), StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580671331), StringOps.ToText(typeArgumentIndex)), StringDecoder2.GetString(1580669796)), null)));
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579440918));
                this.SlotIds.Add(typeArgumentIndex);
            }
        }

        // The legend branch runs whether or not titles are shown, and the grid slot is numbered
        // the same way: 2 without borders, 3 with them.
        if (settings.ShowLegend)
        {
            this.SubWriter.Builder.Append(StringDecoder2.GetString(1579396022));
            this.SubWriter.Builder.Append(TextEscaper.DescribeValue(Resolver.RegisterSymbol(StringDecoder2.GetString(1579395682), StringDecoder2.GetString(1579395789), null)));
            this.SubWriter.Builder.Append(StringDecoder2.GetString(1579440918));
            this.OtherSlotIds.Add(1);
            var typeArgumentIndex = 2;
            if (settings.ShowBorders)
            {
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579395807));
                this.SubWriter.Builder.Append(TextEscaper.DescribeValue(Resolver.RegisterSymbol(StringDecoder2.GetString(1579395682), StringDecoder2.GetString(1579395721), null)));
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579440918));
                this.OtherSlotIds.Add(2);
                typeArgumentIndex = 3;
            }

            if (settings.ShowGrid)
            {
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579395739));
                this.SubWriter.Builder.Append(TextEscaper.DescribeValue(Resolver.RegisterSymbol(StringDecoder2.GetString(1579395682), StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580671350), StringOps.ToText(typeArgumentIndex)), StringDecoder2.GetString(1580669796)), null)));
                this.SubWriter.Builder.Append(StringDecoder2.GetString(1579440918));
                this.OtherSlotIds.Add(typeArgumentIndex);
            }
        }

        // The block is appended even when no option was set, in which case it is empty.
        this.Writer.Builder.Append(TextEscaper.DescribeValue(SubWriter));
    }

    public void WriteTile(PageLayout5 page)
    {
        // Passes fixed zeros along with the page's offset, extent and theme, and the current
        // counter value before it is decremented.
        this.Writer.Builder.Append(TextEscaper.DescribeValue(MarkupHelpers.BuildTileKey(0, 0, page.Offset, page.Extent, page.Theme, this.Indentation)));
        this.Indentation -= 1;
    }

    public void WriteSummary(Command command)
    {
        // The summary is written first and only then is the flag cleared, so a summary marks the
        // end of the pending open-node state.
        TextReportFormatter.WriteSummary(command, this.Writer);
        this.IsDirty = false;
    }

    public void WriteLabel(PageLayout5 page)
    {
        this.Writer.Builder.Append(StringDecoder2.GetString(1579398474));
        // A temporary cluster with no group or node and Height2 set to 1 is built as the input to
        // label markup for this page.
        var dup = new Cluster((LabelGroup)null, (ChartNode)null);
        dup.Height2 = 1;
        this.Writer.Builder.Append(TextEscaper.DescribeValue(HtmlFragmentWriter.BuildLabelMarkup(dup, true, page)));
        this.Writer.Builder.Append(StringDecoder2.GetString(1579398494));
    }

    public void WriteCommand(Command command)
    {
        this.Writer.Builder.Append(StringDecoder2.GetString(1579398509));
        // Starts the command lines at level 1 after the opening fragment; the dynamic Invoke path
        // can pass any other level.
        this.WriteCommandLines(command, 1);
    }

    public void WriteSectionStart()
    {
        this.Writer.Builder.Append(TextEscaper.DescribeValue(TextReportFormatter.GetSectionStart()));
    }

    public void WriteSectionEnd()
    {
        this.Writer.Builder.Append(TextEscaper.DescribeValue(TextReportFormatter.GetSectionEnd()));
    }

    public void WriteNode(ChartNode node)
    {
        // The flag is set here but never cleared in this method; it remains set until WriteSummary
        // runs.
        if (node.HasOpenNode())
        {
            this.IsDirty = true;
        }

        this.Writer.Builder.Append(StringDecoder2.GetString(1579398498));
        this.Writer.Builder.Append(TextEscaper.DescribeValue(TextReportFormatter.BuildDetails(node)));
        // The block is rendered between the details and the closing fragment, so anything the
        // block helper writes lands inside this node's wrapper.
        this.RenderBlock(node);
        this.Writer.Builder.Append(StringDecoder2.GetString(1579398513));
    }

    public void RenderBlock(ChartNode node)
    {
        // Passes this renderer so the helper can write to the same Writer and call back into this
        // instance.
        HtmlFragmentWriter.RenderBlock(node, this.Writer, this);
    }

    public string RenderAll()
    {
        // Index 0 seeds the result, so the loop starts at 1 and joins the remaining fragments in
        // order.
        var result = StringDecoder2.GetString(PreambleIds[0]);
        for (var i = 1; i < PreambleIds.Length; i++)
        {
            result = StringOps.Concat(result, StringDecoder2.GetString(PreambleIds[i]));
        }

        // The body goes between the preamble and the closing fragment; neither Writer nor any
        // other state is changed.
        return StringOps.Concat(StringOps.Concat(result, this.Writer.Builder.ToString()), StringDecoder2.GetString(1579397166));
    }

    public void WriteGlyph(Glyph2 glyph)
    {
        // Glyphs with a source produce default markup only: they are not recorded, not registered
        // and do not use the counter.
        if (glyph.HasSource)
        {
            this.Writer.Builder.Append(TextEscaper.DescribeValue(MarkupHelpers.BuildDefault(glyph)));
            return;
        }

        this.Attributes.Add(glyph);
        // The registration key is built from the glyph's column and text, and the returned symbol
        // is embedded in the markup.
        int symbol = this.Resolver.RegisterSymbol(StringDecoder2.GetString(1580713578), StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579397325), StringOps.ToText(glyph.Column)), StringDecoder2.GetString(1580704052)), glyph.Text), null);
        this.Writer.Builder.Append(TextEscaper.DescribeValue(MarkupHelpers.BuildLabelMarkup(glyph, symbol, this.Indentation)));
        // Decrementing after each use keeps counter values unique across glyphs and tiles in call
        // order.
        this.Indentation--;
    }

    public override double GetDoubleWithFlag(string name, int id, double value, bool option)
    {
        // Only the counter id is handled here; the double is truncated toward zero, so 7.9 becomes
        // 7.
        if (id != 416026680)
        {
            return base.GetDoubleWithFlag(name, id, value, option);
        }

        this.Indentation = (int)value;
        return value;
    }

    public override object SetMemberValue(string name, int id, object value, bool option)
    {
        // Setter dispatch by member id. Reference-typed members are cast directly and throw
        // InvalidCastException on a mismatched value; scalar members are converted through
        // StringOps.
        switch (id)
        {
            case 1470794877:
                this.IsDirty = StringOps.ToBoolean(value);
                return value;
            case 1092319906:
                this.Writer = (TextAccumulator)value;
                return value;
            case 416026680:
                this.Indentation = StringOps.ToInt32(value);
                return value;
            case 1722965580:
                this.SubWriter = (TextAccumulator)value;
                return value;
            case 4393399:
                this.CachedText = StringOps.ToText(value);
                return value;
            case 1066630159:
                // Array members are resolved through ResolveObject rather than cast, so any value
                // that implements IDynamicObject can be assigned.
                this.OtherSlotIds = (DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)value);
                return value;
            case 684249949:
                this.SlotIds = (DynamicArray<int>)DynamicArray<object>.ResolveObject<int>((IDynamicObject)value);
                return value;
            case 1387312440:
                this.Preferences = (TextFormatter4)value;
                return value;
            case 1175342673:
                this.Resolver = (MetricRegistry)value;
                return value;
            case 858178776:
                this.Attributes = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            default:
                return base.SetMemberValue(name, id, value, option);
        }
    }

    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
    {
        // Field ids return the current value, and method ids return a binding that carries the
        // same id, which Invoke later dispatches.
        switch (id)
        {
            case 4393399:
                return this.CachedText;
            case 275176815:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579394512), 275176815);
            case 416026680:
                return this.Indentation;
            case 431579994:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579398081), 431579994);
            case 572282862:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397254), 572282862);
            case 649581134:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397939), 649581134);
            case 918963578:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
            case 782648943:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397365), 782648943);
            case 929444661:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397293), 929444661);
            case 678661847:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397934), 678661847);
            case 684249949:
                return this.SlotIds;
            case 858178776:
                return this.Attributes;
            case 1177442722:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397343), 1177442722);
            case 1163045574:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397353), 1163045574);
            case 2131834798:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397306), 2131834798);
            case 1435117858:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397956), 1435117858);
            case 1582767503:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397996), 1582767503);
            case 1663206133:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579398009), 1663206133);
            case 1470794877:
                return this.IsDirty;
            case 1397314022:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397893), 1397314022);
            case 1092319906:
                return this.Writer;
            case 1722965580:
                return this.SubWriter;
            case 1066630159:
                return this.OtherSlotIds;
            case 1387312440:
                return this.Preferences;
            case 1175342673:
                return this.Resolver;
            default:
                return base.GetFlags(name, id, option1, option2, option3);
        }
    }

    public override double GetNumberWithFlags(string name, int id, bool option1, bool option2)
    {
        // Numeric reads are served only for the counter id and passed to the base for all others.
        if (id != 416026680)
        {
            return base.GetNumberWithFlags(name, id, option1, option2);
        }

        return this.Indentation;
    }

    public override object Invoke(string name, int id, object[] args)
    {
        // Positional arguments are cast to the parameter types in order; methods with no result
        // return null.
        switch (id)
        {
            case 275176815:
                this.WriteTile((PageLayout5)args[0]);
                return null;
            case 431579994:
                return this.SetText(args[0]);
            case 572282862:
                this.WriteSectionEnd();
                return null;
            case 918963578:
                this.WriteGlyph((Glyph2)args[0]);
                return null;
            case 782648943:
                this.WriteNode((ChartNode)args[0]);
                return null;
            case 678661847:
                this.WriteSectionLayout((Dimensions2)args[0], (ComponentState)args[1]);
                return null;
            case 649581134:
                return this.GetText();
            case 1177442722:
                return this.RenderAll();
            case 1163045574:
                this.RenderBlock((ChartNode)args[0]);
                return null;
            case 929444661:
                this.WriteSectionStart();
                return null;
            case 2131834798:
                this.WriteCommand((Command)args[0]);
                return null;
            case 1435117858:
                // The level argument is converted with ToInt32, so numeric or text values are
                // accepted.
                this.WriteCommandLines((Command)args[0], StringOps.ToInt32(args[1]));
                return null;
            case 1582767503:
                this.WriteLabel((PageLayout5)args[0]);
                return null;
            case 1663206133:
                this.WriteSummary((Command)args[0]);
                return null;
            case 1397314022:
                this.WriteHeaderFooter((SettingsStore3)args[0]);
                return null;
            default:
                return base.Invoke(name, id, args);
        }
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // Appends ten decoded names, then passes the list to the base implementation.
        names.Add(StringDecoder2.GetString(1579398103));
        names.Add(StringDecoder2.GetString(1580716514));
        names.Add(StringDecoder2.GetString(1580439283));
        names.Add(StringDecoder2.GetString(1579398114));
        names.Add(StringDecoder2.GetString(1581156906));
        names.Add(StringDecoder2.GetString(1579398023));
        names.Add(StringDecoder2.GetString(1579398035));
        names.Add(StringDecoder2.GetString(1579398079));
        names.Add(StringDecoder2.GetString(1579397701));
        names.Add(StringDecoder2.GetString(1580941163));
        base.SetHandler(names);
    }
}
