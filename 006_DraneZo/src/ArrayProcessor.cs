using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Lays out an array or matrix construct of a formula: the column specification,
/// the rows of cells, horizontal and vertical rules and the enclosing delimiters.
/// </summary>
internal sealed partial class ArrayProcessor : ContentProcessor4
{
    // ── State ──────────────────────────────────────────────────────────────

    /// <summary>
    /// Factory used to create the rule lines and placeholder text of the grid.
    /// </summary>
    private readonly ElementFactory elementFactory;

    // ── Construction ───────────────────────────────────────────────────────

    public ArrayProcessor(TextLayoutEngine engine) : base(engine)
    {
        elementFactory = SharedState.GetInstance().GetProvider();
    }

    // ── Contract ───────────────────────────────────────────────────────────

    /// <summary>
    /// Always returns <c>true</c>.
    /// </summary>
    public override bool IsSupported()
    {
        return true;
    }

    /// <summary>
    /// Tells whether the given environment name is handled by this processor.
    /// </summary>
    public override bool IsMatch(string name)
    {
        return StringDecoder2.GetString(1579507675).Equals(name);
    }

    public override List<ParseResult> BuildItems(string formulaString, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int index)
    {
        List<ParseResult> finalList = new List<ParseResult>();
        List<ParseResult> lastList = new List<ParseResult>();
        int readPointer;
        string trimStart;
        Delimiter arrayDelim;
        List<ParseResult> preList = null;
        string[] strArray;
        List<ColumnSpec> alignment;
        List<List<List<ParseResult>>> grid;

        trimStart = formulaString.Substring(index);
        arrayDelim = Delimiter.FromSymbol(RtfParser.ReadControlWithGroup(trimStart));
        // The read index moves past the first closing brace, which ends the delimiter group that
        // was just read.
        index += trimStart.IndexOf('}') + 1;
        alignment = new List<ColumnSpec>();
        index = ReadColumnSpec(index, formulaString, alignment, arrayDelim);
        string subArray = ExtractBody(index, formulaString);
        grid = new List<List<List<ParseResult>>>();
        Dictionary<int, float> colMaxes = new Dictionary<int, float>();
        Dictionary<int, bool> removePrev = new Dictionary<int, bool>();
        Dictionary<int, Dictionary<int, List<ParseResult>>> imMap = new Dictionary<int, Dictionary<int, List<ParseResult>>>();
        bool hasImg = false;

        strArray = SplitRows(subArray);
        ParseResult border;
        float cachedRows;
        for (readPointer = 0; readPointer < strArray.Length; readPointer++)
        {       // For each row
            string subStr = strArray[readPointer];
            border = null;
            while (subStr.Trim().StartsWith(StringDecoder2.GetString(1579460267)))
            {   // the row contains a horizontal bar
                preList = AddHorizontalRule(cursor, preList, finalList);
                border = preList[0];
                // Drops the rule token and everything before it, advancing six characters from
                // where the token starts, so that a row may begin with several stacked rules.
                subStr = subStr.Substring(subStr.IndexOf(StringDecoder2.GetString(1579460267)) + 6); // pull this bar off
            }
            // A trailing row separator leaves an empty last piece, which is skipped unless it is
            // the only row. A row that is left empty this way adds no cells and places nothing.
            if (readPointer < strArray.Length - 1 || strArray.Length == 1 || subStr.Trim().Length > 0)
            {
                hasImg |= LayoutRow(cursor, font, alignment, grid, imMap, readPointer, lastList, subStr);
            }
            // The downward shift of each row is recorded so that AlignCells can move that row's
            // line item by the same amount.
            cachedRows = PlaceBelow(lastList, preList);
            colMaxes[readPointer] = cachedRows;
            // The line break request is sampled per row here, after the row was laid out, and is
            // consumed later in AlignCells.
            removePrev[readPointer] = owner.IsLineBreakRequested();
            if (lastList.Count > 0)
            {
                // The previous row is replaced only by a row that produced items, so a later row
                // or rule is placed below the last visible content.
                preList = new List<ParseResult>(lastList);
            }
            if (lastList.Count > 0)
            {
                // Vertical rules are stretched only after PlaceBelow has moved the row, so their
                // ends match the row's final position.
                ExtendVerticalRules(lastList, border);
            }

            finalList.AddRange(lastList);
            lastList.Clear();
        }
        // Columns are aligned across all rows before per-column justification, because AlignCells
        // measures the right edges that result from this step.
        AlignColumns(grid);
        // Only braces carry a column specification. For other delimiters the alignment list is
        // empty, so cell justification is skipped.
        if (arrayDelim == Delimiter.Braces)
        {
            AlignCells(finalList, imMap, grid, alignment, colMaxes, removePrev);
        }
        index += subArray.Length;
        // The read index moves past the body and the closing text. The minus one leaves it on the
        // closing text's last character, which the caller is expected to step over.
        index += arrayDelim.GetCloseText().Length - 1;
        currentDepth = index;
        if (finalList.Count == 0)
        {
            return null;
        }
        // This must run after all rows and columns have moved, because the rule width is taken
        // from the final span of every item.
        bool charSpace = ExtendHorizontalRules(finalList, hasImg);
        if (arrayDelim != Delimiter.Braces)
        {
            DrawDelimiters(finalList, cursor, arrayDelim);
        }
        // The 3 point trailing gap is added only when no horizontal rule exists.
        cursor.offsetX = LayoutUtils.GetBoundary(finalList, LayoutUtils.BoundaryKind.Right) + (charSpace ? 0f : 3f);
        if (LayoutUtils.GetBoundary(finalList, LayoutUtils.BoundaryKind.DownWithOutDescent) != cursor.offsetY)
        {
            // The array is recentred vertically on the text line: half its height minus half the
            // font size. For example, a height of 30 with a 12 point font gives a shift of 9, and
            // moving down by -9 raises it.
            float shift = LayoutUtils.GetVerticalGap(finalList, true) / 2f - font.GetFontSize() / 2f;
            LayoutUtils.MoveDown(finalList, -shift);
        }
        return finalList;
    }

