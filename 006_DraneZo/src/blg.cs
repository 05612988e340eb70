/*
 * Turns a document's character text and paragraph property runs into a model of tables, rows and
 * cells, and also defines several smaller document-model types. TableLayoutBuilder works top-down:
 * WriteTableRange handles one table, WriteRowCells handles one row and WriteCell handles one cell.
 * WriteCell calls back into WriteTableRange one level deeper whenever a paragraph's nesting depth
 * is greater than the current one. FindTableEnd and SkipCellEnd find row and cell boundaries, and
 * RowState turns a paragraph's property items into table flags and a depth. The builder's document
 * and styles must be set before any of these calls. The remaining types are a parser handler
 * chosen by label prefix, a text-field base with enabled and locked flags, a section's four header
 * blocks listed as named children, a view-mode setting, and a set of numeric edge values whose
 * fields are read, set and invoked by name hash.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;

/// <summary>
/// Keeps no position state between calls; every method takes a character position, and the ones
/// that walk the text return the position where the caller should carry on.
/// </summary>
internal sealed class TableLayoutBuilder {
    private Styles styles;

    /// <summary>
    /// Provides the text, the paragraph properties at each character position, the piece table and
    /// the table stream; it must be set before any table method runs.
    /// </summary>
    private Document8 document;

    public Document8 GetDocument() {
        return document;
    }

    public void SetDocument(Document8 value) {
        document = value;
    }

    public Styles GetStyles() {
        return styles;
    }

    public void SetStyles(Styles value) {
        styles = value;
    }

    /// <summary>
    /// Builds a fresh collection on every call, so the result is never null. It keeps each
    /// table-kind item in order and expands items with code 25707 by reading extra runs from the
    /// table stream.
    /// </summary>
    internal PropertyRuns CollectSprms(Paragraphs2 properties) {
        PropertyRuns runs = new PropertyRuns();
        foreach (BlockItem item in properties.GetItems()) {
            if (item.GetSprm().GetKind() == Sprm.SprmType.Table) {
                runs.GetItems().Add(item);
                continue;
            }

            if (item.GetSprm().Encode() == 25707) {
                byte[] operand = item.GetOperand();
                BinaryReader tableReader = document.GetTableStream().GetReader();
                // An operand shorter than four bytes cannot hold the offset, so that item is
                // skipped and no exception is raised.
                if (operand == null || operand.Length < 4) {
                    continue;
                }

                // The offset is read with BitConverter, which uses the machine's byte order. An
                // offset at or past the end of the table stream is skipped before the stream is
                // repositioned.
                uint offset = BitConverter.ToUInt32(operand, 0);
                if (offset >= tableReader.BaseStream.Length) {
                    continue;
                }

                tableReader.BaseStream.Position = offset;
                runs.Read(tableReader);
            }
        }

        return runs;
    }

    /// <summary>
    /// Returns the character position just after the table's last row. The column widths and the
    /// table-level properties both come from the first row, using the row-end paragraph found from
    /// start.
    /// </summary>
    internal int WriteTableRange(RowRange range, int start, uint depth) {
        int position = start;
        Paragraphs2 properties = document.GetParagraphProperties().GetAt(position);
        RowState state = new RowState(properties);
        // The widths are computed once for the whole table and passed to every row, so every cell
        // span is read against the same column grid.
        short[] widths = ComputeCellSpans(position, depth);
        int end = FindTableEndFrom(position, depth);
        PropertyRuns runs = CollectSprms(document.GetParagraphProperties().GetAt(end));
        range.SetSpans(new SpanData(widths));
        range.SetProperties(new TableProperties2());
        range.GetProperties().ReadTableProperties(document, runs.GetItems());
        // Nested tables continue while each following paragraph is at this depth or deeper. The
        // top level instead continues while the in-table flag holds.
        if (depth > 1) {
            while (state.Depth >= depth) {
                position = WriteRowCells(range, position, widths, depth);
                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
            }
        }
        else {
            while (state.InTable) {
                position = WriteRowCells(range, position, widths, depth);
                // At the top level, reaching the piece table's end stops the loop before any
                // properties are looked up past the last character.
                if (position == document.GetPieceTable().GetEnd()) {
                    break;
                }

                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
            }
        }

        return position;
    }

    /// <summary>
    /// Returns the entry count from the operand of the first sprmTDefTable item, or 0 if there is
    /// none. WriteRowCells reads 0 as no cell limit.
    /// </summary>
    internal int CountTableCells(PropertyRuns runs) {
        foreach (BlockItem item in runs.GetItems()) {
            SprmCode code = (SprmCode)item.GetSprm().Encode();
            if (code != SprmCode.sprmTDefTable) {
                continue;
            }

            IndexedRecordBlock block = new IndexedRecordBlock();
            BinaryReader reader = new BinaryReader(new MemoryStream(item.GetOperand()));
            block.Read(reader);
            int count = block.GetEntries().Count;
            return count;
        }

        return 0;
    }

    /// <summary>
    /// Reads one row. The row's layout and cell count come from the properties of its end
    /// paragraph, found before any cell is read. The returned position is one past the row-end
    /// mark.
    /// </summary>
    protected int WriteRowCells(RowRange range, int start, short[] widths, uint depth) {
        int position = start;
        Paragraphs2 properties = document.GetParagraphProperties().GetAt(position);
        RowState state = new RowState(properties);
        TableRow2 row = new TableRow2();
        int end = FindTableEndFrom(position, depth);
        Paragraphs2 endProperties = document.GetParagraphProperties().GetAt(end);
        PropertyRuns runs = CollectSprms(endProperties);
        int cellCount = 0;
        // Only the one-character piece-table range at the row-end mark is passed to the layout
        // reader.
        LengthPrefixedBlock[] blocks = document.GetPieceTable().GetBlocks(end, end + 1);
        if (runs != null) {
            row.SetLayout(new Layout2());
            row.GetLayout().Read(document, runs, blocks);
            // At depth 1 this count goes unused; only the nested loop stops on it.
            cellCount = CountTableCells(runs);
        }

        int column = 0;
        int cellIndex = 0;
        if (depth > 1) {
            // A nested row ends at a paragraph mark flagged as the inner row end. It also ends
            // once a nonzero defined cell count is reached; the step below skips the mark.
            while ((document.GetText().GetChar(position) != '\r' || !state.IsInnerRowEnd) && state.InTable) {
                if (cellCount != 0 && cellCount == cellIndex) {
                    break;
                }

                position = WriteCell(row, position, runs, widths, ref column, cellIndex, depth);
                cellIndex++;
                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
            }
        }
        else {
            // A top-level row ends at a character with code 7 whose paragraph carries the row-end
            // flag. A cell mark also has code 7 but lacks the flag, so the loop keeps reading
            // cells past it.
            while ((document.GetText().GetChar(position) != 7 || !state.IsRowEnd) && state.InTable) {
                position = WriteCell(row, position, runs, widths, ref column, cellIndex, depth);
                cellIndex++;
                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
            }
        }

        range.GetRows().Add(row);
        // Steps over the row-end mark so the next row, or the text after the table, starts
        // cleanly.
        position++;
        return position;
    }

    /// <summary>
    /// The column argument is shared by reference across all cells of one row, so each cell's span
    /// starts where the previous cell's span ended. Cell content runs up to the position
    /// SkipCellEnd returns.
    /// </summary>
    protected int WriteCell(TableRow2 row, int start, PropertyRuns runs, short[] widths, ref int column, int cellIndex, uint depth) {
        int position = start;
        CellRun cell = new CellRun();
        int end = SkipCellEnd(start, depth);
        if (runs != null) {
            cell.SetSpan(new CellSpan());
            cell.GetSpan().Read(document, runs, cellIndex, column, widths);
            // Example: if the first cell spans 2 grid columns, column goes from 0 to 2 and the
            // second cell reads its span from column 2.
            column += cell.GetSpan().GetColumns().GetCount();
        }

        while (position < end) {
            Paragraphs2 properties = document.GetParagraphProperties().GetAt(position);
            RowState state = new RowState(properties);
            // A paragraph deeper than the current depth starts a nested table. That table is read
            // whole by a recursive WriteTableRange call, which returns the position after it.
            if (state.Depth > depth) {
                cell.GetContent().Add(new RowRange());
                position = WriteTableRange((RowRange)cell.GetContent()[cell.GetContent().Count - 1], position, depth + 1);
            }
            else {
                cell.GetContent().Add(new ParagraphNumbering());
                // Each ordinary paragraph is read through styles with no upper position limit. The
                // while condition is what keeps reading inside this cell.
                position = styles.ReadParagraph((ParagraphNumbering)cell.GetContent()[cell.GetContent().Count - 1], position, true, int.MaxValue);
            }
        }

        row.GetCells().Add(cell);
        return position;
    }

    /// <summary>
    /// Collects the distinct cell boundary values from every row of the table, sorts them and
    /// returns the gaps between neighbours. This gives one shared grid of column widths in the
    /// boundaries' own units.
    /// </summary>
    protected short[] ComputeCellSpans(int start, uint depth) {
        List<short> boundaries = new List<short>();
        List<short> spans = new List<short>();
        int position = start;
        Paragraphs2 properties = document.GetParagraphProperties().GetAt(position);
        RowState state = new RowState(properties);
        // rowEnd holds the current row's end mark and position holds the character after it. The
        // first pass reads the start paragraph's items; each later pass reads the items at the
        // previous row end.
        int rowEnd = FindTableEnd(position, out position, depth);
        while (state.InTable) {
            foreach (BlockItem item in properties.GetItems()) {
                if (item.GetSprm().Encode() == 54792) {
                    byte[] operand = item.GetOperand();
                    if (operand == null || operand.Length < 3) {
                        continue;
                    }

                    // The count is capped by the operand's declared count at byte 2 and by how
                    // many boundary pairs fit in the bytes. Example: length 11 and byte 2 = 3
                    // gives min(3, (11-5)/2 = 3) = 3 cells. Boundaries are then read from offsets
                    // 3, 5, 7 and 9, the last ending at byte 10.
                    int count = Math.Min((int)operand[2], Math.Max(0, (operand.Length - 5) / 2));
                    for (int i = 0; i < count; i++) {
                        short boundary = BitConverter.ToInt16(operand, 3 + i * 2);
                        if (!boundaries.Contains(boundary)) {
                            boundaries.Add(boundary);
                        }

                        // Each cell adds both its left and right boundary; Contains drops the
                        // shared edge that neighbouring cells repeat.
                        boundary = BitConverter.ToInt16(operand, 3 + (i + 1) * 2);
                        if (!boundaries.Contains(boundary)) {
                            boundaries.Add(boundary);
                        }
                    }
                }
            }

            properties = document.GetParagraphProperties().GetAt(rowEnd);
            state = new RowState(properties);
            int previous = rowEnd;
            rowEnd = FindTableEnd(position, out position, depth);
            // FindTableEnd returns its start position unchanged when that position is not in a
            // table, so an unchanged end means no further row was found.
            if (previous == rowEnd) {
                break;
            }
        }

        // Example: rows with boundaries {0,100,300} and {0,200,300} merge to 0,100,200,300, which
        // gives widths 100, 100, 100.
        boundaries.Sort();
        for (int j = 0; j < boundaries.Count - 1; j++) {
            spans.Add((short)(boundaries[j + 1] - boundaries[j]));
        }

        return spans.ToArray();
    }

    /// <summary>
    /// Returns the position of the mark that ends the row starting at start, and sets next to the
    /// position after it. If start is not in a table, both equal start.
    /// </summary>
    internal int FindTableEnd(int start, out int next, uint depth) {
        int position = start;
        int end = position;
        Paragraphs2 properties = document.GetParagraphProperties().GetAt(position);
        RowState state = new RowState(properties);
        if (depth > 1) {
            // A paragraph deeper than the requested depth keeps the scan going even when it is
            // flagged as an inner row end, so a nested table's row ends are passed over.
            while ((!state.IsInnerRowEnd && state.InTable) || state.Depth > depth) {
                // The inner loop moves to the next paragraph mark, stopping early at the text's
                // last character so the scan cannot run off the end.
                while (document.GetText().GetChar(position) != '\r' && document.GetText().GetLength() - 1 != position) {
                    position++;
                }

                end = position;
                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
                // At the last character, next is left pointing at it rather than one past it.
                if (document.GetText().GetLength() - 1 == position) {
                    break;
                }

                position++;
            }
        }
        else {
            // The top-level scan has no end-of-text check, so it relies on a row-end or
            // out-of-table paragraph being reached.
            while (!state.IsRowEnd && state.InTable) {
                while (document.GetText().GetChar(position) != 7) {
                    position++;
                }

                end = position;
                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
                position++;
            }
        }

        next = position;
        return end;
    }

    protected int FindTableEndFrom(int start, uint depth) {
        int next;
        return FindTableEnd(start, out next, depth);
    }

    /// <summary>
    /// Returns the position just past the mark that ends the cell starting at start. Nested cells
    /// are found by the inner-cell flag in the paragraph properties; top-level cells are found by a
    /// character with code 7.
    /// </summary>
    protected int SkipCellEnd(int start, uint depth) {
        int position = start;
        if (depth > 1) {
            Paragraphs2 properties = document.GetParagraphProperties().GetAt(start);
            RowState state = new RowState(properties);
            // This check advances one character at a time and looks up properties at each step
            // rather than jumping from mark to mark.
            while (!state.IsInnerCellEnd) {
                position++;
                properties = document.GetParagraphProperties().GetAt(position);
                state = new RowState(properties);
            }

            position++;
        }
        else {
            while (document.GetText().GetChar(position) != 7) {
                position++;
            }

            position++;
        }

        return position;
    }

    /// <summary>
    /// Holds the table flags of a single paragraph. Fields left unset by the items keep their
    /// defaults: false, and a depth of 0.
    /// </summary>
    internal sealed class RowState {
        public bool InTable;

        public bool IsRowEnd;

        public bool IsInnerRowEnd;

        public bool IsInnerCellEnd;

        public uint Depth;

        public RowState(Paragraphs2 properties) {
            foreach (BlockItem item in properties.GetItems()) {
                // Items are applied in order, so a later item for the same flag replaces an
                // earlier one.
                switch ((SprmCode)item.GetSprm().Encode()) {
                case SprmCode.sprmPFInTable:
                    InTable = item.GetOperand()[0] == 1;
                    break;
                case SprmCode.sprmPFTtp:
                    IsRowEnd = item.GetOperand()[0] == 1;
                    break;
                case SprmCode.sprmPFInnerTableCell:
                    IsInnerCellEnd = item.GetOperand()[0] == 1;
                    break;
                case SprmCode.sprmPFInnerTtp:
                    IsInnerRowEnd = item.GetOperand()[0] == 1;
                    break;
                // Any nonzero depth also sets InTable. A later in-table item with operand 0 can
                // still clear it again.
                case SprmCode.sprmPItap:
                    Depth = BitConverter.ToUInt32(item.GetOperand(), 0);
                    if (Depth > 0) {
                        InTable = true;
                    }

                    break;
                }
            }
        }
    }
}
/// <summary>
/// Chosen for any text that starts with one of the TextScale labels, and registered under every
/// such label.
/// </summary>
internal sealed class PrefixHandler2 : ParserBase2 {

    public override bool CanParse(string text) {
        return FindScale(text) != null;
    }

    /// <summary>
    /// Relies on CanParse having matched; if no label matches, scale is null and this line throws.
    /// The remaining text after the label is trimmed and becomes the current name, and the null
    /// result carries no command.
    /// </summary>
    public override CommandResult ParseCore(string path) {
        TextScale scale = FindScale(path);
        Resolver.AddPoints(scale.GetPoints(), true);
        Resolver.SelectPoints(scale.GetPoints());
        SetCurrentName(TextUtils.TrimBeforeSuffix(path.Substring(scale.GetLabel().Length)));
        return null;
    }

    /// <summary>
    /// Labels are tested in GetAll order and the first prefix match wins, so if one label is a
    /// prefix of another, their order decides which scale is used.
    /// </summary>
    private static TextScale FindScale(string text) {
        foreach (TextScale scale in TextScale.GetAll()) {
            if (!text.StartsWith(scale.GetLabel())) {
                continue;
            }

            return scale;
        }

        return null;
    }

    /// <summary>
    /// Uses Dictionary.Add, which throws ArgumentException if a label is already registered,
    /// including a label that appears twice in GetAll.
    /// </summary>
    internal override void Load(Dictionary<string, ParserBase2> parsers) {
        foreach (TextScale scale in TextScale.GetAll()) {
            parsers.Add(scale.GetLabel(), this);
        }
    }
}
/// <summary>
/// Base for text fields that hold an enabled flag, read from XML and copied between nodes, and a
/// locked flag that is only set in code and by CopyFrom.
/// </summary>
internal abstract class TextFieldBase : DocumentNode2 {
    private bool locked;

    private bool enabled = true;

    internal TextFieldBase(DocumentContext4 context, bool enabled = true)
        : base(context) {
        this.enabled = enabled;
    }

    /// <summary>
    /// A missing or empty attribute leaves the field enabled. Any other value enables it only if it
    /// equals one specific string; everything else disables it, whatever the constructor set.
    /// </summary>
    internal override void LoadXml(XmlElement element) {
        string value = XpsParsingHelpers.GetStringAttribute(element, StringTable5.Lookup(-844220435), false);
        enabled = string.IsNullOrEmpty(value) || value == StringTable5.Lookup(-844711448);
    }

    public bool GetEnabled() {
        return enabled;
    }

    public void SetEnabled(bool value) {
        enabled = value;
    }

    internal bool IsLocked() {
        return locked;
    }

    internal void SetLocked(bool value) {
        locked = value;
    }

    /// <summary>
    /// The cast throws InvalidCastException when source is not a TextFieldBase. Both flags are
    /// copied; nothing else on the node is.
    /// </summary>
    internal override void CopyFrom(DocumentNode2 source) {
        TextFieldBase other = (TextFieldBase)source;
        enabled = other.enabled;
        locked = other.locked;
    }

    /// <summary>
    /// Subclasses take the text and may move location by reference, so callers should read location
    /// again after the call.
    /// </summary>
    internal abstract string MeasureText(string text, ref PointF location);
}
internal sealed class SectionHeaders : Section, IBlockProvider {
    private HeaderFooterBlock firstPageHeader;

    private HeaderFooterBlock evenPageHeader;

    private HeaderFooterBlock oddPageHeader;

    private HeaderFooterBlock titlePageHeader;

    private bool titlePage;

    internal HeaderFooterBlock GetFirstPageHeader() {
        return firstPageHeader;
    }

    internal void SetFirstPageHeader(HeaderFooterBlock value) {
        firstPageHeader = value;
    }

    internal HeaderFooterBlock GetEvenPageHeader() {
        return evenPageHeader;
    }

    internal void SetEvenPageHeader(HeaderFooterBlock value) {
        evenPageHeader = value;
    }

    internal HeaderFooterBlock GetOddPageHeader() {
        return oddPageHeader;
    }

    internal void SetOddPageHeader(HeaderFooterBlock value) {
        oddPageHeader = value;
    }

    internal HeaderFooterBlock GetTitlePageHeader() {
        return titlePageHeader;
    }

    internal void SetTitlePageHeader(HeaderFooterBlock value) {
        titlePageHeader = value;
    }

    public bool HasTitlePage() {
        return titlePage;
    }

    public QualifiedName2[] GetTables() {
        return new QualifiedName2[0];
    }

    /// <summary>
    /// Always returns four children in a fixed order: first, even, odd, then title page. Each
    /// header is added even when it is null.
    /// </summary>
    public ChildNode[] GetGlyphs() {
        List<ChildNode> children = new List<ChildNode>();
        children.Add(
            new ChildNode(StringTable5.Lookup(-844748791), firstPageHeader)
        );
        children.Add(
            new ChildNode(StringTable5.Lookup(-844736838), evenPageHeader)
        );
        children.Add(
            new ChildNode(StringTable5.Lookup(-844726677), oddPageHeader)
        );
        children.Add(
            new ChildNode(StringTable5.Lookup(-844726658), titlePageHeader)
        );
        return children.ToArray();
    }
}
internal sealed class ViewSetting : IBlockProvider, INamed2 {
    internal enum ViewMode {
        None,
        Outline,
        Normal,
        Print
    }

    /// <summary>
    /// Starts in Print mode until SetMode changes it.
    /// </summary>
    private ViewMode mode = ViewMode.Print;

    /// <summary>
    /// Gives one name/value pair, with the value being the style name of the current mode; GetLabel
    /// returns the same name.
    /// </summary>
    public QualifiedName2[] GetTables() {
        return new QualifiedName2[1] {
            new QualifiedName2(StringTable5.Lookup(-844727135), StyleNames.GetStyleName(mode))
        };
    }

    public ChildNode[] GetGlyphs() {
        return new ChildNode[0];
    }

    public string GetLabel() {
        return StyleNames.GetStyleName(mode);
    }

    internal ViewMode GetMode() {
        return mode;
    }

    internal void SetMode(ViewMode value) {
        mode = value;
    }
}
/// <summary>
/// Each field is reachable by name hash through the get, set and invoke overrides, which fall back
/// to the base class for any hash they do not handle.
/// </summary>
internal class Dimensions3 : MemberAccessor {
    /// <summary>
    /// Static and writable; ApplyDefaults reads it when each instance is built, so a change affects
    /// only instances created after it.
    /// </summary>
    public static int DefaultSize = 72;

    public double Scale;

    public double Weight;

    public double Offset;

    public bool Hidden;

    public bool Mirrored;

    public double Gutter;

    public double Top;

    public double Bottom;

    public double Left;

    public double Right;

    public Dimensions3() {
        ApplyDefaults(this);
    }

    /// <summary>
    /// With the default size of 72, Top, Left and Right become 72, Bottom becomes 72 / 3.0 = 24,
    /// Gutter becomes 36 and Scale becomes 1. Weight and Offset stay 0.
    /// </summary>
    protected static void ApplyDefaults(Dimensions3 target) {
        target.Top = (double)DefaultSize;
        target.Left = (double)DefaultSize;
        target.Right = (double)DefaultSize;
        target.Mirrored = false;
        target.Bottom = (double)DefaultSize / 3.0;
        target.Hidden = false;
        target.Scale = 1.0;
        target.Gutter = 36.0;
    }

    /// <summary>
    /// Edges are compared through the virtual getters, so an override changes the result; Hidden,
    /// Mirrored and Gutter are not compared.
    /// </summary>
    public virtual bool IsSameAs(Dimensions3 other) {
        return Scale == other.Scale
            && GetTop() == other.GetTop()
            && GetBottom() == other.GetBottom()
            && GetLeft() == other.GetLeft()
            && GetRight() == other.GetRight()
            && Weight == other.Weight
            && Offset == other.Offset;
    }

    /// <summary>
    /// Builds a plain Dimensions3 through the constructor, so Hidden, Mirrored and Gutter take the
    /// defaults rather than this instance's values.
    /// </summary>
    public virtual Dimensions3 Clone() {
        Dimensions3 copy = new Dimensions3();
        copy.Scale = Scale;
        copy.Top = GetTop();
        copy.Bottom = GetBottom();
        copy.Left = GetLeft();
        copy.Right = GetRight();
        copy.Weight = Weight;
        copy.Offset = Offset;
        return copy;
    }

    public virtual double GetTop() {
        return Top;
    }

    public virtual double GetBottom() {
        return Bottom;
    }

    public virtual double GetRight() {
        return Right;
    }

    public virtual double GetLeft() {
        return Left;
    }

    /// <summary>
    /// Can only lower the value. Example: Top 72 with SetTop(100) stays 72, while SetTop(50) gives
    /// 50.
    /// </summary>
    public virtual double SetTop(double value) {
        Top = Math.Min(Top, value);
        return Top;
    }

    /// <summary>
    /// Assigns Top directly, so unlike SetTop it can also raise the value.
    /// </summary>
    public virtual double SetTopValue(double value) {
        Top = value;
        return Top;
    }

    public virtual double SetBottom(double value) {
        Bottom = Math.Min(Bottom, value);
        return Bottom;
    }

    public virtual double SetRight(double value) {
        Right = Math.Min(Right, value);
        return Right;
    }

    public virtual double SetLeft(double value) {
        Left = Math.Min(Left, value);
        return Left;
    }

    /// <summary>
    /// Some hashes assign a field directly while others go through the lowering setters, so the
    /// same edge can be set either way. Every case returns the given value, not the stored one.
    /// </summary>
    public override double SetNumberField(string name, int hash, double value, bool option) {
        switch (hash) {
        case 81613653:
            Left = value;
            return value;
        case 152858073:
            SetBottom(value);
            return value;
        case 269704935:
            SetTop(value);
            return value;
        case 403389614:
            SetRight(value);
            return value;
        case 869835982:
            Right = value;
            return value;
        case 920681479:
            Offset = value;
            return value;
        case 1091183033:
            Bottom = value;
            return value;
        case 1239184889:
            Scale = value;
            return value;
        case 1569727974:
            Weight = value;
            return value;
        case 1849720583:
            Top = value;
            return value;
        case 1861792571:
            Gutter = value;
            return value;
        case 2072926069:
            SetLeft(value);
            return value;
        default:
            return base.SetNumberField(name, hash, value, option);
        }
    }

    /// <summary>
    /// Converts the value through ValueConverter2 before storing it, and also handles the two
    /// boolean fields. Every case returns the original object.
    /// </summary>
    public override object SetField(
        string name,
        int hash,
        object value,
        bool option
    ) {
        switch (hash) {
        case 81613653:
            Left = (double)ValueConverter2.ToDouble(value);
            return value;
        case 152858073:
            SetBottom((double)ValueConverter2.ToDouble(value));
            return value;
        case 269704935:
            SetTop((double)ValueConverter2.ToDouble(value));
            return value;
        case 403389614:
            SetRight((double)ValueConverter2.ToDouble(value));
            return value;
        case 869835982:
            Right = (double)ValueConverter2.ToDouble(value);
            return value;
        case 920681479:
            Offset = (double)ValueConverter2.ToDouble(value);
            return value;
        case 1091183033:
            Bottom = (double)ValueConverter2.ToDouble(value);
            return value;
        case 1239184889:
            Scale = (double)ValueConverter2.ToDouble(value);
            return value;
        case 1569727974:
            Weight = (double)ValueConverter2.ToDouble(value);
            return value;
        case 1670928965:
            Hidden = ValueConverter2.ToBoolean(value);
            return value;
        case 1849720583:
            Top = (double)ValueConverter2.ToDouble(value);
            return value;
        case 1861792571:
            Gutter = (double)ValueConverter2.ToDouble(value);
            return value;
        case 2018015673:
            Mirrored = ValueConverter2.ToBoolean(value);
            return value;
        case 2072926069:
            SetLeft((double)ValueConverter2.ToDouble(value));
            return value;
        default:
            return base.SetField(name, hash, value, option);
        }
    }

    /// <summary>
    /// Each hash that returns a PropertyAccessor here is one of the method hashes that InvokeMethod
    /// handles, so the accessor can later be invoked with that hash.
    /// </summary>
    public override object GetField(
        string name,
        int hash,
        bool option,
        bool option2,
        bool option3
    ) {
        switch (hash) {
        case 81613653:
            return Left;
        case 146185047:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732517), 146185047);
        case 152858073:
            return GetBottom();
        case 230382178:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732682), 230382178);
        case 264382889:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732493), 264382889);
        case 269704935:
            return GetTop();
        case 295946290:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732848), 295946290);
        case 376023956:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732642), 376023956);
        case 377296074:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732619), 377296074);
        case 403389614:
            return GetRight();
        case 869835982:
            return Right;
        case 920681479:
            return Offset;
        case 1091183033:
            return Bottom;
        case 1239184889:
            return Scale;
        case 1366766270:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732529), 1366766270);
        case 1421373777:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732821), 1421373777);
        case 1491924037:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732708), 1491924037);
        case 1569727974:
            return Weight;
        case 1670928965:
            return Hidden;
        case 1677543382:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732667), 1677543382);
        case 1849720583:
            return Top;
        case 1861792571:
            return Gutter;
        case 1904467902:
            return new PropertyAccessor(this, StringTable5.Lookup(-843732735), 1904467902);
        case 2018015673:
            return Mirrored;
        case 2072926069:
            return GetLeft();
        default:
            return base.GetField(name, hash, option, option2, option3);
        }
    }

    /// <summary>
    /// Split at 920681479: smaller hashes are resolved in the first block, which always returns,
    /// and larger ones reach the second switch. Boolean fields fall through to the base.
    /// </summary>
    public override double GetNumberField(string name, int hash, bool option, bool option2) {
        int num = hash;
        if (num <= 920681479) {
            switch (num) {
            default:
                switch (num) {
                case 152858073:
                    break;
                case 269704935:
                    return GetTop();
                case 403389614:
                    return GetRight();
                case 869835982:
                    return Right;
                default:
                    if (num == 920681479) {
                        return Offset;
                    }

                    return base.GetNumberField(name, hash, option, option2);
                }

                return GetBottom();
            case 81613653:
                return Left;
            }
        }

        switch (num) {
        case 1091183033:
            return Bottom;
        case 1239184889:
            return Scale;
        case 1569727974:
            return Weight;
        case 1849720583:
            return Top;
        case 1861792571:
            return Gutter;
        case 2072926069:
            return GetLeft();
        default:
            return base.GetNumberField(name, hash, option, option2);
        }
    }

    /// <summary>
    /// Split at 376023956. Setter cases convert args[0] and IsSameAs casts args[0], so those calls
    /// need at least one argument. An unmatched hash in either branch reaches the base call.
    /// </summary>
    public override object InvokeMethod(string name, int hash, object[] args) {
        int num = hash;
        if (num <= 376023956) {
            switch (num) {
            case 146185047:
                return Clone();
            case 230382178:
                return GetBottom();
            default:
                switch (num) {
                case 264382889:
                    return IsSameAs((Dimensions3)args[0]);
                case 295946290:
                    return SetLeft((double)ValueConverter2.ToDouble(args[0]));
                case 376023956:
                    return SetTopValue((double)ValueConverter2.ToDouble(args[0]));
                }

                break;
            }
        } else {
            switch (num) {
            case 1421373777:
                return SetRight((double)ValueConverter2.ToDouble(args[0]));
            case 1677543382:
                return SetBottom((double)ValueConverter2.ToDouble(args[0]));
            case 1904467902:
                return GetLeft();
            case 1491924037:
                return GetRight();
            case 1366766270:
                return GetTop();
            case 377296074:
                return SetTop((double)ValueConverter2.ToDouble(args[0]));
            }
        }

        return base.InvokeMethod(name, hash, args);
    }

    /// <summary>
    /// Adds fourteen names in a fixed order before the base class adds its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-845008917));
        names.Add(StringTable5.Lookup(-845009002));
        names.Add(StringTable5.Lookup(-845008903));
        names.Add(StringTable5.Lookup(-845008933));
        names.Add(StringTable5.Lookup(-843732598));
        names.Add(StringTable5.Lookup(-843732576));
        names.Add(StringTable5.Lookup(-843732546));
        names.Add(StringTable5.Lookup(-843732403));
        names.Add(StringTable5.Lookup(-843732390));
        names.Add(StringTable5.Lookup(-843732374));
        names.Add(StringTable5.Lookup(-843732473));
        names.Add(StringTable5.Lookup(-844739764));
        names.Add(StringTable5.Lookup(-844737428));
        names.Add(StringTable5.Lookup(-844463436));
        base.ListProperties(names);
    }
}
