/// <summary>
/// Groups several independent internal types of the spreadsheet library. CommentsReader walks a
/// comments XML part with an XmlTokenReader: it checks the root, collects author names into a list,
/// and then applies each comment's cell, author index and rich-text runs to the sheet's comment
/// collection. CellRecordReader4 decodes binary cell records. It splits per-row column offset
/// tables into runs, reads typed values, shared and text formulas, and formats durations.
/// CurrentStyle, LastXfIndex, CellsByIndex and DurationValue carry state between its calls. The
/// other types build a rounded-rectangle outline, tile an inner cursor over a grid, serialize a
/// chart 3D view record and a header-plus-chunks record body, and compute a big-integer value from
/// a derived exponent.
/// </summary>
internal sealed class CommentsReader {
    private WorkbookLoadContext loadContext;
    /// <summary>
    /// Sheet context whose mac member supplies the comment collection and the object passed in when
    /// new fonts are built.
    /// </summary>
    private SheetContext3 sheetContext;
    private ColorPalette2 palette;
    /// <summary>
    /// Author names in document order. A comment's author attribute is an index into this list, so
    /// positions must match element order.
    /// </summary>
    private System.Collections.ArrayList authors;
    internal CommentsReader(WorkbookLoadContext context, SheetContext3 sheet) {
        loadContext = context;
        sheetContext = sheet;
        palette = loadContext.SourceWorkbook.Worksheets.cjes();
        authors = new System.Collections.ArrayList();
    }
    /// <summary>
    /// CheckRoot throws unless the first content node is the expected root element; an empty root
    /// returns at once. Each child is then sent to the comment-list or author-list reader, or
    /// skipped. Every branch consumes the current node, which lets the loop reach the closing
    /// EndElement instead of spinning.
    /// </summary>
    internal void ReadCommentsRoot(XmlTokenReader reader) {
        CheckRoot(reader);
        if (reader.IsEmptyElement()) {
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement) {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element || reader.IsEmptyElement()) {
                reader.SkipElementContent();
            } else if (reader.GetQualifiedName() == StringTable.xjd(-301122524)) {
                ReadCommentList(reader);
            } else if (reader.GetQualifiedName() == StringTable.xjd(-301122497)) {
                ReadAuthors(reader);
            } else {
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Fills authors from the matching child elements and ignores all others, then consumes the
    /// closing tag with SkipNode.
    /// </summary>
    [BoolFlag(true)]
    private void ReadAuthors(XmlTokenReader reader) {
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement) {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element) {
                reader.SkipElementContent();
            } else if (reader.GetQualifiedName() == StringTable.xjd(-301122519)) {
                // An empty author element still adds an entry so later indices stay aligned. With
                // authors A, (empty), B, index 2 still resolves to B.
                if (reader.IsEmptyElement()) {
                    authors.Add(string.Empty);
                    reader.SkipElementContent();
                } else {
                    authors.Add(reader.ReadElementText());
                }
            } else {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }
    /// <summary>
    /// Passes each non-empty matching child to ReadComment; empty or other elements are skipped,
    /// and SkipNode consumes the closing tag.
    /// </summary>
    private void ReadCommentList(XmlTokenReader reader) {
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement) {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element || reader.IsEmptyElement()) {
                reader.SkipElementContent();
            } else if (reader.GetQualifiedName() == StringTable.xjd(-301122550)) {
                ReadComment(reader);
            } else {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }
    /// <summary>
    /// The attributes give the cell reference, the author index and the identifier. The referenced
    /// cell's comment is fetched from the sheet and the nested text element is parsed into it.
    /// Throws InvalidData if the cell reference attribute is missing or empty.
    /// </summary>
    private void ReadComment(XmlTokenReader reader) {
        string cellName = null;
        // Stays -1 when the attribute is absent, and the range check below then rejects it.
        int authorIndex = -1;
        int index;
        string attributeName;
        Aspose.Cells.Comment comment;
        string identifier = null;
        if (reader.HasAttributes()) {
            while (reader.MoveToNextAttribute()) {
                attributeName = reader.GetQualifiedName();
                if (attributeName == StringTable.xjd(-301281865)) {
                    cellName = reader.GetValue();
                } else if (attributeName == StringTable.xjd(-301122556)) {
                    authorIndex = reader.ReadValueInt(0);
                } else if (attributeName == StringTable.xjd(-301151669)) {
                    identifier = reader.ReadValueString();
                }
            }
            // Runs after the attribute walk so the element checks below act on the element rather
            // than on the last attribute.
            reader.ResetToRoot();
        }
        if (string.IsNullOrEmpty(cellName)) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301151679));
        }
        // Only the first cell of a range reference is used, so "B2:D5" becomes "B2".
        index = cellName.IndexOf(':');
        if (index > -1) {
            cellName = cellName.Substring(0, index);
        }
        // Every occurrence of a table string is removed before the name is converted into a row
        // and a column.
        cellName = cellName.Replace(StringTable.xjd(-301351161), string.Empty);
        int row, column;
        Aspose.Cells.CellsHelper.CellNameToIndex(cellName, out row, out column);
        // ccwt gives the position of this row and column's comment in the collection, and the
        // indexer returns that comment, which is then updated in place.
        index = sheetContext.mac.ciym.ccwt(row, column);
        comment = sheetContext.mac.ciym[index];
        // Out-of-range indices, including the -1 default, leave the author field untouched. With
        // two collected authors, only 0 and 1 are applied.
        if (authorIndex < authors.Count && authorIndex >= 0) {
            comment.ccwk = (string)authors[authorIndex];
        }
        // Assigned even when the attribute is absent, so the identifier then becomes null.
        comment.ccwl = identifier;
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        // Only the text child is parsed; every other child is skipped.
        while (DocumentHelpers.AdvanceToStart(reader)) {
            if (reader.GetQualifiedName() == StringTable.xjd(-301361690)) {
                ReadCommentText(reader, comment);
            } else {
                reader.SkipElementContent();
            }
        }
    }
    /// <summary>
    /// Collects the text element's children as runs, then concatenates their text into the comment
    /// and requests a font span for each run. Rich runs come from ReadRun and may carry a font;
    /// bare text children become runs with no font.
    /// </summary>
    private void ReadCommentText(XmlTokenReader reader, Aspose.Cells.Comment comment) {
        if (reader.IsEmptyElement()) {
            reader.SkipElementContent();
            return;
        }
        hvv run;
        System.Collections.ArrayList runs = new System.Collections.ArrayList();
        reader.Read();
        int runIndex, position;
        Aspose.Cells.Font font;
        hvv plainRun;
        System.Text.StringBuilder text;
        int length;
        while (reader.GetNodeType() != NodeKind2.EndElement) {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element || reader.IsEmptyElement()) {
                reader.SkipElementContent();
            } else if (reader.GetQualifiedName() == StringTable.xjd(-301432573)) {
                hvv richRun = ReadRun(reader);
                runs.Add(richRun);
            } else if (reader.GetQualifiedName() == StringTable.xjd(-301371552)) {
                plainRun = new hvv();
                string space = reader.GetAttributeValue(StringTable.xjd(-301125596), null);
                // Text mode is on only when the attribute named by one table string equals another
                // table string. It is switched off right after reading so later elements are read
                // normally.
                reader.SetInTextMode(space == StringTable.xjd(-301121937));
                plainRun.bkmm = reader.ReadElementText();
                reader.SetInTextMode(false);
                runs.Add(plainRun);
            } else {
                reader.SkipElementContent();
            }
        }
        // Consumes the closing tag of the text element before the runs are applied.
        reader.SkipNode();
        text = new System.Text.StringBuilder();
        position = 0;
        // Positions are running character offsets. Runs "Ab" and "cde" produce spans at 0 with
        // length 2 and at 2 with length 3, and the text "Abcde". Runs with null text are skipped
        // and do not advance the position.
        for (runIndex = 0; runIndex < runs.Count; runIndex++) {
            run = (hvv)runs[runIndex];
            if (run.bkmm != null) {
                length = run.bkmm.Length;
                // A span is requested for every run that has text, but a font is attached only
                // when the run parsed one.
                Aspose.Cells.FontSetting setting = comment.ccwq().ceqt(position, length);
                font = null;
                if (run.bkml != null) {
                    // A new Font is filled from the run's parsed entry through ajwc and then set
                    // on the span with cfga.
                    font = new Aspose.Cells.Font(sheetContext.mac.cixw, null, true);
                    run.bkml.ajwc(font);
                    setting.cfga(font);
                }
                position += length;
                text.Append(run.bkmm);
            }
        }
        // The concatenated text is stored after all spans have been created.
        comment.ccwq().ceql = text.ToString();
    }
    /// <summary>
    /// The font child becomes bkml via StylesReader.ReadFontEntry, the text child becomes bkmm, and
    /// anything else is skipped. If several text children occur, the last one wins. An empty run
    /// element throws InvalidData.
    /// </summary>
    private hvv ReadRun(XmlTokenReader reader) {
        if (reader.IsEmptyElement()) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301151325));
        }
        hvv run = new hvv();
        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement) {
            reader.MoveToContent();
            if (reader.GetNodeType() == NodeKind2.Element && reader.GetQualifiedName() == StringTable.xjd(-301122464) && !reader.IsEmptyElement()) {
                run.bkml = StylesReader.ReadFontEntry(reader, loadContext.SourceWorkbook.Worksheets, StringTable.xjd(-301122466));
            } else if (reader.GetNodeType() == NodeKind2.Element && reader.GetQualifiedName() == StringTable.xjd(-301371552) && !reader.IsEmptyElement()) {
                string space = reader.GetAttributeValue(StringTable.xjd(-301125596), null);
                reader.SetInTextMode(space == StringTable.xjd(-301121937));
                run.bkmm = reader.ReadElementText();
                reader.SetInTextMode(false);
            } else {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
        return run;
    }
    /// <summary>
    /// Moves past leading non-content nodes, then throws InvalidData unless the current node is an
    /// element with the expected root name.
    /// </summary>
    private void CheckRoot(XmlTokenReader reader) {
        reader.MoveToContent();
        if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301075558)) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301151349));
        }
    }
}
/// <summary>
/// Merge returns the result of the point's acdg call with the stored Context.
/// </summary>
internal sealed class ContextApplier : BaseVisitor {
    protected readonly FieldElement2 Context;
    public ContextApplier(FieldElement2 context) {
        Context = context;
    }
    public IPoint Merge(IPoint point) {
        return point.acdg(Context);
    }
}
internal sealed class EmptyPlaceholder3 {
    public EmptyPlaceholder3() {
    }
}
internal sealed class RoundedRectangleShape3 : ShapeBase {
    internal RoundedRectangleShape3(RenderContext context, float width, float height, ShapeRenderer2 renderer) : base(context, width, height, (ShapeObject)renderer) {
    }
    /// <summary>
    /// The corner radius is a fraction of the shorter side. It comes from the current frame's first
    /// IndexPair2 row divided by ShapeScale, or is 0.2 when there is no frame or no pair. A radius
    /// of zero or less, negative adjustments included, yields a plain rectangle.
    /// </summary>
    internal override System.Drawing.Drawing2D.GraphicsPath CreateRoundedPath(System.Drawing.RectangleF bounds) {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        float radius;
        if (RenderContext2.GetFrame() != null) {
            if (RenderContext2.GetFrame().buyr.Count > 0) {
                // With a pair value equal to half of ShapeScale, a 100 by 40 box gets radius 20.
                radius = System.Math.Min(bounds.Width, bounds.Height) * System.Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().buyr[0]).GetRow()) / ShapeScale;
            } else {
                radius = System.Math.Min(bounds.Width, bounds.Height) * 0.2f;
            }
        } else {
            // With bounds 100 by 40 and no frame, the radius is 40 * 0.2 = 8, so each corner arc
            // sits in a 16 by 16 square.
            radius = System.Math.Min(bounds.Width, bounds.Height) * 0.2f;
        }
        if (radius <= 0f) {
            path.AddRectangle(bounds);
            path.CloseFigure();
            return path;
        }
        // The four quarter arcs are added clockwise from the top-left, moving the corner square to
        // top-right, bottom-right and bottom-left in turn, and CloseFigure supplies the straight
        // edges. In the 100 by 40 example the top-right square starts at x = Right - 16.
        float diameter = radius * 2f;
        System.Drawing.RectangleF corner;
        System.Drawing.SizeF size = new System.Drawing.SizeF(diameter, diameter);
        corner = new System.Drawing.RectangleF(bounds.Location, size);
        path.AddArc(corner, 180f, 90f);
        corner.X = bounds.Right - diameter;
        path.AddArc(corner, 270f, 90f);
        corner.Y = bounds.Bottom - diameter;
        path.AddArc(corner, 0f, 90f);
        corner.X = bounds.Left;
        path.AddArc(corner, 90f, 90f);
        path.CloseFigure();
        return path;
    }
}
/// <summary>
/// Tiles an inner cursor (buns) over a grid bounded by sourceColumns and sourceRows, anchored at
/// bunt. The outer position is kept in atek (major) and atel (minor). In vsb, bit 256 means the
/// inner cursor has a pending position, and bit 128 means the outer position currently coincides
/// with it.
/// </summary>
internal sealed class CellRangeCursor4 : TiledGrid {
    public CellRangeCursor4(ValueKind6 kind, ValueKind4 option, Cursor2 inner, FormulaValue2 origin, int columnCount, int rowCount) : base(kind, option, inner, origin, columnCount, rowCount) {
    }
    protected CellRangeCursor4(int flags, Cursor2 inner, FormulaValue2 origin, int columnCount, int rowCount) : base(flags, inner, origin, columnCount, rowCount) {
    }
    /// <summary>
    /// Copies keep the current flags, origin and sizes. Duplicate and DuplicateFor also copy the
    /// inner cursor, while Rebase and Reframe replace the inner cursor or the origin.
    /// </summary>
    public override Cursor2 Duplicate() {
        return new CellRangeCursor4(vsb, buns.Duplicate(), bunt, columns, rows);
    }
    public override Cursor2 DuplicateFor(EvalContext3 context) {
        return new CellRangeCursor4(vsb, buns.DuplicateFor(context), bunt, columns, rows);
    }
    public override Cursor2 Rebase(Cursor2 inner) {
        return new CellRangeCursor4(vsb, inner, bunt, columns, rows);
    }
    public override Cursor2 Reframe(FormulaValue2 origin) {
        return new CellRangeCursor4(vsb, buns, origin, columns, rows);
    }
    /// <summary>
    /// Records the request, then returns false only when major is past its range. If the inner
    /// cursor accepts the position, its begin and end indices are cached. Bits 256 and 128 are both
    /// set when it landed exactly on the request; otherwise only 256 stays. When the inner cursor
    /// refuses, both bits are cleared, since -385 is the complement of 384.
    /// </summary>
    public override bool TrySetPosition(int major, int minor) {
        atek = major;
        atel = minor;
        if (major >= sourceColumns) {
            return false;
        }
        if (buns.TrySetPosition(major, minor)) {
            minimumColumn = buns.BeginIndex();
            minimumRow = buns.EndIndex();
            if (minimumColumn == atek && minimumRow == atel) {
                vsb |= 384;
            } else {
                vsb |= 256;
                vsb &= -129;
            }
        } else {
            vsb &= -385;
        }
        return true;
    }
    /// <summary>
    /// Advances minor first and wraps to the next major, returning false once major runs past its
    /// end; with sourceRows 2, (0,1) moves to (1,0). While aligned, the inner cursor advances too,
    /// and alignment drops if it leaves this position; when it is exhausted, both bits clear. With
    /// only bit 256 set, alignment returns when the walk reaches the cached inner position.
    /// </summary>
    public override bool TryMoveNext() {
        atel++;
        if (atel >= sourceRows) {
            atek++;
            if (atek >= sourceColumns) {
                return false;
            }
            atel = 0;
        }
        if ((vsb & 128) != 0) {
            if (buns.TryMoveNext()) {
                minimumColumn = buns.BeginIndex();
                minimumRow = buns.EndIndex();
                if (minimumRow != atel || minimumColumn != atek) {
                    vsb &= -129;
                }
            } else {
                vsb &= -385;
            }
        } else if ((vsb & 256) != 0 && minimumRow == atel && minimumColumn == atek) {
            vsb |= 128;
        }
        return true;
    }
    /// <summary>
    /// Reports the inner cursor's current position only while aligned; otherwise it falls back to
    /// the inner cursor's start position.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 CurrentPosition() {
        if ((vsb & 128) == 0) {
            return buns.StartPosition();
        }
        return buns.CurrentPosition();
    }
    /// <summary>
    /// Start and end both report the fixed origin.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 StartPosition() {
        return bunt;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 EndPosition() {
        return bunt;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsRectangular() {
        return true;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstRow() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int LastRow() {
        return sourceColumns - 1;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstColumn() {
        return 0;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int LastColumn() {
        return sourceRows - 1;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override int StartIndex() {
        return 0;
    }
    /// <summary>
    /// Positions are counted from 0, so a 3 by 4 grid gives a last index of 11.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override int LastIndex() {
        return sourceColumns * sourceRows - 1;
    }
}
/// <summary>
/// Holds a 14-byte record with tag 4154: six two-byte fields at offsets 0 to 10 and a flag byte at
/// 12. The constructor fills defaults, which LoadFromChart overwrites.
/// </summary>
internal sealed class Chart3DViewRecord : TaggedBlock {
    internal Chart3DViewRecord() {
        SetTag((short)4154);
        SetSize((short)14);
        // By setter offset, the defaults are rotation 20, elevation 15, perspective 30, height
        // percent 100, depth percent 100 and gap depth 150, and the flag byte starts at zero.
        Data = new byte[14];
        Data[0] = 20;
        Data[2] = 15;
        Data[4] = 30;
        Data[6] = 100;
        Data[8] = 100;
        Data[10] = 150;
    }
    /// <summary>
    /// BitConverter writes in the machine's byte order. Rotation, depth and gap are cast to
    /// unsigned 16 bits, while elevation, perspective and height are signed, so an elevation of -10
    /// keeps its sign bits.
    /// </summary>
    internal void SetRotation(int value) {
        System.Array.Copy(System.BitConverter.GetBytes((ushort)value), 0, Data, 0, 2);
    }
    internal void SetElevation(int value) {
        System.Array.Copy(System.BitConverter.GetBytes((short)value), 0, Data, 2, 2);
    }
    internal void SetPerspective(int value) {
        System.Array.Copy(System.BitConverter.GetBytes((short)value), 0, Data, 4, 2);
    }
    internal void SetHeightPercent(int value) {
        System.Array.Copy(System.BitConverter.GetBytes((short)value), 0, Data, 6, 2);
    }
    internal void SetDepthPercent(int value) {
        System.Array.Copy(System.BitConverter.GetBytes((ushort)value), 0, Data, 8, 2);
    }
    internal void SetGapDepth(int value) {
        System.Array.Copy(System.BitConverter.GetBytes((ushort)value), 0, Data, 10, 2);
    }
    internal void LoadFromChart(Aspose.Cells.Charts.Chart chart) {
        SetRotation(chart.RotationAngle);
        SetElevation(chart.Elevation);
        // The perspective is stored doubled, so 30 is written as 60.
        SetPerspective(chart.Perspective * 2);
        SetHeightPercent(chart.HeightPercent);
        SetDepthPercent(chart.DepthPercent);
        SetGapDepth(chart.GapDepth);
        // Flags start at 20, which has bits 4 and 16 set. Masking with 251 drops bit 4, bit 1
        // marks axes that are not at right angles, bit 2 is set for the listed types, and bit 32
        // for 2D walls and gridlines. With auto scaling on, right-angle axes off and a Cone chart,
        // the byte is 20 | 1 | 2 = 23.
        byte flags = 20;
        if (!chart.AutoScaling) {
            flags &= 251;
        }
        if (!chart.RightAngleAxes) {
            flags |= 1;
        }
        switch (chart.Type) {
        case Aspose.Cells.Charts.ChartType.Bar3DClustered:
        case Aspose.Cells.Charts.ChartType.Column3DClustered:
        case Aspose.Cells.Charts.ChartType.Cone:
        case Aspose.Cells.Charts.ChartType.ConicalBar:
        case Aspose.Cells.Charts.ChartType.Cylinder:
        case Aspose.Cells.Charts.ChartType.CylindricalBar:
        case Aspose.Cells.Charts.ChartType.Pyramid:
        case Aspose.Cells.Charts.ChartType.PyramidBar:
            flags |= 2;
            break;
        }
        if (chart.WallsAndGridlines2D) {
            flags |= 32;
        }
        Data[12] = flags;
    }
}
/// <summary>
/// Pairs a header with byte chunks that are written back to back.
/// </summary>
internal sealed class RecordBody {
    internal byte[][] Chunks;
    internal byte[] Header;
    internal RecordBody(byte[] header, byte[][] chunks) {
        Chunks = chunks;
        Header = header;
    }
    /// <summary>
    /// Copies the header and then each chunk into buffer, advancing offset past each copy so the
    /// caller can keep writing after it. The buffer must have room for all of them. A 4-byte header
    /// and chunks of 10 and 6 bytes written from 0 leave offset at 20.
    /// </summary>
    internal void WriteTo(byte[] buffer, ref int offset) {
        System.Array.Copy(Header, 0, buffer, offset, Header.Length);
        offset = offset + Header.Length;
        for (int index = 0; index < Chunks.Length; index++) {
            System.Array.Copy(Chunks[index], 0, buffer, offset, Chunks[index].Length);
            offset = offset + Chunks[index].Length;
        }
    }
    internal byte[] GetHeader() {
        return Header;
    }
    internal byte[][] GetChunks() {
        return Chunks;
    }
}
/// <summary>
/// Decodes binary cell records for one sheet through a SheetTableBuilder. CurrentStyle gathers
/// style changes for the cell being built, LastXfIndex remembers the last format index,
/// CellsByIndex maps shared-formula indices to their first cell, and DurationValue holds a duration
/// until a format renders it.
/// </summary>
internal class CellRecordReader4 {
    [FieldFlag]
    internal SheetTableBuilder Context;
    [FieldFlag]
    internal Aspose.Cells.Cells Cells;
    [FieldFlag]
    internal Aspose.Cells.Style CurrentStyle;
    /// <summary>
    /// Stays -1 until the first ReadCustomFormat call, so the first real index always differs from
    /// it.
    /// </summary>
    internal int LastXfIndex;
    internal bool IsShared;
    internal System.Collections.Hashtable CellsByIndex;
    /// <summary>
    /// Seconds of the last duration read, rounded up. It is -1 before any is read and is reset to 0
    /// once rendered.
    /// </summary>
    internal double DurationValue = -1d;
    internal CellRecordReader4(SheetTableBuilder builder) {
        Context = builder;
        Cells = builder.TargetSheet.Cells;
        LastXfIndex = -1;
        IsShared = false;
        CellsByIndex = new System.Collections.Hashtable();
    }
    /// <summary>
    /// With littleEndian false the four bytes are reversed before conversion, so on a little-endian
    /// machine the bytes 00 00 01 00 read as 256.
    /// </summary>
    internal int ReadInt32(byte[] data, int offset, bool littleEndian) {
        int value;
        if (littleEndian) {
            value = System.BitConverter.ToInt32(data, offset);
        } else {
            byte[] buffer = new byte[4];
            System.Array.Copy(data, offset, buffer, 0, 4);
            System.Array.Reverse(buffer);
            value = System.BitConverter.ToInt32(buffer, 0);
        }
        return value;
    }
    /// <summary>
    /// Same walk as ApplyRowRuns, but it first requires the first data byte to be 5 and throws
    /// InvalidData otherwise.
    /// </summary>
    internal void ApplyRunStyles(int row, int runCount, byte[] data, byte[] columns) {
        if (data[0] != 5) {
            throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301320151));
        }
        ReadInt32(data, 8, true);
        int position = 0;
        int column = -1;
        int start = 0;
        // The column table holds one 16-bit offset per column, and FF FF marks a column with no
        // cell. This loop finds the first filled column and where its data starts; an empty table
        // leaves column at -1, which returns.
        while (position < columns.Length) {
            column++;
            if (columns[position] != 255 || columns[position + 1] != 255) {
                start = System.BitConverter.ToUInt16(columns, position);
                break;
            }
            position += 2;
        }
        if (column == -1) {
            return;
        }
        Aspose.Cells.Row targetRow = Cells.Rows[row];
        int nextColumn = column;
        int processed = 0;
        // A run's data spans from its start up to the next filled column's offset, or to the end
        // of data for the last run. For example, the table FF FF, 10 00, FF FF, 20 00 with two
        // runs gives column 1 bytes 16..31 and column 3 bytes 32 to the end.
        while (processed < runCount && position < columns.Length) {
            processed++;
            int end = data.Length;
            if (processed < runCount) {
                for (position += 2; position < columns.Length; position += 2) {
                    nextColumn++;
                    if (columns[position] != 255 || columns[position + 1] != 255) {
                        end = System.BitConverter.ToUInt16(columns, position);
                        break;
                    }
                }
            }
            // Cleared for each run, so a style is written back only if a style reader called from
            // CreateRunCell created one for this cell.
            CurrentStyle = null;
            Aspose.Cells.Cell cell = CreateRunCell(data, start, end - 1, targetRow, column);
            if (cell != null && CurrentStyle != null) {
                cell.cbjy(CurrentStyle);
            }
            column = nextColumn;
            start = end;
        }
    }
    /// <summary>
    /// Pairs each filled column with its slice of data, passes it to CreateRunCell, and then
    /// applies any style gathered in CurrentStyle. Null data or a non-positive run count does
    /// nothing.
    /// </summary>
    internal virtual void ApplyRowRuns(int row, int runCount, byte[] data, byte[] columns) {
        if (data == null || runCount <= 0) {
            return;
        }
        int position = 0;
        int column = -1;
        int start = 0;
        while (position < columns.Length) {
            column++;
            if (columns[position] != 255 || columns[position + 1] != 255) {
                start = System.BitConverter.ToUInt16(columns, position);
                break;
            }
            position += 2;
        }
        if (column == -1) {
            return;
        }
        Aspose.Cells.Row targetRow = Cells.Rows[row];
        int nextColumn = column;
        int processed = 0;
        while (processed < runCount && position < columns.Length) {
            processed++;
            int end = data.Length;
            if (processed < runCount) {
                for (position += 2; position < columns.Length; position += 2) {
                    nextColumn++;
                    if (columns[position] != 255 || columns[position + 1] != 255) {
                        end = System.BitConverter.ToUInt16(columns, position);
                        break;
                    }
                }
            }
            CurrentStyle = null;
            Aspose.Cells.Cell cell = CreateRunCell(data, start, end - 1, targetRow, column);
            if (cell != null && CurrentStyle != null) {
                cell.cbjy(CurrentStyle);
            }
            column = nextColumn;
            start = end;
        }
    }
    /// <summary>
    /// The base version creates nothing, so the run walks apply no style unless an override returns
    /// a cell.
    /// </summary>
    [BoolFlag(true)]
    internal virtual Aspose.Cells.Cell CreateRunCell(byte[] data, int start, int end, Aspose.Cells.Row row, int column) {
        return null;
    }
    /// <summary>
    /// Merges the style found under the 4-byte index into CurrentStyle under the given flags,
    /// taking CurrentStyle from the cell's style on first use. Returns the offset past the index
    /// even when no style matches.
    /// </summary>
    internal int ApplyStyleIndex(byte[] data, int offset, Aspose.Cells.Cell cell, int flags) {
        int index = System.BitConverter.ToInt32(data, offset);
        Aspose.Cells.Style style = Context.GetStyle(index, Context.aitd);
        if (style != null) {
            if (CurrentStyle == null) {
                CurrentStyle = cell.GetStyle(false);
            }
            WorkbookUtils.ApplyStyleFlags(style, CurrentStyle, flags);
        }
        offset += 4;
        return offset;
    }
    /// <summary>
    /// True when the unit's value lies between largestUnit and smallestUnit inclusive. Larger units
    /// have smaller values, so a range from largest 1 to smallest 8 covers values 1, 2, 4 and 8.
    /// </summary>
    private bool IsUnitInRange(uint largestUnit, uint smallestUnit, fxy unit) {
        return largestUnit <= (uint)unit && !(smallestUnit < (uint)unit);
    }
    /// <summary>
    /// True when the range is exactly this unit or when amount is at least 10.
    /// </summary>
    private bool IsSingleUnit(double amount, uint smallestUnit, uint largestUnit, fxy unit) {
        return smallestUnit == (uint)unit && largestUnit == (uint)unit || amount >= 10d;
    }
    /// <summary>
    /// The thresholds map values to units: 1 week, 2 day, 4 hour, 8 minute, 16 second, 32 below a
    /// second. largestUnit comes from the magnitude and smallestUnit from the finest non-zero
    /// remainder. For example, 90061 seconds gives largest 2 and smallest 16. Zero shows days only.
    /// A whole number of weeks keeps the format's smallestUnit, and the final clamp keeps
    /// smallestUnit from being coarser than largestUnit.
    /// </summary>
    private void DetectUnits(double seconds, FormatRecord3 format, ref uint smallestUnit, ref uint largestUnit) {
        double hour = 3600d;
        double day = hour * 24d;
        double week = day * 7d;
        largestUnit = format.ExtensionIdA;
        smallestUnit = format.ExtensionIdB;
        if (seconds == 0d) {
            largestUnit = 2u;
            smallestUnit = 2u;
        } else if (seconds >= week) {
            largestUnit = 1u;
        } else if (seconds >= day) {
            largestUnit = 2u;
        } else if (seconds >= hour) {
            largestUnit = 4u;
        } else if (seconds >= 60d) {
            largestUnit = 8u;
        } else if (seconds >= 1d) {
            largestUnit = 16u;
        } else {
            largestUnit = 32u;
        }
        if (System.Math.Floor(seconds) != seconds) {
            smallestUnit = 32u;
        } else if (seconds % 60d != 0d) {
            smallestUnit = 16u;
        } else if (seconds % hour != 0d) {
            smallestUnit = 8u;
        } else if (seconds % day != 0d) {
            smallestUnit = 4u;
        } else if (seconds % week != 0d) {
            smallestUnit = 2u;
        }
        if (smallestUnit < largestUnit) {
            smallestUnit = largestUnit;
        }
    }
    /// <summary>
    /// Renders DurationValue from the largest unit in range to the smallest and puts a separator
    /// string before every part after the first. Each unit takes the whole count of what remains
    /// and subtracts it only when a finer unit follows, so the last unit absorbs the rest. For
    /// example, 5400 seconds over hours to minutes gives 1 and 30. Returns null when no unit is in
    /// range.
    /// </summary>
    internal string FormatDuration(FormatRecord3 format) {
        int amount;
        double remaining;
        string text;
        uint smallestUnit, style, largestUnit;
        bool hasHours;
        double hour = 3600d;
        double day = hour * 24d;
        double week = day * 7d;
        style = format.Reserved;
        largestUnit = format.ExtensionIdA;
        smallestUnit = format.ExtensionIdB;
        // With IsSuppressed, the automatic range from DetectUnits replaces the format's stored
        // range.
        if (format.IsSuppressed) {
            DetectUnits(DurationValue, format, ref smallestUnit, ref largestUnit);
        }
        remaining = DurationValue;
        amount = (int)DurationValue;
        text = null;
        bool hasWeeks = false;
        bool hasDays = false;
        hasHours = false;
        bool hasMinutes = false;
        // Weeks appear only when they are the largest unit.
        if (largestUnit == 1u) {
            amount = (int)(remaining / week);
            if (smallestUnit != 1u) {
                remaining -= week * amount;
            }
            text = text + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301320068), amount, style, null);
            hasWeeks = true;
        }
        if (IsUnitInRange(largestUnit, smallestUnit, fxy.Days)) {
            amount = (int)(remaining / day);
            if (smallestUnit > 2u) {
                remaining -= day * amount;
            }
            text = text + (hasWeeks ? StringTable.xjd(-301351153) : string.Empty) + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301452498), amount, style, null);
            hasDays = true;
        }
        if (IsUnitInRange(largestUnit, smallestUnit, fxy.Hours)) {
            amount = (int)(remaining / hour);
            if (smallestUnit > 4u) {
                remaining -= hour * amount;
            }
            text = text + (hasDays ? StringTable.xjd(-301351153) : string.Empty) + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301320087), amount, style, null);
            hasHours = true;
        }
        if (IsUnitInRange(largestUnit, smallestUnit, fxy.Minutes)) {
            amount = (int)(remaining / 60d);
            if (smallestUnit > 8u) {
                remaining -= 60 * amount;
            }
            if (style == 0u) {
                IsSingleUnit((double)amount, smallestUnit, largestUnit, fxy.Minutes);
                text = text + (hasHours ? StringTable.xjd(-301351153) : string.Empty) + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301320090), amount, style, null);
            } else {
                text = text + (hasHours ? StringTable.xjd(-301351153) : string.Empty) + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301320090), amount, style, null);
            }
            hasMinutes = true;
        }
        if (IsUnitInRange(largestUnit, smallestUnit, fxy.Seconds)) {
            // Fractions of a second are truncated here.
            amount = (int)remaining;
            if (smallestUnit > 16u) {
                remaining -= amount;
            }
            if (style == 0u) {
                IsSingleUnit((double)amount, smallestUnit, largestUnit, fxy.Seconds);
                text = text + (hasMinutes ? StringTable.xjd(-301351153) : string.Empty) + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301320111), amount, style, null);
            } else {
                text = text + (hasMinutes ? StringTable.xjd(-301351153) : string.Empty) + NumberFormatter.aped(amount) + GetUnitSuffix(StringTable.xjd(-301320111), amount, style, null);
            }
        }
        return text;
    }
    /// <summary>
    /// Styles 0 and 1 return the abbreviation, which defaults to the unit name's first character.
    /// Other styles return a table prefix, the full unit name and a plural ending unless amount is
    /// 1.
    /// </summary>
    private string GetUnitSuffix(string unitName, int amount, uint style, string abbreviation) {
        string plural = amount == 1 ? string.Empty : StringTable.xjd(-301457276);
        if (abbreviation == null) {
            abbreviation = unitName.Substring(0, 1);
        }
        if (style == 0u) {
            return abbreviation ?? string.Empty;
        }
        if (style == 1u) {
            return abbreviation;
        }
        return StringTable.xjd(-301352415) + unitName + plural;
    }
    /// <summary>
    /// A repeat of the previous call's index is skipped entirely, so only the first of consecutive
    /// cells sharing an index goes through here. Format code 268 on a CellRecordReader2 instance
    /// renders DurationValue as the cell's string value. Other formats that have text set a custom
    /// number format on CurrentStyle.
    /// </summary>
    internal int ReadCustomFormat(byte[] data, int offset, Aspose.Cells.Cell cell) {
        int index = System.BitConverter.ToInt32(data, offset);
        if (LastXfIndex == index) {
            return offset + 4;
        }
        LastXfIndex = index;
        FormatRecord3 format = Context.GetColumnInfo(index);
        if (format == null) {
            return offset + 4;
        }
        string formatText = format.FormatText;
        if (format.FormatCode == 268 && this is CellRecordReader2) {
            string duration = FormatDuration(format);
            if (duration != null) {
                cell.cbka(ValueKind5.String, duration);
                // Reset so the same duration is not rendered again for a later cell.
                DurationValue = 0d;
            }
            if (!string.IsNullOrEmpty(duration) && CurrentStyle == null) {
                CurrentStyle = cell.GetStyle(false);
            }
        } else if (!string.IsNullOrEmpty(formatText)) {
            if (CurrentStyle == null) {
                CurrentStyle = cell.GetStyle(false);
            }
            CurrentStyle.SetCustom(formatText, true);
        }
        return offset + 4;
    }
    /// <summary>
    /// The first cell stored under a key wins, and duplicates are ignored.
    /// </summary>
    internal void RegisterCell(System.Collections.Hashtable table, int index, Aspose.Cells.Cell cell) {
        if (!table.ContainsKey(index)) {
            table.Add(index, cell);
        }
    }
    /// <summary>
    /// Hands the 4-byte index to the builder's ApplyFormula for this cell.
    /// </summary>
    internal int ApplyStyle(byte[] data, int offset, Aspose.Cells.Cell cell) {
        int index = System.BitConverter.ToInt32(data, offset);
        Context.ApplyFormula(cell, index);
        return offset + 4;
    }
    /// <summary>
    /// The first cell with an index gets formula bytes from GetPivotBytes at its own row and column
    /// and is registered, even when no bytes come back. Later cells with the same index copy the
    /// registered cell's formula instead, provided it is a formula cell.
    /// </summary>
    internal int ReadSharedFormula(byte[] data, int offset, Aspose.Cells.Cell cell) {
        int index = System.BitConverter.ToInt32(data, offset);
        ValueKind5 kind;
        object value;
        Aspose.Cells.Cell source;
        if (CellsByIndex.ContainsKey(index)) {
            // The value kind and value are captured before the copy and then written into the new
            // formula's cached result, with string values unwrapped from their CellText.
            kind = cell.cbju.bwad;
            value = cell.cbju.bwae;
            source = (Aspose.Cells.Cell)CellsByIndex[index];
            if (source != null && source.IsFormula) {
                cell.cbjy(source, Aspose.Cells.PasteType.Formulas, (Aspose.Cells.CopyOptions)null);
                FormulaCell formula = (FormulaCell)cell.cbju.bwae;
                formula.avcz = kind;
                formula.avda = kind == ValueKind5.String ? ((CellText)value).Text : value;
            }
            return offset + 4;
        }
        byte[] formulaData = Context.GetPivotBytes(index, cell.Row, cell.Column);
        if (formulaData != null) {
            cell.cbjy(formulaData, cell.Value, false);
        }
        RegisterCell(CellsByIndex, index, cell);
        return offset + 4;
    }
    /// <summary>
    /// Parses the text formula stored under the index relative to this cell's row and column, then
    /// sets the resulting tokens. Any exception in the lookup or the parse is caught and leaves the
    /// cell unchanged; the offset still advances by 4.
    /// </summary>
    internal int ReadFormulaText(byte[] data, int offset, Aspose.Cells.Cell cell) {
        FormulaParser3 parser;
        NamedReferenceParser reference;
        byte[] tokens;
        int index = System.BitConverter.ToInt32(data, offset);
        try {
            reference = Context.GetRowData(index);
            if (reference != null && !string.IsNullOrEmpty(reference.ajol)) {
                string formula = reference.ajol;
                parser = Context.airg.asoj();
                parser.adry(Cells.cbmq);
                parser.SetRowParseMode();
                parser.adrq = cell.Row;
                parser.adrr = (short)cell.Column;
                tokens = parser.ParseFormulaToBytes(formula);
                if (tokens != null) {
                    cell.cbjy(tokens, cell.Value, parser.IsStructuredRef);
                }
            }
        } catch {
        }
        return offset + 4;
    }
    /// <summary>
    /// Applies the RichTextCell found under the 4-byte index to the cell.
    /// </summary>
    internal int ReadDataValidation(byte[] data, int offset, Aspose.Cells.Cell cell) {
        int index = System.BitConverter.ToInt32(data, offset);
        RichTextCell richText = Context.aist.aobe(index);
        if (richText != null) {
            richText.ApplyToCell(cell);
        }
        return offset + 4;
    }
    /// <summary>
    /// Adds a note at this cell's row and column through the importer found under the index.
    /// </summary>
    internal int ReadCellRangeLink(byte[] data, int offset, Aspose.Cells.Cell cell) {
        int index = System.BitConverter.ToInt32(data, offset);
        CommentImporter importer = Context.GetChildSheet(index);
        if (importer != null) {
            importer.AddNoteAt(cell.Row, cell.Column);
        }
        return offset + 4;
    }
    /// <summary>
    /// Stores one value of the given type code in the cell and returns the offset after it.
    /// Numbers, dates, booleans and durations take 8 bytes; every other code takes 4.
    /// </summary>
    internal virtual int ReadCellValue(byte[] data, int offset, Aspose.Cells.Cell cell, byte valueType, bool asText) {
        CellText text, cached;
        System.DateTime date;
        double serial;
        switch (valueType) {
        case 2:
            double number = System.BitConverter.ToDouble(data, offset);
            cell.cbka(ValueKind5.Number, number);
            offset += 8;
            break;
        // The cached CellText is used only when the workbook's umr lookup returns non-null.
        // Formula cells and asText calls get a plain string, while other cells share the CellText
        // object and increment its Position counter.
        case 3:
            int stringIndex = System.BitConverter.ToInt32(data, offset);
            cached = (CellText)Context.StyleCache[stringIndex];
            if (cell.Worksheet.Workbook.Worksheets.cjbz.umr(cached) != null) {
                text = cached;
                if (cell.IsFormula | asText) {
                    cell.cbka(ValueKind5.String, text.Text);
                } else {
                    cell.sne(ValueKind5.String, text, false);
                    text.Position++;
                }
            }
            offset += 4;
            break;
        // The date is converted into the workbook's date system. A negative serial, meaning a date
        // before that system's start, is stored as formatted text instead of a number.
        case 5:
            date = WorkbookUtils.FromSerialDate(System.BitConverter.ToDouble(data, offset));
            serial = Aspose.Cells.CellsHelper.GetDoubleFromDateTime(date, cell.Worksheet.Workbook.Settings.Date1904);
            if (serial < 0d) {
                cell.cbka(ValueKind5.String, FormatDateValue(date));
            } else {
                cell.cbka(ValueKind5.Number, serial);
            }
            offset += 8;
            break;
        case 6:
            {
                // Any non-zero double reads as true.
                double flag = System.BitConverter.ToDouble(data, offset);
                cell.cbka(ValueKind5.Boolean, !(flag == 0d));
                offset += 8;
                break;
            }
        case 7:
            // The duration is rounded up (89.2 becomes 90) and kept for FormatDuration; no cell
            // value is set here.
            DurationValue = System.Math.Ceiling(System.BitConverter.ToDouble(data, offset));
            offset += 8;
            break;
        case 9:
            // The offset returned by ReadDataValidation is not used; it is advanced here instead.
            ReadDataValidation(data, offset, cell);
            offset += 4;
            break;
        default:
            offset += 4;
            break;
        }
        return offset;
    }
    /// <summary>
    /// Uses the current style's number format when it is a date/time format. Otherwise it falls
    /// back to DateTime.ToString with the current culture.
    /// </summary>
    internal string FormatDateValue(System.DateTime date) {
        if (CurrentStyle == null) {
            return date.ToString();
        }
        ChartFormat settings = Context.airg.asnf.Settings.ciwy();
        FormatEntry entry = settings.xoo(CurrentStyle);
        if (entry.ndt() == FormatFlags.DateTime) {
            return entry.ndt(settings.xpd(), System.TypeCode.DateTime, date).brtp();
        }
        return date.ToString();
    }
}
/// <summary>
/// The constructor defaults fill all four parts when no arguments are given. Equals has a side
/// effect: given a three-element array, it builds a KeyValueSlot from the second element, read as a
/// bool, and the third. It then passes the slot to the first element when that element is a
/// Workbook or LoadOptions.
/// </summary>
internal struct CacheToken {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal long Part1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal long Part2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal long Part3;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal long Part4;
    internal CacheToken(long part1 = 1552265383011598738L, long part2 = 4590523246045351972L, long part3 = 3405699399890991576L, long part4 = 6805410556442422415L) {
        Part1 = part1;
        Part2 = part2;
        Part3 = part3;
        Part4 = part4;
    }
    public override bool Equals(object obj) {
        object[] values = obj as object[];
        if (values != null && values.Length == 3) {
            KeyValueSlot slot = new KeyValueSlot();
            slot.First = (bool)values[1] ? ao.On : ao.Off;
            slot.Second = values[2];
            slot.Timestamp = slot.GetHashCode() ^ 3631347355L ^ 655705527L ^ 352221432L ^ 3791709501L;
            object target = values[0];
            if (target is Aspose.Cells.Workbook) {
                ((Aspose.Cells.Workbook)target).cirv.auxq(slot);
            } else if (target is Aspose.Cells.LoadOptions) {
                ((Aspose.Cells.LoadOptions)target).cftx(slot);
            }
        }
        // Falls back to ValueType equality, which returns false for any argument that is not a
        // CacheToken.
        return base.Equals(obj);
    }
}
/// <summary>
/// Initialize or InitializeFrom must run before ComputeAgreement, because the prime, generator and
/// source are null until then.
/// </summary>
internal sealed class DiffieHellmanAgreement {
    protected Org.BouncyCastle.Math.BigInteger Prime;
    protected Org.BouncyCastle.Math.BigInteger Generator;
    protected IByteStream Source;
    public DiffieHellmanAgreement() {
    }
    public void Initialize(Org.BouncyCastle.Math.BigInteger prime, Org.BouncyCastle.Math.BigInteger generator, IByteStream source) {
        Prime = prime;
        Generator = generator;
        Source = source;
    }
    public void InitializeFrom(BigIntPair parameters, IByteStream source) {
        Initialize(parameters.GetPrime(), parameters.GetGenerator(), source);
    }
    /// <summary>
    /// The exponent comes from the source, the prime and the three byte arrays. The result is the
    /// generator's cjla value with that exponent and the prime.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger ComputeAgreement(byte[] first, byte[] second, byte[] third) {
        Org.BouncyCastle.Math.BigInteger exponent = NonceDerivation.DeriveFromBytes(Source, Prime, first, second, third);
        return Generator.cjla(exponent, Prime);
    }
}