    /// <summary>
    /// Splits the array body into its rows.
    /// </summary>
    private string[] SplitRows(string body)
    {
        return Regex.Split(body, NormalizeRowSeparator(StringDecoder2.GetString(1580669046)));
    }

    /// <summary>
    /// Rewrites the row separator into the form used for splitting.
    /// </summary>
    private string NormalizeRowSeparator(string text)
    {
        return text.Replace(StringDecoder2.GetString(1580711810), StringDecoder2.GetString(1580669046));
    }

    /// <summary>
    /// Find the largest column count across all rows of the grid.
    /// </summary>
    internal static int MaxColumnCount(List<List<List<ParseResult>>> grid)
    {
        // An empty grid yields 0, and AlignColumns then moves nothing.
        List<List<ParseResult>> row = null;
        int max = 0;
        foreach (List<List<ParseResult>> current in grid)
        {
            row = current;
            max = Math.Max(max, row.Count);
        }

        return max;
    }

    /// <summary>
    /// Register the content of a cell in the cell map.
    /// The map structure is nested: <c>cellMap[row][column] = content</c>.
    /// </summary>
    internal void StoreCell(Dictionary<int, Dictionary<int, List<ParseResult>>> cellMap, int row, int column, List<ParseResult> content)
    {
        if (!cellMap.TryGetValue(row, out Dictionary<int, List<ParseResult>> columns))
        {
            columns = new Dictionary<int, List<ParseResult>>();
            cellMap[row] = columns;
        }
        columns[column] = content;
    }

