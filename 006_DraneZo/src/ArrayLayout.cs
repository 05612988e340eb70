/*
 * Lays out a table-like construct: the first brace group picks the outer delimiter, and a
 * brace-style table also reads a column spec of alignment letters and border markers. The body up
 * to a terminator string is split into rows, and each row is split on '&' into cells. Rows are
 * stacked by PlaceBelow, each below the previous row or horizontal line. AlignColumns lines up the
 * cells, AlignCells applies per-column alignment, horizontal lines are widened to the full width,
 * and delimiter glyphs are added. BuildLayout runs these steps in order on two shared structures:
 * a row→cell→commands list and a row/column map holding only cell content.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

internal sealed partial class ArrayLayout : BaseRenderer
{
    /// <summary>
    /// Obtained once from the application context in the constructor. Used to create border line
    /// segments and the placeholder text for blank cells.
    /// </summary>
    private readonly IGraphicsFactory _graphicsFactory;

    public ArrayLayout(FormulaParser parser) : base(parser)
    {
        _graphicsFactory = AppContext2.GetInstance().GetGraphicsFactory();
    }

    public override bool AllowsMultiline()
    {
        return true;
    }

    public override bool CanHandle(String command)
    {
        // Exact, case-sensitive equality against a single stored command name.
        return StringTable5.Lookup(-843789316).Equals(command);
    }

    /// <summary>
    /// startPos indexes into rowItems where the command's arguments begin. Returns null when
    /// nothing was produced; otherwise sets the inherited pos field to the end of the consumed
    /// text. Every step mutates shared collections, so their order matters: rows are placed one by
    /// one, columns are aligned across all rows, per-column alignment follows, and only then are
    /// lines widened and delimiters added.
    /// </summary>
    public override List<CommandResult> BuildLayout(String rowItems, FontSpec2 font, FormulaParser.PenPosition position, int startPos)
    {
        String remainingStr = rowItems.Substring(startPos);
        Delimiter lineStyle = Delimiter.FromSymbol(TextScanner.ReadBraceContent(remainingStr));
        // IndexOf is relative to remainingStr, so adding one moves the absolute index just past
        // the first closing brace.
        startPos += remainingStr.IndexOf('}') + 1;
        List<ColumnSpec> columnStyleDeclaration = new List<ColumnSpec>();
        // Only the brace style reads a column spec; for other styles the spec list stays empty and
        // no border lines are drawn.
        startPos = ReadColumnStyles(startPos, rowItems, columnStyleDeclaration, lineStyle);
        // The body runs up to the first occurrence of the terminator string; if the terminator is
        // absent, IndexOf yields -1 and Substring throws ArgumentOutOfRangeException.
        String rowData = ExtractRowData(startPos, rowItems);
        List<List<List<CommandResult>>> rows = new List<List<List<CommandResult>>>();
        // Despite its name, this holds the vertical shift PlaceBelow applied to each row;
        // AlignCells later uses it to move bottom markers down to that row.
        Dictionary<int, float> rowWidth = new Dictionary<int, float>();
        Dictionary<int, bool> needBottomLine = new Dictionary<int, bool>();
        // Holds only each cell's content commands, without its border lines, so AlignCells can
        // move text without dragging the borders.
        Dictionary<int, Dictionary<int, List<CommandResult>>> cellDrawingInstructions = new Dictionary<int, Dictionary<int, List<CommandResult>>>();
        List<CommandResult> addedItems = new List<CommandResult>();
        List<CommandResult> currentRowInstructions = new List<CommandResult>();
        // Reference commands for vertical placement: either the last built row or the last
        // horizontal line, whichever came later.
        List<CommandResult> topRowLines = null;
        bool anyCellHasVerticalLines = false;

        String[] rowsStrings = SplitRows(rowData);

        for (int rowIndex = 0; rowIndex < rowsStrings.Length; rowIndex++)
        {
            var row = rowsStrings[rowIndex];
            CommandResult lineTopCommand = null;
            //process top border markup
            while (row.Trim().StartsWith(StringTable5.Lookup(-843784884)))
            {
                // Each leading marker adds a horizontal line below the current reference, and that
                // line becomes the new reference. lineTopCommand records it so this row's vertical
                // borders start at the line.
                topRowLines = AddHorizontalLine(position, topRowLines, addedItems);
                lineTopCommand = topRowLines[0];

                row = row.Substring(row.IndexOf(StringTable5.Lookup(-843784884)) + 6);
            }

            // Skips a final piece that is blank after removing markers, so a trailing row
            // separator does not create an empty row. A table with a single row is still built
            // even when that row is blank.
            if (rowIndex < rowsStrings.Length - 1 || rowsStrings.Length == 1 || row.Trim().Length != 0)
            {
                anyCellHasVerticalLines |= BuildRow(position, font, columnStyleDeclaration, rows, cellDrawingInstructions, rowIndex, currentRowInstructions, row);
            }

            // Returns 0 and leaves the row in place when the row is empty or there is no reference
            // yet, so the first row stays at the pen's Y.
            float currentRowWidth = PlaceBelow(currentRowInstructions, topRowLines);
            rowWidth[rowIndex] = currentRowWidth;
            needBottomLine[rowIndex] = LayoutDefaults.IsStopped();
            if (currentRowInstructions.Count != 0)
            {
                // Copied because currentRowInstructions is cleared at the end of each iteration,
                // and the reference must survive that.
                topRowLines = new List<CommandResult>(currentRowInstructions);
            }

            if (currentRowInstructions.Count != 0)
            {
                // Runs after placement so the borders span the row's final vertical extent.
                StretchVerticalLines(currentRowInstructions, lineTopCommand);
            }

            addedItems.AddRange(currentRowInstructions);
            currentRowInstructions.Clear();
        }

        // Must precede AlignCells, which reads column right edges after this horizontal spacing.
        AlignColumns(rows);

        // Per-column alignment and bottom markers apply only to the brace style, the only style
        // with a column spec.
        if (lineStyle == Delimiter.Braces)
        {
            AlignCells(addedItems, cellDrawingInstructions, rows, columnStyleDeclaration, rowWidth, needBottomLine);
        }
        startPos += rowData.Length;
        // Advances by the close symbol's length minus one; pos then becomes this end index.
        startPos += lineStyle.GetCloseSymbol().Length - 1;
        pos = startPos;

        // Empty output is reported as null, before any delimiter glyphs are drawn.
        if (addedItems.Count == 0)
            return null;

        bool anyRowShifted = ExtendHorizontalLines(addedItems, anyCellHasVerticalLines);
        if (lineStyle != Delimiter.Braces)
        {
            AppendDelimiters(addedItems, position, lineStyle);
        }

        // The pen moves to the rightmost extent of the output. It gets 3 units of extra gap only
        // when no horizontal line was widened, because widened lines already carry their own
        // padding.
        position.X = TextUtils.MeasureExtent(addedItems, Direction2.Right) + (anyRowShifted ? 0f : 3f);
        if (TextUtils.MeasureExtent(addedItems, Direction2.DownWithOutDescent) != position.Y)
        {
            // Centers the block on the text line. For example, with a block height of 40 and a
            // font size of 12, the shift is 20 - 6 = 14, moving everything up 14 units.
            float shift = TextUtils.GetLineHeight(addedItems, true) / 2 - font.GetFontSize() / 2;
            TextUtils.ShiftY(addedItems, -shift);
        }
        return addedItems;
    }

    private String[] SplitRows(String inputData)
    {
        String lines = inputData;
        // Regex.Split returns the whole input as one element when the pattern never matches, so a
        // single-row body yields an array of length one.
        return Regex.Split(lines, ToLineBreakPattern(StringTable5.Lookup(-844711616)));
    }

    private String ToLineBreakPattern(String strLine)
    {
        // Rewrites one stored string into the other before it is used as a regular expression.
        return strLine.Replace(StringTable5.Lookup(-844751177), StringTable5.Lookup(-844711616));
    }

    /// <summary>
    /// Returns 0 for an empty table; otherwise the cell count of the widest row.
    /// </summary>
    internal static int MaxColumnCount(List<List<List<CommandResult>>> rows)
    {
        List<List<CommandResult>> row = null;
        int maxCellCount = 0;
        foreach (List<List<CommandResult>> newRow in rows)
        {
            row = newRow;
            maxCellCount = Math.Max(maxCellCount, row.Count);
        }
        return maxCellCount;
    }

    /// <summary>
    /// Creates a row's map on first use; a repeated row and column pair replaces the earlier
    /// commands.
    /// </summary>
    internal void SetCell(Dictionary<int, Dictionary<int, List<CommandResult>>> builder, int row, int column, List<CommandResult> commands)
    {
        Dictionary<int, List<CommandResult>> rowMap;
        if (!builder.TryGetValue(row, out rowMap))
        {
            rowMap = new Dictionary<int, List<CommandResult>>();
            builder[row] = rowMap;
        }
        rowMap[column] = commands;
    }

    /// <summary>
    /// Each alignment letter sets the column's alignment and closes that column. Every other
    /// non-whitespace character before the letter adds one border line to it. For example, "|l||c
    /// r" gives [Left,1], [Center,2], [Right,0]. Whitespace, or characters after the last letter,
    /// still open a new entry, so "lc " yields three entries.
    /// </summary>
    internal void ParseColumnSpec(String styleDecl, List<ColumnSpec> colStyle)
    {
        ColumnSpec currCol = null;
        foreach (char c in styleDecl)
        {
            if (currCol == null)
                colStyle.Add(currCol = new ColumnSpec());
            switch (c)
            {
                case 'l':
                    currCol.Alignment = ColumnAlignment.Left;
                    break;
                case 'c':
                    currCol.Alignment = ColumnAlignment.Center;
                    break;
                case 'r':
                    currCol.Alignment = ColumnAlignment.Right;
                    break;
                default:
                    if (!Char.IsWhiteSpace(c))
                        currCol.CellCount++;
                    break;
            }
            switch (c)
            {
                case 'c':
                case 'l':
                case 'r':
                    currCol = null;
                    break;
            }
        }
    }

    /// <summary>
    /// Rows are built in order, so row is either an existing index or exactly Count. Any larger
    /// index, or a column beyond the row's length, makes Insert throw.
    /// </summary>
    internal void InsertCell(List<List<List<CommandResult>>> builder, int row, int column, List<CommandResult> commands)
    {
        List<List<CommandResult>> rowList = row < builder.Count ? builder[row] : new List<List<CommandResult>>();
        if (row >= builder.Count)
            builder.Insert(row, rowList);

        rowList.Insert(column, commands);
    }

    /// <summary>
    /// The left glyph is drawn at the pen's X. The right glyph goes at that X plus the buffer's
    /// width, measured after the left glyph was added. The round style passes the block's bottom
    /// extent as y; the other styles pass its top.
    /// </summary>
    private void AppendDelimiters(List<CommandResult> buffer, FormulaParser.PenPosition cellPos, Delimiter lineStyle)
    {
        float ys = cellPos.X;
        if (lineStyle == Delimiter.RoundParentheses)
        {
            float y = TextUtils.MeasureExtent(buffer, Direction2.Down);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.LROUND, LayoutDefaults.GetCurrentStyle());
            ys += TextUtils.GetWidth(buffer);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.RROUND, LayoutDefaults.GetCurrentStyle());
        }
        else if (lineStyle == Delimiter.SquareBrackets)
        {
            float y = TextUtils.MeasureExtent(buffer, Direction2.Up);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.LSQUARE, LayoutDefaults.GetCurrentStyle());
            ys += TextUtils.GetWidth(buffer);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.RSQUARE, LayoutDefaults.GetCurrentStyle());
        }
        else if (lineStyle == Delimiter.Bars)
        {
            float y = TextUtils.MeasureExtent(buffer, Direction2.Up);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.LVERTICAL, LayoutDefaults.GetCurrentStyle());
            ys += TextUtils.GetWidth(buffer);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.RVERTICAL, LayoutDefaults.GetCurrentStyle());
        }
        else if (lineStyle == Delimiter.DoubleBars)
        {
            float y = TextUtils.MeasureExtent(buffer, Direction2.Up);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.LDOUBLE_VERTICAL, LayoutDefaults.GetCurrentStyle());
            ys += TextUtils.GetWidth(buffer);
            DelimiterElement.AppendDelimiterGlyphs(buffer, ys, y, DelimiterElement.DelimiterKind.RDOUBLE_VERTICAL, LayoutDefaults.GetCurrentStyle());
        }
        else
        {
            // The brace style is never passed here, because BuildLayout calls this only for other
            // styles.
            throw new ArgumentException(StringTable5.Lookup(-843784865) + lineStyle + StringTable5.Lookup(-843784851));
        }
    }

    /// <summary>
    /// Column right edges are collected once, from the rows list including borders, before any cell
    /// moves. colStyle must have an entry for every column index present in builder.
    /// </summary>
    private void AlignCells(List<CommandResult> instructions, Dictionary<int, Dictionary<int, List<CommandResult>>> builder,
        List<List<List<CommandResult>>> rows, List<ColumnSpec> colStyle, Dictionary<int, float> rowWidth,
        Dictionary<int, bool> needBottomLine)
    {
        Dictionary<int, float> rights = CollectBounds(rows, Direction2.Right, BoundsKey.Column);
        foreach (int rowInd in builder.Keys)
        {
            Dictionary<int, List<CommandResult>> currentRow = builder[rowInd];
            foreach (int colInd in currentRow.Keys)
            {
                List<CommandResult> currentCell = currentRow[colInd];
                switch (colStyle[colInd].Alignment)
                {
                    case ColumnAlignment.Right:
                        {
                            // Places the cell's right edge 3 units past the column's right bound.
                            // For example, with a right bound of 50, a cell left of 20 and width
                            // 10, the shift is 50 + 3 - 10 - 20 = 23.
                            float shift = rights[colInd] + 3 - TextUtils.GetWidth(currentCell) - TextUtils.MeasureExtent(currentCell, Direction2.Left);
                            TextUtils.ShiftX(currentCell, shift);
                            break;
                        }
                    case ColumnAlignment.Center:
                        {
                            // Half of the right-alignment shift; with the same numbers, 11.5.
                            float shift = (rights[colInd] + 3 - TextUtils.GetWidth(currentCell) - TextUtils.MeasureExtent(currentCell, Direction2.Left)) / 2;
                            TextUtils.ShiftX(currentCell, shift);
                            break;
                        }
                    case ColumnAlignment.Left:
                        break;
                }
                // Add bottom line
                if (colInd != currentRow.Count - 1)
                    continue;
                // Column keys come from BuildRow and run from 0 without gaps, so the key Count - 1
                // is the row's last cell. Bottom markers are added only after that cell.
                bool lastCol = LayoutDefaults.IsOpen() && needBottomLine.ContainsKey(rowInd) && needBottomLine[rowInd];
                if (!lastCol && !LayoutDefaults.IsLoaded())
                    continue;
                // With the row flagged, a new FontInfo is built from the parsed default. Otherwise
                // the current font info is used, but only when LayoutDefaults reports loaded.
                CommandResult cell = lastCol
                    ? new FontInfo(LayoutDefaults.ParseDefault())
                    : LayoutDefaults.GetFontInfo();
                // Moved down by the shift that row received, so the marker lines up with the row.
                TextUtils.ShiftY(cell, rowWidth[rowInd]);
                instructions.Add(cell);
                if (lastCol)
                    LayoutDefaults.SetOpen(false);
            }
        }
    }

    /// <summary>
    /// Groups non-empty cells by column or by row. Keeps the maximum edge for Right and Down and
    /// the minimum for Up and Left. The first cell for a key is stored without checking the
    /// direction; any other direction throws once that key already has a value.
    /// </summary>
    private static Dictionary<int, float> CollectBounds(List<List<List<CommandResult>>> rows, Direction2 pos, BoundsKey type)
    {
        Dictionary<int, float> ret = new Dictionary<int, float>();

        for (int rowInd = 0; rowInd < rows.Count; rowInd++)
        {
            List<List<CommandResult>> row = rows[rowInd];
            for (int cellInd = 0; cellInd < row.Count; cellInd++)
            {
                List<CommandResult> cell = row[cellInd];
                if (cell.Count == 0)
                    continue;
                float width = TextUtils.MeasureExtent(cell, pos);

                int key = type == BoundsKey.Row ? rowInd : cellInd;

                float extremum = 0;
                if (!ret.TryGetValue(key, out extremum))
                {
                    ret[key] = width;
                    continue;
                }
                switch (pos)
                {
                    case Direction2.Down:
                    case Direction2.Right:
                        ret[key] = Math.Max(width, extremum);
                        break;
                    case Direction2.Up:
                    case Direction2.Left:
                        ret[key] = Math.Min(width, extremum);
                        break;
                    default:
                        throw new ArgumentException(StringTable5.Lookup(-843784955));
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// start and height give the pen position of the cell's content.
    /// </summary>
    private List<CommandResult> BuildCellContent(String cellText, float start, float height, FontSpec2 font)
    {
        if (cellText.Trim().Length == 0)
        {
            // A blank cell gets transparent placeholder text, 3 units smaller than the font. Its
            // bounds are set to the font size, so the cell still has height for row stacking.
            GlyphBox res = _graphicsFactory.CreateTextLayout(StringTable5.Lookup(-843612752), Color2.Transparent, start, height,
                font.GetFontName(), font.GetFontStyle(), font.GetFontSize() - 3,
                Alignment4.Center);
            res.SetBounds(new FontBounds(0, font.GetFontSize()));
            return TextUtils.GetChildList(res);
        }
        // While LayoutDefaults reports busy, segments are looked up instead of parsed.
        if (LayoutDefaults.IsBusy())
        {
            return LayoutDefaults.LookupSegments(cellText, new PointCoord(start, height));
        }
        return LayoutDefaults.ParseSegments(cellText, font, new FormulaParser.PenPosition(start, height), true);
    }

    /// <summary>
    /// Widens each horizontal line to the whole output's width and returns whether any line was
    /// widened. A line counts as horizontal when its first two points share a Y value.
    /// </summary>
    private static bool ExtendHorizontalLines(List<CommandResult> currentRow, bool anyCellHasRight)
    {
        if (currentRow.Count == 0)
            return false;
        bool RightBottonCellWasShifted = false;
        //it's necessary to shift x coords in any case
        float delta = TextUtils.GetWidth(currentRow);
        foreach (CommandResult cmd in currentRow)
        {
            ImageElement6 lastInstr = ElementFactory7.UnwrapElement(cmd) as ImageElement6;
            if (lastInstr == null)
                continue;
            IList<PointCoord> lPoint = lastInstr.GetPoints();
            if (lPoint[1].Y != lPoint[0].Y)
                continue;
            RightBottonCellWasShifted = true;
            // The end X is the start X plus the total width, plus 3 unless a border was drawn past
            // the last cell. For example, a start X of 10 and a width of 80 give 93 without
            // trailing borders.
            float val = lPoint[0].X + delta + (anyCellHasRight ? 0 : 3);
            lPoint[1] = new PointCoord(val, lPoint[0].Y);
        }
        return RightBottonCellWasShifted;
    }

    /// <summary>
    /// Vertical borders are created 1 unit tall. Here every segment whose first two points share an
    /// X is stretched from the top bound to the row's bottom.
    /// </summary>
    private static void StretchVerticalLines(List<CommandResult> instructions, CommandResult lineTopCommand)
    {
        // With a horizontal line above the row, borders start at that line's top; otherwise they
        // start 1 unit above the row's top.
        float val = lineTopCommand == null
                   ? TextUtils.MeasureExtent(instructions, Direction2.Up) - 1
                   : TextUtils.MeasureExtent(lineTopCommand, Direction2.Up);
        float bottom = TextUtils.MeasureExtent(instructions, Direction2.Down);
        foreach (CommandResult cmd in instructions)
        {
            ImageElement6 line = ElementFactory7.UnwrapElement(cmd) as ImageElement6;
            if (line == null)
                continue;
            IList<PointCoord> lPoint = line.GetPoints();
            if (lPoint[1].X != lPoint[0].X)
                continue;
            lPoint[0] = new PointCoord(lPoint[0].X, val);
            lPoint[1] = new PointCoord(lPoint[0].X, bottom);
        }
    }

    private static String ExtractRowData(int _pos, String rowData)
    {
        String ret = rowData.Substring(_pos);
        ret = ret.Substring(0, ret.IndexOf(StringTable5.Lookup(-843789425)));
        return ret;
    }

    /// <summary>
    /// Moves the row so its top lands 1.5 units below the reference's bottom, and returns the
    /// shift. For example, a reference bottom of 30 and a row top of 10 give 30 - 10 + 1.5 = 21.5.
    /// </summary>
    private static float PlaceBelow(List<CommandResult> currentRow, List<CommandResult> topRowLines)
    {
        if (currentRow.Count == 0 || topRowLines == null || topRowLines.Count == 0 || topRowLines[0] == null)
        {
            return 0.0F;
        }
        float rowHeight = TextUtils.MeasureExtent(topRowLines, Direction2.Down) - TextUtils.MeasureExtent(currentRow, Direction2.Up) + 1.5f;
        //move elements in current row
        TextUtils.ShiftY(currentRow, rowHeight);
        return rowHeight;
    }

    /// <summary>
    /// Returns the index just past the column spec's closing brace.
    /// </summary>
    private int ReadColumnStyles(int startPos, String command, List<ColumnSpec> columnStyleDeclaration, Delimiter lineStyle)
    {
        if (lineStyle != Delimiter.Braces)
        {
            return startPos;
        }
        String aboveStr = command.Substring(startPos);
        // The next non-whitespace character must open a brace. A remainder that is empty or only
        // whitespace makes the index access throw IndexOutOfRangeException instead.
        if (aboveStr.Trim()[0] != '{')
        {
            String msg = StringTable5.Lookup(-843784917) +
                         aboveStr +
                         StringTable5.Lookup(-844745277);
            throw new ArgumentException(msg);
        }

        StringBuilder buffer = new StringBuilder();
        // ReadBraced's return value is the count of characters consumed from aboveStr.
        startPos += TextScanner.ReadBraced(aboveStr, buffer, false);
        ParseColumnSpec(buffer.ToString(), columnStyleDeclaration);
        return startPos;
    }

    /// <summary>
    /// Returns true when border lines were drawn for a column past the row's last cell.
    /// </summary>
    private bool BuildRow(FormulaParser.PenPosition cellPos, FontSpec2 font, List<ColumnSpec> columnStyleDeclaration, List<List<List<CommandResult>>> rows, Dictionary<int, Dictionary<int, List<CommandResult>>> cellDrawingInstructions, int rowInd, List<CommandResult> rowInstr, String text)
    {
        bool anyCellHasVerticalLines = false;
        String[] cellTextArr = text.Split('&');
        float currX = cellPos.X;
        // Loops once per cell, plus once more when the spec has more entries than the row has
        // cells, so the borders after the last cell are drawn. With the spec "|l|c|r|" (four
        // entries) and the row "a&b&c", there are four iterations, and the fourth draws only the
        // trailing bar.
        for (int colInd = 0; colInd < Math.Max(cellTextArr.Length, 1) + (columnStyleDeclaration.Count <= cellTextArr.Length ? 0 : 1); colInd++)
        {
            //before column drawing instructions
            List<CommandResult> cmdsBefore = null;
            if (columnStyleDeclaration.Count > 0)
            {
                cmdsBefore = new List<CommandResult>();
                // With a non-empty spec, columnStyleDeclaration must have an entry for colInd, so
                // a row with more cells than spec entries throws here. Each border is a
                // 1-unit-tall segment at currX, 1.5 units apart; StretchVerticalLines sets its
                // final height.
                for (int i = 0; i < columnStyleDeclaration[colInd].CellCount; i++)
                {
                    ImageElement6 line = _graphicsFactory.CreateGradient(LayoutDefaults.GetCurrentStyle(),
                            new float[] { currX, cellPos.Y, currX, cellPos.Y + 1 });
                    cmdsBefore.Add(ElementFactory7.CreateShape(line.GetColor(), new CommandResult[] { line }));
                    currX += 1.5f;
                    if (colInd >= cellTextArr.Length)
                    {
                        anyCellHasVerticalLines = true;
                    }
                }
            }

            // 3 units of padding before the cell content.
            currX += 3;
            List<CommandResult> cell = new List<CommandResult>();
            if (colInd < cellTextArr.Length || colInd == 0)
            {
                String str = String.Empty;
                if (colInd < cellTextArr.Length)
                    str = cellTextArr[colInd];
                List<CommandResult> cmds = BuildCellContent(str, currX, cellPos.Y, font);
                SetCell(cellDrawingInstructions, rowInd, colInd, cmds);
                // Copied so that appending borders below does not change the list stored for
                // AlignCells, which must move content only.
                cell = new List<CommandResult>(cmds);
            }
            if (cmdsBefore != null && cmdsBefore.Count != 0)
            {
                cell.AddRange(cmdsBefore);
            }
            // rows receives content and borders together; AlignColumns moves them as one unit.
            InsertCell(rows, rowInd, colInd, cell);

            // The next cell starts 3 units past this cell's right edge.
            currX = (cell.Count > 0 ? TextUtils.MeasureExtent(cell, Direction2.Right) : 0) + 3;

            //add cell to row instructions
            TextUtils.AppendShifted(rowInstr, cell);
        }
        return anyCellHasVerticalLines;
    }

    /// <summary>
    /// Returns the new line's command list, which becomes the placement reference for the next row.
    /// </summary>
    private List<CommandResult> AddHorizontalLine(FormulaParser.PenPosition cellPos, List<CommandResult> beforeRowLines, IList<CommandResult> addedItems)
    {
        // The segment is 1 unit long at the pen position; ExtendHorizontalLines widens it at the
        // end.
        ImageElement6 line = _graphicsFactory.CreateGradient(LayoutDefaults.GetCurrentStyle(),
            new float[] { cellPos.X, cellPos.Y, cellPos.X + 1, cellPos.Y });
        List<CommandResult> theRow = TextUtils.GetChildList(line);
        PlaceBelow(theRow, beforeRowLines);

        if (beforeRowLines == null || !(beforeRowLines[0] is ImageElement6))
        {
            // Without a reference, or when the reference is not a line, the line is raised 1.5
            // units. Without a reference it ends up 1.5 units above the pen's Y.
            TextUtils.ShiftY(theRow, -1.5f);
        }

        if (beforeRowLines != null && beforeRowLines.Count != 0 && _graphicsFactory.SupportsType(beforeRowLines[0], typeof(GlyphBox)))
        {
            // When the factory reports that the reference supports the text-layout type, the line
            // is lowered back down by 1.5.
            TextUtils.ShiftY(theRow, 1.5f);
        }
        beforeRowLines = theRow;
        addedItems.Add(ElementFactory7.CreateShape(line.GetColor(), new CommandResult[] { line }));
        return beforeRowLines;
    }

    /// <summary>
    /// The first pass records each column's largest left edge over all rows. The second pass, for
    /// columns 1 and up, shifts a cell and every later cell in its row. The shift either moves the
    /// cell to that left edge or keeps it at least 7.5 units right of the previous column's widest
    /// right edge.
    /// </summary>
    private static void AlignColumns(List<List<List<CommandResult>>> rows)
    {
        int maximalCellCount = MaxColumnCount(rows);
        Dictionary<int, float> lefts = new Dictionary<int, float>();
        int rowIndex = 0;
        int size = rows.Count;
        for (; rowIndex < size; rowIndex++)
        {
            int x = rows[rowIndex].Count;
            int num;
            for (num = 0; num < x; num++)
            {
                List<CommandResult> c = rows[rowIndex][num];
                if (c.Count == 0)
                    continue;

                float left = TextUtils.MeasureExtent(c, Direction2.Left);
                float val = 0;
                if (!lefts.TryGetValue(num, out val))
                {
                    lefts[num] = left;
                    continue;
                }
                lefts[num] = Math.Max(val, left);
            }
        }
        for (int i = 1; i < maximalCellCount; i++)
        {
            int ri = 0;
            for (int lim = rows.Count; ri < lim; ri++)
            {
                int limi = rows[ri].Count;
                if (i >= limi)
                    continue;

                List<CommandResult> current = rows[ri][i];
                if (current.Count == 0)
                    continue;

                float left = TextUtils.MeasureExtent(current, Direction2.Left);
                float maxLeft = lefts[i];
                bool needShift = (left < maxLeft) && (current.Count != 0);
                float shift = 0;
                if (needShift)
                {
                    shift = maxLeft - left;
                }
                else
                {
                    // Recomputed for each cell because earlier shifts change the right edges.
                    Dictionary<int, float> rights = CollectBounds(rows,
                                                         Direction2.Right,
                                                         BoundsKey.Column);
                    // For example, with rights[0] at 30 and a cell left of 35, the cell is shifted
                    // by 30 + 7.5 - 35 = 2.5.
                    float maxRigtBefore = rights[i - 1] + 6f + 1.5f;
                    if (left < maxRigtBefore)
                    {
                        shift = maxRigtBefore - left;
                        needShift = true;
                    }
                }

                if (!needShift)
                    continue;
                for (int j = i; j < limi; j++)
                {
                    current = rows[ri][j];
                    if (current.Count == 0)
                        continue;
                    TextUtils.ShiftX(current, shift);
                    left = TextUtils.MeasureExtent(current, Direction2.Left);
                    if (left > lefts[j])
                    {
                        lefts[j] = left;
                        // The column's left edge grew, so the row scan restarts at row 0, after
                        // the loop increment, to bring earlier rows up to the new edge.
                        ri = -1;
                        break; //process row again
                    }
                }
            }
        }
    }

    /// <summary>
    /// A fixed set of five instances, each with an open and a close string. Because the constructor
    /// is private, identity comparison with == is enough to tell styles apart.
    /// </summary>
    internal sealed class Delimiter
    {
        public static readonly Delimiter SquareBrackets = new Delimiter(StringTable5.Lookup(-843785118), StringTable5.Lookup(-843785092));

        public static readonly Delimiter RoundParentheses = new Delimiter(StringTable5.Lookup(-843785208), StringTable5.Lookup(-843785182));


        public static readonly Delimiter Braces = new
            Delimiter(StringTable5.Lookup(-843786788), StringTable5.Lookup(-843786776));


        public static readonly Delimiter DoubleBars = new Delimiter(StringTable5.Lookup(-843785154), StringTable5.Lookup(-843785016));


        public static readonly Delimiter Bars = new Delimiter(StringTable5.Lookup(-843784988), StringTable5.Lookup(-843784962));

        private readonly String _closeSymbol;

        private readonly String _openSymbol;

        /// <summary>
        /// The first argument is the open symbol, the second the close symbol.
        /// </summary>
        private Delimiter(String msg, String cmd)
        {
            _openSymbol = msg;
            _closeSymbol = cmd;
        }

        public String GetCloseSymbol()
        {
            return _closeSymbol;
        }

        public String GetOpenSymbol()
        {
            return _openSymbol;
        }

        /// <summary>
        /// Matches open symbols only. A null argument is rejected by Guard3, and an unknown symbol
        /// throws ArgumentException.
        /// </summary>
        public static Delimiter FromSymbol(String tableStyle)
        {
            Guard3.NotNull(tableStyle, StringTable5.Lookup(-843785078));
            if (StringTable5.Lookup(-843786788).Equals(tableStyle))
            {
                return Braces;
            }
            if (StringTable5.Lookup(-843785208).Equals(tableStyle))
            {
                return RoundParentheses;
            }
            if (StringTable5.Lookup(-843785118).Equals(tableStyle))
            {
                return SquareBrackets;
            }
            if (StringTable5.Lookup(-843784988).Equals(tableStyle))
            {
                return Bars;
            }
            if (StringTable5.Lookup(-843785154).Equals(tableStyle))
            {
                return DoubleBars;
            }
            throw new ArgumentException(StringTable5.Lookup(-843785061) + tableStyle);
        }
    }

    public enum ColumnAlignment
    {
        Left,

        Center,

        Right,

        /// <summary>
        /// GetHashCode treats Undefined as 0.
        /// </summary>
        Undefined
    }

    internal sealed partial class ColumnSpec
    {
        public ColumnAlignment Alignment;

        /// <summary>
        /// The number of border characters counted before the column's letter; BuildRow draws one
        /// vertical line for each.
        /// </summary>
        public int CellCount;

        internal ColumnSpec(ColumnAlignment alignment, int cellCount)
        {
            Alignment = alignment;
            CellCount = cellCount;
        }

        /// <summary>
        /// Value equality over both fields, in line with GetHashCode.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;
            if (obj == null)
                return false;
            if (!(obj is ColumnSpec))
                return false;
            ColumnSpec other = (ColumnSpec) obj;
            if (Alignment != other.Alignment)
                return false;
            if (CellCount != other.CellCount)
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            int prime = 31;
            int result = 1;
            result = prime * result + (Alignment == ColumnAlignment.Undefined ? 0 : Alignment.GetHashCode());
            result = prime * result + CellCount;
            return result;
        }

        public override String ToString()
        {
            return StringTable5.Lookup(-843787341) + Alignment + StringTable5.Lookup(-843785144) + CellCount + StringTable5.Lookup(-844753667);
        }
    }

    /// <summary>
    /// Chooses whether CollectBounds groups edges by row index or by column index.
    /// </summary>
    private enum BoundsKey
    {
        Row,

        Column
    }
}
