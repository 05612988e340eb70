/*
 * Holds assorted document-conversion helpers: value converters and field nodes, shading
 * resolution, table borders, a binary flag record, a line-wrapping text writer and one HTML
 * tree-building rule. Table borders are read from a sprm entry into six slots and later written as
 * named items into an RtfContainer. Which edges a cell gets depends on the cell's position in its
 * row, the row's position in the table, and the merge state of neighbouring cells. Text sent
 * through the wrapping writer is normalized to CRLF, escaped and then broken into short lines. The
 * HTML rule either handles a token itself or reports a parse error, switches insertion mode and
 * passes the same token on again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed partial class TextValueConverter : KeyedTreeNode<string>
{
    /// <summary>
    /// Converts a stream object back to its string form by reading a single token from the reader
    /// that GetEpg returns.
    /// </summary>
    public override string ToMetadata(IStreamObject value)
    {
        return value.GetEpg().ReadToken();
    }

    /// <summary>
    /// Wraps the string in an EncodedText2 bound to the current metadata. The `as` cast yields null
    /// when that metadata is not a DocumentContext.
    /// </summary>
    public override IStreamObject ToMetadata(string value)
    {
        return new EncodedText2(metadata as DocumentContext, value);
    }

    /// <summary>
    /// Each attach builds a fresh converter for the given state and parent, so converter instances
    /// are not shared between parents.
    /// </summary>
    public override KeyedTreeNode<string> Attach(IChannelState state, KeyedTreeNode<string> parent)
    {
        return new TextValueConverter(state, parent);
    }

    public override string ValuesKey()
    {
        return StringDecoder2.GetString(1580230524);
    }
}

[ComVisible(true)]
[Scope(ElementKind.Field)]
internal sealed class FormulaField : ExcludingFilterBase
{
    /// <summary>
    /// The switch and argument text of the field. WriteChildren writes it last, and GetPrefixKind
    /// inspects its first character.
    /// </summary>
    private readonly ValueRenderer arguments;

    /// <summary>
    /// Has no value until SetSink is called. WriteChildren writes it, so it must be set before the
    /// field is written.
    /// </summary>
    private TextOperatorBase sink;

    private FormulaField(Exporter doc, ValueRenderer switchesAndArguments)
        : base(doc)
    {
        arguments = switchesAndArguments;
    }

    [SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580268069);
    }

    /// <summary>
    /// Classifies the field by the first rendered character: '=' gives 1, '-' gives 2 and anything
    /// else gives 0. Render must return at least one character because index 0 is read directly,
    /// and Render is called up to twice.
    /// </summary>
    public int GetPrefixKind()
    {
        if (arguments.Render()[0] == '=')
        {
            return 1;
        }

        if (arguments.Render()[0] == '-')
        {
            return 2;
        }

        return 0;
    }

    /// <summary>
    /// The constructor is private, so instances are made only through this factory.
    /// </summary>
    internal static FormulaField Create(Exporter doc, ValueRenderer switchesAndArguments)
    {
        return new FormulaField(doc, switchesAndArguments);
    }

    public override void Accept(NodeVisitor7 fieldVisitor)
    {
        fieldVisitor.VisitLink(this);
    }

    /// <summary>
    /// Output order is fixed: child nodes first, then the sink, then the argument text.
    /// </summary>
    protected override void WriteChildren(NotifyingTextWriter stream)
    {
        GetChildren().WriteTo(stream);
        sink.WriteTo(stream);
        arguments.WriteTo(stream);
    }

    internal void SetSink(TextOperatorBase bookmark)
    {
        sink = bookmark;
    }
}

internal sealed class ShadingStyle : ModelBase
{
    /// <summary>
    /// Stays at the default Color until Resolve matches one of its cases. If the raw value matches
    /// none, Resolve leaves it unchanged.
    /// </summary>
    public Color Shading;

    public ShadingStyle(string value, ReportElement element)
    {
        rawValue = value;
        target = element;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// Resolves the raw value in priority order: a special literal that gives Transparent, a
    /// literal that means taking the colour from an attribute on the target's context, and finally
    /// any colour literal parsed directly. The first match returns.
    /// </summary>
    public override void Resolve()
    {
        if (rawValue.Equals(StringDecoder2.GetString(1580718173)))
        {
            Shading = Color.Transparent;
            return;
        }

        if (rawValue.Equals(StringDecoder2.GetString(1580722336)))
        {
            string attributeValue = MarkupLoader.GetAttributeValue(target.context, StringDecoder2.GetString(1580680190));
            // An empty or missing attribute leaves Shading untouched rather than clearing it.
            if (UtilityHelpers.HasLength(attributeValue))
            {
                Shading = UnitParser.ParseColor(StringDecoder2.GetString(1580680190), attributeValue, target.Context.RootNode);
            }

            return;
        }

        if (ColorValue7.IsColorLiteral(rawValue))
        {
            Shading = UnitParser.ParseColor(StringDecoder2.GetString(1580680190), rawValue, target.Context.RootNode);
        }
    }
}

internal sealed class FieldSequence
{
    /// <summary>
    /// Steps to apply in order. The position reached is kept as a mark on the reading stack, not on
    /// this object.
    /// </summary>
    private readonly Descriptor3[] descriptors;
    private readonly int startIndex;
    private bool active;
    private LogSinkBase log;

    public FieldSequence(Descriptor3[] descriptors, int startIndex, LogSinkBase log)
    {
        this.descriptors = descriptors;
        this.startIndex = startIndex;
        this.log = log;
    }

    internal int GetStartIndex()
    {
        return startIndex;
    }

    /// <summary>
    /// Resumes at the stack's mark and applies descriptors until either the descriptors or the
    /// stack run out. Each descriptor's Accept returns how far to advance, so one step can skip
    /// several entries. The mark is written back after every step, so a later call continues where
    /// this one stopped. It returns true only when the position has reached or passed the end of
    /// the array; for example, with 5 descriptors, a final position of 5 gives 5 + 1 &gt; 5, which
    /// is true.
    /// </summary>
    public bool Read(ValueStack2 stack)
    {
        // The enabled check is done once per call, before the loop, so descriptors are formatted
        // for logging only when logging is on.
        bool logEnabled = log.IsEnabled(default(LogContext));
        int position = stack.GetMark();
        while (position < descriptors.Length && !stack.IsAtEnd())
        {
            Descriptor3 descriptor = descriptors[position];
            if (logEnabled)
            {
                log.Fatal(ValueTable3.Marker, descriptor.Format(position), Array.Empty<object>());
            }

            position += descriptor.Accept(stack);
            stack.SetMark(position);
        }

        return position + 1 > descriptors.Length;
    }

    public ValueStack2 CreateReader()
    {
        return new ValueStack2(this);
    }

    /// <summary>
    /// The active flag is only toggled by Activate and Deactivate. Read does not consult it.
    /// </summary>
    internal bool IsActive()
    {
        return active;
    }

    public void Activate()
    {
        active = true;
    }

    public void Deactivate()
    {
        active = false;
    }
}

internal sealed class TableBorders : IResources
{
    private BorderProperties top;
    private BorderProperties left;
    private BorderProperties bottom;
    private BorderProperties right;
    private BorderProperties insideHorizontal;
    private BorderProperties insideVertical;
    /// <summary>
    /// Slot order is 0 top, 1 left, 2 bottom, 3 right, 4 inside horizontal, 5 inside vertical,
    /// matching the order of the entries in the sprm payload. Any other index is ignored.
    /// </summary>
    private void SetBorder(int index, BorderProperties border)
    {
        switch (index)
        {
            case 0:
                top = border;
                break;
            case 1:
                left = border;
                break;
            case 2:
                bottom = border;
                break;
            case 3:
                right = border;
                break;
            case 4:
                insideHorizontal = border;
                break;
            case 5:
                insideVertical = border;
                break;
        }
    }

    /// <summary>
    /// Only the two table-border operations are accepted. The older form carries six 4-byte border
    /// entries and the newer form six 8-byte entries. Any other sprm returns false and leaves every
    /// border as it was.
    /// </summary>
    internal bool ReadBorders(SprmEntry entry)
    {
        bool result = true;
        int size = 0;
        SprmOperation id = (SprmOperation)entry.GetSprm().GetOperation();
        if (id != SprmOperation.sprmTTableBorders80)
        {
            if (id != SprmOperation.sprmTTableBorders)
            {
                result = false;
            }
            else
            {
                size = 8;
            }
        }
        else
        {
            size = 4;
        }

        if (size > 0)
        {
            for (int index = 0; index < 6; index++)
            {
                byte[] array = new byte[size];
                // Entries start after the first byte of the payload. For example, with size 8,
                // index 2 copies bytes 17 to 24. The payload must therefore hold at least 1 + 6 *
                // size bytes, which is 25 or 49.
                Array.Copy(entry.ToBytes(), 1 + index * size, array, 0, size);
                SetBorder(index, new BorderProperties(array));
            }
        }

        return result;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[0];
    }

    /// <summary>
    /// Lists the six slots under their names, including slots that are still null.
    /// </summary>
    public ItemDescriptor4[] BuildLinkEntries()
    {
        List<ItemDescriptor4> list = new List<ItemDescriptor4>();
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580697898), top));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580725851), left));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719880), bottom));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580719903), right));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663229), insideHorizontal));
        list.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663219), insideVertical));
        return list.ToArray();
    }

    /// <summary>
    /// Passes every border that is set to WriteMergedBorder, inside borders first and then top,
    /// left, right and bottom, always with bottom false. Because of that, outer edges follow the
    /// neighbour checks below.
    /// </summary>
    internal void Apply(RtfContainer properties, StyleCatalog2 styles, BreakElement document, ParagraphCollection tableRow, MergeNodeBuilder cell)
    {
        if (insideVertical != null)
        {
            WriteMergedBorder(properties, insideVertical, false, document, tableRow, cell, StringDecoder2.GetString(1580662849));
        }

        if (insideHorizontal != null)
        {
            WriteMergedBorder(properties, insideHorizontal, false, document, tableRow, cell, StringDecoder2.GetString(1580662870));
        }

        if (top != null)
        {
            WriteMergedBorder(properties, top, false, document, tableRow, cell, StringDecoder2.GetString(1580697898));
        }

        if (left != null)
        {
            WriteMergedBorder(properties, left, false, document, tableRow, cell, StringDecoder2.GetString(1580725851));
        }

        if (right != null)
        {
            WriteMergedBorder(properties, right, false, document, tableRow, cell, StringDecoder2.GetString(1580719903));
        }

        if (bottom != null)
        {
            WriteMergedBorder(properties, bottom, false, document, tableRow, cell, StringDecoder2.GetString(1580719880));
        }
    }

    /// <summary>
    /// Adds a single style item named name. The style families that share a description are grouped
    /// into one case, and unlisted values fall to the same description as Single.
    /// </summary>
    internal static void WriteBorderStyle(RtfContainer properties, string name, BorderProperties.WborderValues type)
    {
        TextDefaults item = new TextDefaults(name);
        switch (type)
        {
            case BorderProperties.WborderValues.Nil:
            case BorderProperties.WborderValues.None:
                item.Description(StringDecoder2.GetString(1580699529));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Single:
            case BorderProperties.WborderValues.Thick:
            case BorderProperties.WborderValues.Basic_black_squares:
            case BorderProperties.WborderValues.Basic_thin_lines:
            case BorderProperties.WborderValues.Apples:
            case BorderProperties.WborderValues.Arched_scallops:
            case BorderProperties.WborderValues.Baby_pacifier:
            case BorderProperties.WborderValues.Baby_rattle:
            case BorderProperties.WborderValues.Balloons_3_colors:
            case BorderProperties.WborderValues.Balloons_hot_air:
            default:
                item.Description(StringDecoder2.GetString(1580722376));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Double:
                item.Description(StringDecoder2.GetString(1580722396));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Dotted:
            case BorderProperties.WborderValues.Dot_dot_dash:
            case BorderProperties.WborderValues.Basic_black_dots:
            case BorderProperties.WborderValues.Coupon_cutout_dots:
                item.Description(StringDecoder2.GetString(1580722214));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Dashed:
            case BorderProperties.WborderValues.Dot_dash:
            case BorderProperties.WborderValues.Dash_small_gap:
            case BorderProperties.WborderValues.Dash_dot_stroked:
            case BorderProperties.WborderValues.Basic_black_dashes:
            case BorderProperties.WborderValues.Basic_white_dashes:
            case BorderProperties.WborderValues.Coupon_cutout_dashes:
                item.Description(StringDecoder2.GetString(1580722229));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Three_d_engrave:
                item.Description(StringDecoder2.GetString(1580722387));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Three_d_emboss:
                item.Description(StringDecoder2.GetString(1580722313));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Inset:
                item.Description(StringDecoder2.GetString(1580722406));
                properties.AddItem(item);
                break;
            case BorderProperties.WborderValues.Outset:
                item.Description(StringDecoder2.GetString(1580722426));
                properties.AddItem(item);
                break;
        }
    }

    /// <summary>
    /// Item names are built from a shared prefix, the border name and a suffix for style, colour or
    /// width. Colour is written only when present. A width of uint.MaxValue marks it as unset;
    /// otherwise it is written divided by 16, so a width of 24 becomes 1.5.
    /// </summary>
    internal static void WriteBorder(RtfContainer properties, string borderName, BorderProperties border)
    {
        WriteBorderStyle(properties, StringDecoder2.GetString(1580662881) + borderName + StringDecoder2.GetString(1580662903), border.GetStyle());
        if (border.GetColor() != null)
        {
            properties.AddItem(new TextDefaults(StringDecoder2.GetString(1580662881) + borderName + StringDecoder2.GetString(1580662794), border.GetColor().ToHexString()));
        }

        if (border.GetWidth() != uint.MaxValue)
        {
            properties.AddItem(new TextDefaults(StringDecoder2.GetString(1580662881) + borderName + StringDecoder2.GetString(1580662809), NumberText.FormatFloatTagged((float)border.GetWidth() / 16f)));
        }
    }

    /// <summary>
    /// Decides which side names the border is written under, based on the cell's neighbours. The
    /// border name chooses the case: inside vertical, inside horizontal, or one of the four outer
    /// edges. An outer edge is written only when there is no neighbour on that side, unless bottom
    /// is true.
    /// </summary>
    internal static void WriteMergedBorder(RtfContainer properties, BorderProperties border, bool bottom, BreakElement document, ParagraphCollection tableRow, MergeNodeBuilder cell, string borderNumber)
    {
        // A cell has a left neighbour when it is not first in its row, and the row has one above
        // when it is not first in the document's item list.
        bool hasLeft = tableRow.GetCells().IndexOf((IResources)cell) > 0;
        bool hasAbove = document.GetItems().IndexOf(tableRow) > 0;
        // Because && binds tighter than ||, this is true when the cell is not last and its
        // horizontal merge is NullValue, or whenever its horizontal merge is Restart, whatever its
        // position.
        bool hasRight = tableRow.GetCells().IndexOf((IResources)cell) < tableRow.GetCells().Count - 1 && cell.GetMergeInfo().GetHorizontalMerge() == TableCellProperties.WMergeType.NullValue || cell.GetMergeInfo().GetHorizontalMerge() == TableCellProperties.WMergeType.Restart;
        bool hasBelow = false;
        if (document.GetItems().IndexOf(tableRow) < document.GetItems().Count - 1)
        {
            // Looks at the cell with the same index in the next row, which assumes that row has at
            // least as many cells and that they are MergeNodeBuilder instances. A NullValue or
            // Restart vertical merge there counts as a separate cell below.
            MergeNodeBuilder nextCell = (MergeNodeBuilder)document.GetItems()[document.GetItems().IndexOf(tableRow) + 1].GetCells()[tableRow.GetCells().IndexOf((IResources)cell)];
            hasBelow = nextCell.GetMergeInfo().GetVerticalMerge() == TableCellProperties.WMergeType.NullValue || nextCell.GetMergeInfo().GetVerticalMerge() == TableCellProperties.WMergeType.Restart;
        }

        if (borderNumber == StringDecoder2.GetString(1580662849))
        {
            // Inside vertical lines apply only to rows with two or more cells. The first cell gets
            // the line on its right side, the last cell on its left side, and a middle cell on
            // both sides.
            if (cell != null && tableRow.GetCells().Count > 1)
            {
                if (!hasLeft)
                {
                    WriteBorder(properties, StringDecoder2.GetString(1580719903), border);
                }
                else if (!hasRight)
                {
                    WriteBorder(properties, StringDecoder2.GetString(1580725851), border);
                }
                else
                {
                    WriteBorder(properties, StringDecoder2.GetString(1580725851), border);
                    WriteBorder(properties, StringDecoder2.GetString(1580719903), border);
                }
            }
        }
        else if (borderNumber == StringDecoder2.GetString(1580662870))
        {
            // The same scheme applied vertically, for tables of two or more rows. The top row uses
            // the bottom name, a row with nothing separate below uses the top name, and other rows
            // use both.
            if (cell != null && document.GetItems().Count > 1)
            {
                if (!hasAbove)
                {
                    WriteBorder(properties, StringDecoder2.GetString(1580719880), border);
                }
                else if (!hasBelow)
                {
                    WriteBorder(properties, StringDecoder2.GetString(1580697898), border);
                }
                else
                {
                    WriteBorder(properties, StringDecoder2.GetString(1580719880), border);
                    WriteBorder(properties, StringDecoder2.GetString(1580697898), border);
                }
            }
        }
        else if (borderNumber == StringDecoder2.GetString(1580697898))
        {
            if (bottom || !hasAbove)
            {
                WriteBorder(properties, StringDecoder2.GetString(1580697898), border);
            }
        }
        else if (borderNumber == StringDecoder2.GetString(1580719903))
        {
            if (bottom || !hasRight)
            {
                WriteBorder(properties, StringDecoder2.GetString(1580719903), border);
            }
        }
        else if (borderNumber == StringDecoder2.GetString(1580719880))
        {
            if (bottom || !hasBelow)
            {
                WriteBorder(properties, StringDecoder2.GetString(1580719880), border);
            }
        }
        else if (borderNumber == StringDecoder2.GetString(1580725851))
        {
            if (bottom || !hasLeft)
            {
                WriteBorder(properties, StringDecoder2.GetString(1580725851), border);
            }
        }
    }
}

/// <summary>
/// A base of no-op hooks for walking a table. Subclasses override only the steps they need. By
/// default the measure methods return 0, both width queries return 1, and TryResolveCell reports
/// that it did not resolve the cell.
/// </summary>
internal abstract class TableWalker
{
    protected virtual ushort GetGridSpan()
    {
        return 0;
    }

    protected virtual void SetGridSpan(ushort code)
    {
    }

    protected virtual RepeatNode2 GetAttributes()
    {
        return null;
    }

    protected virtual void SetAttributes(RepeatNode2 attributes)
    {
    }

    protected virtual void BeginTable()
    {
    }

    protected virtual void BeginCell(IScanner.TableCell cell)
    {
    }

    protected virtual int MeasureRow(List<ResourceBase2> code, int i, List<ColumnSpec> followHandleOffsets)
    {
        return 0;
    }

    protected virtual void ApplyRowRange(PixelFormat2 format, List<ColumnSpec> followHandleOffsets)
    {
    }

    protected virtual void AdvanceRow(List<ResourceBase2> code, ref int i)
    {
    }

    protected virtual int MeasureColumns(List<ResourceBase2> code, int i, List<ColumnSpec> followHandleOffsets)
    {
        return 0;
    }

    internal virtual void EndTable()
    {
    }

    protected virtual int GetPreferredWidth(ResourceBase2 code)
    {
        return 1;
    }

    protected virtual int GetMinimumWidth(ResourceBase2 code)
    {
        return 1;
    }

    protected virtual void EndCell(IScanner.TableCell cell)
    {
    }

    protected virtual void SetCellSpan(IScanner.TableCell cell, int lnn1)
    {
    }

    protected virtual void SetCellMerged(IScanner.TableCell cell, bool fEnd)
    {
    }

    protected virtual bool TryResolveCell(bool fTransform, IScanner.TableCell cell, ref ushort cmd, ref IScanner.CellSpacing tp, ref int nT1, ref int nT2)
    {
        return false;
    }

    protected virtual void AdjustPosition(bool fTransform, ref int nT1, ref int nT2)
    {
    }

    protected virtual void SetCellSpacing(IScanner.CellSpacing tp, int nT1, int nT2)
    {
    }

    internal virtual void BeginSection()
    {
    }

    internal virtual void EndSection()
    {
    }

    protected virtual void BeginBookmark()
    {
    }

    protected virtual void EndBookmark()
    {
    }

    protected virtual void Flush()
    {
    }

    protected virtual void VisitToken(BinaryRecordWriter writer)
    {
    }

    protected virtual void VisitPosition(ResourceReader2 reader)
    {
    }
}

internal sealed class StreamDecoder : IFilterStage
{
    /// <summary>
    /// Every stream passed through this stage is wrapped in a WrappedStream.
    /// </summary>
    internal override Stream WrapStream(Stream ms)
    {
        return new WrappedStream(ms);
    }

    /// <summary>
    /// Writes one fixed named-string pair to the writer when the stage is set up.
    /// </summary>
    internal override void Initialize(ContentWriter3 writer)
    {
        writer.WriteNamedString(StringDecoder2.GetString(1580291004), StringDecoder2.GetString(1580290762));
    }
}

internal sealed class NamedFieldHandler : EntryFactory
{
    private string url;
    internal NamedFieldHandler(string url)
    {
        this.url = url;
    }

    /// <summary>
    /// Returns null for every input, so callers of this factory must handle a null entry.
    /// </summary>
    internal override IFontMetrics CreateEntry(ResourceProvider3 parent, IBuilderFactory web, DocumentSession2 session)
    {
        return null;
    }
}

internal sealed class ShapeFlags : BinaryRecord10
{
    private bool hidden;
    private bool bit1;
    private bool bit2;
    private bool bit3;
    /// <summary>
    /// Holds the upper 12 bits of the flag word, so WriteContent can rebuild them unchanged.
    /// </summary>
    private ushort remainingBits;
    public bool IsHidden()
    {
        return hidden;
    }

    public void SetHidden(bool value)
    {
        hidden = value;
    }

    /// <summary>
    /// Reads a 16-bit flag word and unpacks its low four bits into separate flags, keeping the
    /// rest. It then reads and discards two more bytes. For example, 0x0013 gives hidden and bit1
    /// true, bit2 and bit3 false, and remainingBits 1.
    /// </summary>
    protected override void ReadContent(BinaryReader reader)
    {
        ushort flags = reader.ReadUInt16();
        hidden = (flags & 1) == 1;
        bit1 = (flags & 2) == 2;
        bit2 = (flags & 4) == 4;
        bit3 = (flags & 8) == 8;
        remainingBits = (ushort)(flags >> 4);
        reader.ReadBytes(2);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        // Packs the flags back in the same layout, so 0x0013 read in is written out as 0x0013. The
        // trailing two bytes are always written as zero, whatever was read.
        ushort value = (ushort)((uint)(remainingBits << 4) | (hidden ? 1u : 0u) | (bit1 ? 2u : 0u) | (bit2 ? 4u : 0u) | (bit3 ? 8u : 0u));
        writer.Write(value);
        writer.Write((ushort)0);
    }
}

internal sealed class LineWrapWriter : ForwardingWriter
{
    private readonly TextWriter writer;
    /// <summary>
    /// Counts characters written since the last line break. It persists across Write calls, so
    /// wrapping continues across separate strings.
    /// </summary>
    private int column;

    public LineWrapWriter(TextWriter writer)
    {
        this.writer = writer;
    }

    public override void Write(char value)
    {
        Write(value.ToString());
    }

    /// <summary>
    /// Works in two passes. The first turns a lone CR, a lone LF or a CRLF into CRLF; for example,
    /// "a\rb" and "a\nb" both become "a\r\nb". Non-ASCII characters are then escaped, and the
    /// second pass writes the result while inserting breaks.
    /// </summary>
    public override void Write(string value)
    {
        // The rented builder is returned at the end of the method, after the output has been
        // written.
        System.Text.StringBuilder stringBuilder = StringBuilderPool.Rent();
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            if (c == '\r')
            {
                stringBuilder.Append(c);
                // An LF that follows the CR is consumed here. Any other character is left for the
                // next round, after the LF that is inserted.
                if (i + 1 < value.Length)
                {
                    i++;
                    c = value[i];
                    stringBuilder.Append('\n');
                    if (c != '\n')
                    {
                        i--;
                    }
                }
                else
                {
                    stringBuilder.Append('\n');
                }
            }
            else if (c == '\n')
            {
                stringBuilder.Append('\r');
                stringBuilder.Append(c);
            }
            else
            {
                stringBuilder.Append(c);
            }
        }

        value = stringBuilder.ToString();
        value = AsciiEscaper.EscapeNonAscii(value);
        for (int j = 0; j < value.Length; j++)
        {
            char current = value[j];
            // A CR is replaced by a fixed line-break string. The j++ then skips the LF that the
            // first pass placed after it, and the column count starts again.
            if (current == '\r')
            {
                column = 0;
                writer.Write(StringDecoder2.GetString(1580694430));
                j++;
                continue;
            }

            // A soft break is inserted before the character when the line has reached 75
            // characters, or earlier when an '=' would land past column 72. For example, after 75
            // plain characters the 76th is preceded by a break and starts at column 1.
            if (current == '=' && column > 72 || column == 75)
            {
                column = 0;
                writer.Write(StringDecoder2.GetString(1580291758));
            }

            writer.Write(current);
            column++;
        }

        StringBuilderPool.Return(stringBuilder);
    }

    public override System.Text.Encoding Encoding => writer.Encoding;
}

internal sealed class BeforeHtmlMode : RuleBase
{
    /// <summary>
    /// Returns true when the token was consumed in this mode and false when it was ignored after a
    /// parse error. Tokens this mode does not expect go to IsAllowed, which hands them on for
    /// reprocessing.
    /// </summary>
    public override bool Matches(HtmlToken token, HtmlTreeBuilder processor)
    {
        // Whitespace character tokens are handled by the rule held in RuleInstance07, without an
        // error and without changing mode.
        if (token.GetKind() == DomTokenKind.Character && token is HtmlToken.CharacterToken characterToken && characterToken.IsWhitespace())
        {
            return RuleBase.RuleInstance07.Matches(token, processor);
        }

        if (token.GetKind() == DomTokenKind.Comment)
        {
            // Comments are attached under the root of the stack of open elements.
            processor.InsertCharacterUnder((HtmlToken.CommentToken)token, (Node4)processor.OpenElements().GetRoot());
            return true;
        }

        if (token.GetKind() == DomTokenKind.Doctype)
        {
            processor.RaiseParseError(this);
            return false;
        }

        if (token.GetKind() == DomTokenKind.StartTag)
        {
            // A start tag with the root tag name is handled by RuleInstance07 directly, without
            // the parse error that IsAllowed reports.
            if (Config2.ActionKeys.RootTag.Equals(((HtmlToken.EndTagToken2)token).GetName(processor.nameTable)))
            {
                return RuleBase.RuleInstance07.Matches(token, processor);
            }

            return IsAllowed(token, processor);
        }

        if (token.GetKind() == DomTokenKind.EndTag)
        {
            if (Config2.ActionKeys.RootTag.Equals(((HtmlToken.EndTagToken2)token).GetName(processor.nameTable)))
            {
                // In fragment parsing a root end tag is reported and ignored. Otherwise the mode
                // switches to RuleInstance22 and the token counts as handled.
                if (processor.IsFragmentParsing())
                {
                    processor.RaiseParseError(this);
                    return false;
                }

                processor.SetInsertionMode(RuleBase.RuleInstance22);
            }
            else
            {
                return IsAllowed(token, processor);
            }
        }
        else if (token.GetKind() == DomTokenKind.EOF)
        {
            // End of file resets the processor and reports the token as handled.
            processor.Reset();
        }
        else
        {
            return IsAllowed(token, processor);
        }

        return true;
    }

    /// <summary>
    /// Falls back for tokens this mode cannot take. It reports a parse error, switches to
    /// RuleInstance07 and runs the same token through the processor again, returning that result.
    /// The switch must come before ProcessToken so the token is not dispatched back to this mode.
    /// </summary>
    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder processor)
    {
        processor.RaiseParseError(this);
        processor.SetInsertionMode(RuleBase.RuleInstance07);
        return processor.ProcessToken(token);
    }
}