    /// <summary>
    /// Parse a column specification (<c>l</c>, <c>c</c>, <c>r</c> and rule characters) into the directive list.
    /// 'l', 'c', 'r' each set the alignment and close the current directive. Whitespace is ignored;
    /// any other character counts one vertical rule before the column.
    /// </summary>
    internal void ParseColumnSpecs(string text, List<ColumnSpec> specs)
    {
        ColumnSpec spec = null;
        string chars = text;
        for (int i = 0; i < chars.Length; i++)
        {
            char ch = chars[i];
            if (spec == null)
            {
                // A directive is opened lazily at the first character after an alignment letter.
                // As a result, rule characters count toward the next column, and rules after the
                // last letter form an extra directive. For example, "|l|c|" gives three directives
                // with one rule each.
                specs.Add(spec = new ColumnSpec());
            }
            switch (ch)
            {
                case 'l':
                    spec.Alignment = ColumnAlignment.Left;
                    break;
                case 'c':
                    spec.Alignment = ColumnAlignment.Center;
                    break;
                case 'r':
                    spec.Alignment = ColumnAlignment.Right;
                    break;
                default:
                    if (!char.IsWhiteSpace(ch))
                    {
                        // Every character other than whitespace and an alignment letter, such as
                        // '|', adds one vertical rule.
                        spec.CellCount++;
                    }
                    break;
            }
            switch (ch)
            {
                case 'c':
                case 'l':
                case 'r':
                    // An alignment letter closes the directive, so each directive holds exactly
                    // one alignment, except a trailing directive made only of rules.
                    spec = null;
                    break;
            }
        }
    }

    /// <summary>
    /// Insert a cell at position <c>[row][column]</c>, adding the row if it does not exist yet.
    /// </summary>
    internal void InsertCell(List<List<List<ParseResult>>> grid, int row, int column, List<ParseResult> cell)
    {
        List<List<ParseResult>> cells = row < grid.Count ? grid[row] : new List<List<ParseResult>>();
        if (row >= grid.Count)
        {
            // Insert appends a new row only when the index equals the current count. Rows must
            // therefore be filled in order.
            grid.Insert(row, cells);
        }
        cells.Insert(column, cell);
    }

    /// <summary>
    /// Draws the opening and closing delimiters around the laid out array.
    /// </summary>
    private void DrawDelimiters(List<ParseResult> items, TextLayoutEngine.LayoutCursor cursor, Delimiter delimiter)
    {
        float x = cursor.offsetX;
        if (delimiter == Delimiter.Parentheses)
        {
            float y = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Down);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.LROUND, owner.GetCurrentTemplate());
            x += LayoutUtils.GetHorizontalSpan(items);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.RROUND, owner.GetCurrentTemplate());
            return;
        }
        if (delimiter == Delimiter.SquareBrackets)
        {
            float y = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Up);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.LSQUARE, owner.GetCurrentTemplate());
            x += LayoutUtils.GetHorizontalSpan(items);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.RSQUARE, owner.GetCurrentTemplate());
            return;
        }
        if (delimiter == Delimiter.Bars)
        {
            float y = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Up);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.LVERTICAL, owner.GetCurrentTemplate());
            x += LayoutUtils.GetHorizontalSpan(items);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.RVERTICAL, owner.GetCurrentTemplate());
            return;
        }
        if (delimiter == Delimiter.DoubleBars)
        {
            float y = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Up);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.LDOUBLE_VERTICAL, owner.GetCurrentTemplate());
            x += LayoutUtils.GetHorizontalSpan(items);
            DelimiterDrawer.Draw(items, x, y, DelimiterDrawer.Kind.RDOUBLE_VERTICAL, owner.GetCurrentTemplate());
            return;
        }
        throw new ArgumentException(StringDecoder2.GetString(1579460286) + delimiter + StringDecoder2.GetString(1579458888));
    }

    /// <summary>
    /// Moves each cell according to the alignment of its column and, at the end of each row,
    /// adds the host's line item where requested.
    /// </summary>
    private void AlignCells(List<ParseResult> items, Dictionary<int, Dictionary<int, List<ParseResult>>> cellMap, List<List<List<ParseResult>>> grid,
        List<ColumnSpec> specs, Dictionary<int, float> rowShifts, Dictionary<int, bool> lineBreaks)
    {
        Dictionary<int, List<ParseResult>> columns;
        int row;
        List<ParseResult> cell;
        float shift;
        bool useDefault;
        ListHandler lineItem;
        IDictionary<int, float> columnRight = CollectExtremes(grid, LayoutUtils.BoundaryKind.Right, GroupBy.Column);
        foreach (int key in cellMap.Keys)  // each key is a row of the grid
        {
            row = key;
            columns = cellMap[row];
            foreach (int column in columns.Keys) // each key is a column of that row
            {
                cell = columns[column];
                // Left and undefined alignments keep the cell where AlignColumns put it.
                switch (specs[column].Alignment)
                {
                    case ColumnAlignment.Right:
                        // Right alignment moves the cell so its right edge lands 3 points past the
                        // widest right edge of the column. For example, a column right of 50, a
                        // cell span of 10 and a cell left of 30 give a shift of 13, so the cell
                        // ends at 53.
                        shift = columnRight[column] + 3f - LayoutUtils.GetHorizontalSpan(cell) - LayoutUtils.GetBoundary(cell, LayoutUtils.BoundaryKind.Left);
                        LayoutUtils.MoveRight(cell, shift);
                        break;
                    case ColumnAlignment.Center:
                        // Centring uses half of the same gap. With the numbers above the shift is
                        // 6.5.
                        shift = ((columnRight[column] + 3f) - LayoutUtils.GetHorizontalSpan(cell) - LayoutUtils.GetBoundary(cell, LayoutUtils.BoundaryKind.Left)) / 2f;
                        LayoutUtils.MoveRight(cell, shift);
                        break;
                    default:
                        break;
                }
                // This relies on the column keys of a row running from 0 to the count minus one,
                // as LayoutRow stores them. Only then is this the row's last cell.
                if (column == columns.Count - 1)
                {
                    // The default line item is used only when caching is on and the row requested
                    // a line break.
                    useDefault = owner.IsHostCachingOn() && lineBreaks.ContainsKey(row) && lineBreaks[row];
                    if (useDefault || owner.IsHostOptionEnabled())
                    {
                        lineItem = useDefault ? new ListHandler(owner.RenderDefault()) : owner.GetHostResource();
                        LayoutUtils.MoveDown((ParseResult)lineItem, rowShifts[row]);
                        items.Add(lineItem);

                        if (useDefault)
                        {
                            // After the default item is emitted, the host option is switched off,
                            // so the host resource is not added again for the following rows.
                            owner.SetHostOption(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects the extreme boundary of the non-empty cells, keyed by row or by column.
    /// Up and Left keep the smallest value, Down and Right the largest.
    /// </summary>
    private static Dictionary<int, float> CollectExtremes(List<List<List<ParseResult>>> grid, LayoutUtils.BoundaryKind kind, GroupBy groupBy)
    {
        Dictionary<int, float> extremes = new Dictionary<int, float>();

        for (int row = 0; row < grid.Count; row++)
        {
            List<List<ParseResult>> list = grid[row];
            for (int column = 0; column < list.Count; column++)
            {
                List<ParseResult> cell = list[column];
                // Empty cells are skipped, so a row or column made only of empty cells gets no key
                // at all.
                if (cell.Count != 0)
                {
                    float value = LayoutUtils.GetBoundary(cell, kind);
                    // Grouping by row or by column chooses whether all cells in a row or all cells
                    // in a column share one extreme value.
                    int key = groupBy == GroupBy.Row ? row : column;
                    float currentValue = 0f;
                    if (!extremes.TryGetValue(key, out currentValue))
                    {
                        extremes[key] = value;
                    }
                    else
                    {
                        switch (kind)
                        {
                            case LayoutUtils.BoundaryKind.Up:
                            case LayoutUtils.BoundaryKind.Left:
                                extremes[key] = Math.Min(value, currentValue);
                                break;
                            case LayoutUtils.BoundaryKind.Down:
                            case LayoutUtils.BoundaryKind.Right:
                                extremes[key] = Math.Max(value, currentValue);
                                break;
                            default:
                                // Only the four edge kinds have an ordering. Any other kind is
                                // rejected.
                                throw new ArgumentException(StringDecoder2.GetString(1579458896));
                        }
                    }
                }
            }
        }
        return extremes;
    }

    /// <summary>
    /// Lays out the text of one cell at the given position. An empty cell gets a
    /// placeholder text element so that it still takes up a row's height.
    /// </summary>
    private List<ParseResult> LayoutCell(string text, float x, float y, FontDescriptor font)
    {
        if (text.Trim().Length == 0)
        {
            // The placeholder is 3 points smaller than the formula font.
            BoxLayout box = elementFactory.CreateFormattedText(StringDecoder2.GetString(1579549093), RgbaColor.Black, x, y,
                font.GetFontName(), font.GetFontStyle(), font.GetFontSize() - 3f, TextAlignment2.Left);
            // A zero-width box with the height of the font lets an empty cell hold a row's height
            // without taking up horizontal space.
            box.SetOverrideBounds(new BoundsRect(0f, font.GetFontSize()));
            return LayoutUtils.GetChildrenOrSelf(box);
        }
        // Nested content is loaded as a segment at the cell position instead of being parsed as
        // plain text.
        if (owner.IsNested())
        {
            return owner.LoadSegment(text, new FloatPoint2(x, y));
        }
        return owner.ParseText(text, font, new TextLayoutEngine.LayoutCursor(x, y), true);
    }

    /// <summary>
    /// Stretches every horizontal rule to the full width of the array.
    /// Returns <c>false</c> when the list is empty or holds no horizontal rule.
    /// </summary>
    private static bool ExtendHorizontalRules(List<ParseResult> items, bool trailingBars)
    {
        if (items.Count == 0)
        {
            return false;
        }
        bool found = false;
        PolylineShape shape;
        IList<FloatPoint2> points;
        float width = LayoutUtils.GetHorizontalSpan(items);
        float endX;
        foreach (ParseResult item in items)
        {
            shape = ShapeOps.UnwrapFirst(item) as PolylineShape;
            if (shape != null)
            {
                points = shape.GetPoints();
                // A rule is treated as horizontal when both of its points share the same Y value.
                if (points[1].Y == points[0].Y)
                {
                    found = true;
                    // The rule ends one array width after its start, plus 3 points unless the last
                    // column ended in rules. For example, a start of 10 and a width of 80 give an
                    // end of 93.
                    endX = points[0].X + width + (trailingBars ? 0f : 3f);
                    points[1] = new FloatPoint2(endX, points[0].Y);
                }
            }
        }

        return found;
    }

    /// <summary>
    /// Stretches the vertical rules of a row from the rule above it (or the row's top)
    /// down to the bottom of the row.
    /// </summary>
    private static void ExtendVerticalRules(List<ParseResult> items, ParseResult border)
    {
        PolylineShape shape;
        IList<FloatPoint2> points;
        // Without a rule above the row, the top is placed 1 point above the row's upper edge.
        float top = border == null ? LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Up) - 1f : LayoutUtils.GetBoundary(border, LayoutUtils.BoundaryKind.Up);
        float bottom = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.Down);
        foreach (ParseResult item in items)
        {
            shape = ShapeOps.UnwrapFirst(item) as PolylineShape;
            if (shape != null)
            {
                points = shape.GetPoints();
                // Only vertical segments, where both points share the same X value, are stretched.
                // Horizontal rules keep their ends.
                if (points[1].X == points[0].X)
                {
                    points[0] = new FloatPoint2(points[0].X, top);
                    points[1] = new FloatPoint2(points[0].X, bottom);
                }
            }
        }
    }

    /// <summary>
    /// Extract the grid content from the given position up to the closing token.
    /// </summary>
    private static string ExtractBody(int start, string formula)
    {
        string body = formula.Substring(start);
        // The closing token must appear after the start position. Otherwise IndexOf returns -1 and
        // Substring throws.
        body = body.Substring(0, body.IndexOf(StringDecoder2.GetString(1579507694)));

        return body;
    }

    /// <summary>
    /// Shifts the new row down below the previous row, with a small clearance.
    /// Has no effect if there is no previous row.
    /// </summary>
    private static float PlaceBelow(List<ParseResult> current, List<ParseResult> previous)
    {
        const float Spacing = 1.5f;
        if (current.Count > 0 && previous != null && previous.Count > 0 && previous[0] != null)
        {
            float shift = LayoutUtils.GetBoundary(previous, LayoutUtils.BoundaryKind.Down) - LayoutUtils.GetBoundary(current, LayoutUtils.BoundaryKind.Up) + Spacing;
            LayoutUtils.MoveDown(current, shift);
            return shift;
        }
        return 0f;
    }

    /// <summary>
    /// Parse the column-alignment directive preceding the grid content.
    /// </summary>
    /// <param name="index">current read index in the formula string</param>
    /// <param name="formula">full formula string</param>
    /// <param name="specs">directive list to populate</param>
    /// <param name="delimiter">matrix type (only <see cref="Delimiter.Braces"/> has a directive)</param>
    /// <returns>updated read index past the directive</returns>
    private int ReadColumnSpec(int index, string formula, List<ColumnSpec> specs, Delimiter delimiter)
    {
        if (delimiter != Delimiter.Braces)
        {
            return index;
        }
        string rest = formula.Substring(index);
        // Trim()[0] throws when the rest is empty or only whitespace. A specification that does
        // not open with a brace is rejected.
        if (rest.Trim()[0] != '{')
        {
            throw new ArgumentException(StringDecoder2.GetString(1579458826) + rest + StringDecoder2.GetString(1580700880));
        }
        StringBuilder spec = new StringBuilder();
        index += RtfParser.ReadToken(rest, spec, false);
        ParseColumnSpecs(spec.ToString(), specs);
        return index;
    }

    /// <summary>
    /// Lay out one row of the grid (one <code>&amp;</code>-delimited cell after another),
    /// drawing the vertical rules given by the column specification in front of each cell.
    /// </summary>
    /// <param name="cursor">position where the row starts</param>
    /// <param name="font">font of the formula</param>
    /// <param name="specs">column directives</param>
    /// <param name="grid">grid receiving the cells</param>
    /// <param name="cellMap">map receiving the cell contents</param>
    /// <param name="row">current row index</param>
    /// <param name="rowItems">collector for all items of the row</param>
    /// <param name="rowText">raw text of the current row</param>
    /// <returns><c>true</c> if rules were drawn after the last cell</returns>
    private bool LayoutRow(TextLayoutEngine.LayoutCursor cursor, FontDescriptor font, List<ColumnSpec> specs, List<List<List<ParseResult>>> grid, Dictionary<int, Dictionary<int, List<ParseResult>>> cellMap, int row, List<ParseResult> rowItems, string rowText)
    {
        bool trailingBars = false;
        string[] cellTexts = rowText.Split('&');
        float x = cursor.offsetX;
        // There is at least one iteration even for empty text. When there are more directives than
        // cells, one extra iteration draws the trailing rules after the last cell.
        for (int i = 0; i < Math.Max(cellTexts.Length, 1) + (specs.Count > cellTexts.Length ? 1 : 0); i++)
        {
            List<ParseResult> bars = null;
            if (specs.Count > 0)
            {
                bars = new List<ParseResult>();
                // specs[i] is read on every iteration while specs is non-empty, so the directive
                // list must cover the extra trailing iteration.
                for (int n = 0; n < specs[i].CellCount; n++)
                {
                    // Each rule starts 1 point tall at the row top. ExtendVerticalRules stretches
                    // it once the row height is known.
                    PolylineShape shape = elementFactory.CreatePolylineFromValues(owner.GetCurrentTemplate(), new float[]{x, cursor.offsetY, x, cursor.offsetY + 1f});
                    bars.Add(ShapeOps.CombineWithOperator(shape.GetOwner(), new ParseResult[]{shape}));
                    // Consecutive rules are 1.5 points apart, and the cell starts 3 points after
                    // the last rule.
                    x += 1.5f;
                    if (i >= cellTexts.Length)
                    {
                        trailingBars = true;
                    }
                }
            }
            x += 3f;
            List<ParseResult> cell;
            // Iteration 0 always lays out a cell, even from empty text, so every row has at least
            // one stored cell.
            if (i < cellTexts.Length || i == 0)
            {
                string text = string.Empty;
                if (i < cellTexts.Length)
                {
                    text = cellTexts[i];
                }
                List<ParseResult> content = LayoutCell(text, x, cursor.offsetY, font);

                StoreCell(cellMap, row, i, content);
                cell = new List<ParseResult>(content);
            }
            else
            {
                cell = new List<ParseResult>();
            }
            if (bars != null && bars.Count > 0)
            {
                cell.AddRange(bars);
            }
            InsertCell(grid, row, i, cell);
            // The next column starts 3 points after this cell's right edge. An empty cell restarts
            // x at 3.
            x = (cell.Count > 0 ? LayoutUtils.GetBoundary(cell, LayoutUtils.BoundaryKind.Right) : 0f) + 3f;
            LayoutUtils.AddShifted(rowItems, cell);
        }

        return trailingBars;
    }

    /// <summary>
    /// Draw a horizontal rule below the previous row and add it to <paramref name="items"/>.
    /// </summary>
    /// <returns>the items of the rule, used as the new previous row</returns>
    private List<ParseResult> AddHorizontalRule(TextLayoutEngine.LayoutCursor cursor, List<ParseResult> previous, IList<ParseResult> items)
    {
        PolylineShape shape = elementFactory.CreatePolylineFromValues(owner.GetCurrentTemplate(),
                          new float[]{cursor.offsetX, cursor.offsetY, cursor.offsetX + 1f, cursor.offsetY});
        List<ParseResult> rule = LayoutUtils.GetChildrenOrSelf(shape);
        PlaceBelow(rule, previous);
        // When the previous row was not a rule, the rule moves 1.5 points up, cancelling the
        // spacing PlaceBelow added.
        if (previous == null || !(previous[0] is PolylineShape))
        {
            LayoutUtils.MoveDown(rule, -1.5f);
        }

        // A previous box gets the 1.5 points back, so the rule keeps the normal clearance under
        // placeholder cells.
        if (previous != null && previous.Count > 0 && elementFactory.IsOfType(previous[0], typeof(BoxLayout)))
        {
            LayoutUtils.MoveDown(rule, 1.5f);
        }
        previous = rule;
        items.Add(ShapeOps.CombineWithOperator(shape.GetOwner(), new ParseResult[1]{shape}));
        return previous;
    }

    /// <summary>
    /// Moves cells to the right so that all cells of a column share the same left edge
    /// and each column starts after the right edge of the column before it.
    /// </summary>
    private static void AlignColumns(List<List<List<ParseResult>>> grid)
    {
        int columnCount = MaxColumnCount(grid);
        Dictionary<int, float> lefts = new Dictionary<int, float>();

        for (int row = 0; row < grid.Count; row++)
        {
            // The first pass takes, for each column, the rightmost left edge of its non-empty
            // cells as the target.
            List<List<ParseResult>> cells = grid[row];
            int cellCount = cells.Count;
            for (int column = 0; column < cellCount; column++)
            {
                List<ParseResult> cell = cells[column];
                if (cell.Count != 0)
                {
                    float left = LayoutUtils.GetBoundary(cell, LayoutUtils.BoundaryKind.Left);
                    float known = 0f;
                    if (!lefts.TryGetValue(column, out known))
                    {
                        lefts[column] = left;
                    }
                    else
                    {
                        lefts[column] = Math.Max(left, known);
                    }
                }
            }
        }

        for (int column = 1; column < columnCount; column++) // the first column keeps its position
        {
            int rowCount = grid.Count;
            for (int row = 0; row < rowCount; row++)
            {
                int cellCount = grid[row].Count;
                if (column < cellCount)
                {
                    List<ParseResult> cell = grid[row][column];
                    if (cell.Count != 0)
                    {
                        float left = LayoutUtils.GetBoundary(cell, LayoutUtils.BoundaryKind.Left);
                        float target = lefts[column];
                        // A cell left of the target is moved onto it. Otherwise it must still
                        // clear the previous column's right edge by 6 plus 1.5 points.
                        bool move = left < target && cell.Count != 0;
                        float shift = 0f;
                        if (move)
                        {
                            shift = target - left;
                        }
                        else
                        {
                            // The right edges are recomputed on every check, because earlier
                            // shifts in this pass move cells.
                            float minimum = CollectExtremes(grid, LayoutUtils.BoundaryKind.Right, GroupBy.Column)[column - 1] + 6f + 1.5f;
                            if (left < minimum)
                            {
                                shift = minimum - left;
                                move = true;
                            }
                        }
                        if (move)
                        {
                            // The shift carries every later cell of the row along, so gaps within
                            // the row are kept.
                            for (int next = column; next < cellCount; next++)
                            {
                                cell = grid[row][next];
                                if (cell.Count != 0)
                                {
                                    LayoutUtils.MoveRight(cell, shift);
                                    left = LayoutUtils.GetBoundary(cell, LayoutUtils.BoundaryKind.Left);
                                    if (left > lefts[next])
                                    {
                                        lefts[next] = left;
                                        // When a moved cell sets a new column target, the row scan
                                        // restarts at 0 through the loop increment, so rows
                                        // already passed are realigned to it.
                                        row = -1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    internal sealed class Delimiter
    {
        private readonly string closeText;

        private readonly string openText;

        private Delimiter(string openText, string closeText)
        {
            this.openText = openText;
            this.closeText = closeText;
        }

        /// <summary>
        /// Each delimiter pairs its opening text with the closing text whose length advances the
        /// read index after the body.
        /// </summary>
        public static readonly Delimiter SquareBrackets = new Delimiter(StringDecoder2.GetString(1579460173), StringDecoder2.GetString(1579460187));

        public static readonly Delimiter Parentheses = new Delimiter(StringDecoder2.GetString(1579460199), StringDecoder2.GetString(1579460109));

        public static readonly Delimiter Braces = new Delimiter(StringDecoder2.GetString(1579505979), StringDecoder2.GetString(1579506119));

        public static readonly Delimiter DoubleBars = new Delimiter(StringDecoder2.GetString(1579460121), StringDecoder2.GetString(1579460135));

        public static readonly Delimiter Bars = new Delimiter(StringDecoder2.GetString(1579460147), StringDecoder2.GetString(1579460313));

        public string GetCloseText()
        {
            return closeText;
        }

        public string GetOpenText()
        {
            return openText;
        }

        /// <summary>
        /// Only the five known opening symbols are accepted. A null symbol is rejected by the
        /// guard, and any other symbol throws.
        /// </summary>
        public static Delimiter FromSymbol(string symbol)
        {
            ValidationHelpers.ThrowIfNull(symbol, StringDecoder2.GetString(1579460325));
            if (StringDecoder2.GetString(1579505979).Equals(symbol))
            {
                return Braces;
            }
            if (StringDecoder2.GetString(1579460199).Equals(symbol))
            {
                return Parentheses;
            }
            if (StringDecoder2.GetString(1579460173).Equals(symbol))
            {
                return SquareBrackets;
            }
            if (StringDecoder2.GetString(1579460147).Equals(symbol))
            {
                return Bars;
            }
            if (StringDecoder2.GetString(1579460121).Equals(symbol))
            {
                return DoubleBars;
            }
            throw new ArgumentException(StringDecoder2.GetString(1579460346) + symbol);
        }
    }

    internal sealed partial class ColumnSpec
    {
        public ColumnAlignment Alignment;

        public int CellCount;

        internal ColumnSpec(ColumnAlignment alignment, int cellCount)
        {
            Alignment = alignment;
            CellCount = cellCount;
        }

        /// <summary>
        /// Equality compares alignment and rule count only.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (obj == null)
            {
                return false;
            }
            ColumnSpec other = obj as ColumnSpec;
            if (other == null)
            {
                return false;
            }
            if (Alignment != other.Alignment)
            {
                return false;
            }
            if (CellCount != other.CellCount)
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = 1;
            // The usual 31-multiplier hash over the same two fields as Equals. Undefined alignment
            // adds 0.
            hash = 31 * hash + ((Alignment == ColumnAlignment.Undefined) ? 0 : Alignment.GetHashCode());
            hash = 31 * hash + CellCount;
            return hash;
        }

        public override string ToString()
        {
            string[] parts = new string[5];
            parts[0] = StringDecoder2.GetString(1579460482);
            parts[1] = Alignment.ToString();
            parts[2] = StringDecoder2.GetString(1579460519);
            parts[3] = CellCount.ToString();
            parts[4] = StringDecoder2.GetString(1580709332);
            return string.Concat(parts);
        }
    }

    public enum ColumnAlignment
    {
        Left,
        Center,
        Right,
        Undefined,
    }
}
