using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed class StackedLayoutProcessor : ContentProcessor4
{
    private readonly ElementFactory elementFactory = SharedState.GetInstance().GetProvider();

    public StackedLayoutProcessor(TextLayoutEngine engine) : base(engine)
    {
    }


    public override bool __n5591abeb6e3a0bf1cee72ce0()
    {
        return true;
    }

    public override bool IsMatch(string name)
    {
        return "HR".Equals(name);
    }

    /// <summary>
    /// Skips the brace group that starts at pos, collecting its text, then lays out the stacked
    /// parts and moves the cursor one unit past their right edge.
    /// </summary>
    public override List<ParseResult> BuildItems(string content, FontDescriptor style, TextLayoutEngine.LayoutCursor context, int pos)
    {
        var sb = new System.Text.StringBuilder();

        int newLinePos = RtfParser.SkipBraceGroup(content.Substring(pos), sb);
        // The returned offset is relative to the substring, and the minus one leaves pos on the
        // last consumed character.
        pos += newLinePos - 1;
        
        List<ParseResult> cells = BuildCells(sb.ToString().Trim(), new FontDescriptor(style), context.offsetX, context.offsetY);
        context.offsetX = LayoutUtils.GetBoundary(cells, LayoutUtils.BoundaryKind.Right) + 1;

        currentDepth = pos;
        return cells;
    }

    /// <summary>
    /// Centres each part horizontally over the rule's span, then puts the second part just below
    /// the rule and the first part above it.
    /// </summary>
    private static void AlignParts(List<ParseResult> leftCell, List<ParseResult> rightCell, ParseResult line)
    {
        float y;
        float x;

        float cell = LayoutUtils.GetHorizontalSpan(line);
        float temp = LayoutUtils.GetHorizontalSpan(leftCell);
        // Centring offset, for example a rule 20 wide and a part 12 wide gives 4, corrected by how
        // far the part's left edge already is from the rule's.
        x = (cell - temp) / 2;
        x -= LayoutUtils.GetBoundary(leftCell, LayoutUtils.BoundaryKind.Left) - LayoutUtils.GetBoundary(line, LayoutUtils.BoundaryKind.Left);
        LayoutUtils.MoveRight(leftCell, x);
        y = LayoutUtils.GetHorizontalSpan(rightCell);
        x = (cell - y) / 2;
        x -= LayoutUtils.GetBoundary(rightCell, LayoutUtils.BoundaryKind.Left) - LayoutUtils.GetBoundary(line, LayoutUtils.BoundaryKind.Left);
        LayoutUtils.MoveRight(rightCell, x);
        y = LayoutUtils.GetBoundary(line, LayoutUtils.BoundaryKind.Down);
        // Gap between the top of the second part and the bottom of the rule, less one unit, so the
        // part sits one unit under the rule.
        x = LayoutUtils.GetBoundary(rightCell, LayoutUtils.BoundaryKind.UpLogical) - y - 1;

        LayoutUtils.MoveDown(rightCell, -x);
        y = LayoutUtils.GetBoundary(leftCell, LayoutUtils.BoundaryKind.Down);
        x = LayoutUtils.GetBoundary(line, LayoutUtils.BoundaryKind.Down) - y;
        // The extra 0.8 shifts the first part slightly further down relative to the rule's bottom
        // edge.
        LayoutUtils.MoveDown(leftCell, x + 0.8f);
    }

    /// <summary>
    /// The rule runs from one unit right of the leftmost part edge to two units past the rightmost,
    /// at height lineY.
    /// </summary>
    private ParseResult CreateRule(List<ParseResult> leftCell, List<ParseResult> rightCell, float lineY)
    {
        float x;
        float y;
        float left1 = LayoutUtils.GetBoundary(leftCell, LayoutUtils.BoundaryKind.Left);
        float left2 = LayoutUtils.GetBoundary(rightCell, LayoutUtils.BoundaryKind.Left);
        x = left1 < left2 ? left1 : left2;
        float right1 = LayoutUtils.GetBoundary(leftCell, LayoutUtils.BoundaryKind.Right);
        float right2 = LayoutUtils.GetBoundary(rightCell, LayoutUtils.BoundaryKind.Right);
        y = right1 > right2 ? right1 : right2;
        x += 1;
        y += 2;
        float lineEnd = lineY;
        return ShapeOps.CombineWithOperator(owner.GetCurrentTemplate(), new ParseResult[] { elementFactory.CreatePolylineFromValues(owner.GetCurrentTemplate(), new float[] { x, lineEnd, y, lineEnd }) });
    }

    /// <summary>
    /// Expects at least five leading characters before the operands, which are either single
    /// characters or brace groups.
    /// </summary>
    private List<ParseResult> BuildCells(string str, FontDescriptor ts, float startX, float startY)
    {
        BoxLayout textSegment = LayoutUtils.CreateStyledItem(startX, startY, ts);
        if (ts.GetFontSize() != LayoutSettings.anfh)
        {
            startX += 2;
        }
        // Drops the first five characters; shorter input throws here, and empty operands throw on
        // the index below.
        string @string = str.Substring(5).Trim();

        float width = ts.GetFontSize();
        // Both parts are laid out at the reduced script size worked out from the current and owner
        // font sizes.
        float scriptSize = ScriptLayoutBuilder.ComputeScriptOffset(ts.GetFontSize(), owner.GetFontSize());
        ts.SetFontSize(scriptSize);
        ts.CreateNativeFont();
        // The original font size is kept in width so the vertical centre uses the unreduced size.
        float horizontalOffset = textSegment.ComputeRight() - width / 2 - 0.5f;

        startY = horizontalOffset;
        List<ParseResult> leftCell = null;
        List<ParseResult> rightCell = null;
        // A first operand that is not a brace is a single character; the second operand may then
        // be a character or a brace group.
        if (@string[0] != '{')
        {
            leftCell = owner.ParseText(@string.Substring(0, 1), ts, new TextLayoutEngine.LayoutCursor(startX, startY), true);
            @string = @string.Substring(1);
            if (@string[0] != '{')
            {
                rightCell = owner.ParseText(@string.Substring(0, 1), ts, new TextLayoutEngine.LayoutCursor(startX, startY), true);
            }
            else
            {
                int blockCount = 0;
                System.Text.StringBuilder sbCol = new System.Text.StringBuilder();
                // The capturing group keeps braces and commas as separate items, so nesting can be
                // counted while the inner text is rebuilt.
                string[] strCells = Regex.Split(@string, "([{,}])");
                foreach (string cell in strCells)
                {
                    if ("{".Equals(cell))
                    {
                        // Only the outermost braces are dropped; inner braces stay in the part's
                        // text.
                        if (blockCount != 0)
                        {
                            sbCol.Append(cell);
                        }

                        blockCount++;
                    }
                    else if ("}".Equals(cell))
                    {
                        blockCount--;
                        if (blockCount != 0)
                        {
                            sbCol.Append(cell);
                        }
                    }
                    else
                    {
                        if (cell.Length == 0)continue;
                        sbCol.Append(cell);
                    }

                    // The first time depth goes back to zero, the collected group is the second
                    // operand and the scan stops.
                    if (blockCount == 0)
                    {
                        string cellText = sbCol.ToString();
                        float yOffset = startY;
                        rightCell = owner.ParseText(cellText, ts, new TextLayoutEngine.LayoutCursor(startX, yOffset), false);
                        break;
                    }
                }
            }
        }
        else
        {
            // Both operands may be brace groups; the first outer group switches to left mode, the
            // second to right mode.
            int blockCount = 0;
            bool inLeftMode = false;
            bool inRightMode = false;
            System.Text.StringBuilder sbCol = new System.Text.StringBuilder();
            string[] strCells = Regex.Split(@string, "([{,}])");
            foreach (string cell in strCells)
            {
                if ("{".Equals(cell))
                {
                    if (blockCount == 0)
                    {
                        if (inLeftMode)
                        {
                            inRightMode = true;
                            inLeftMode = false;
                        }
                        else
                        {
                            inLeftMode = true;
                        }
                    }

                    if (blockCount != 0)
                    {
                        sbCol.Append(cell);
                    }

                    blockCount++;
                }
                else if ("}".Equals(cell))
                {
                    blockCount--;
                    if (blockCount != 0)
                    {
                        sbCol.Append(cell);
                    }
                }
                else
                {
                    if (cell.Length == 0)continue;
                    // A bare character after the first group at depth zero is taken as a
                    // single-character second operand.
                    if (blockCount == 0 && inLeftMode)
                    {
                        rightCell = owner.ParseText(cell.Substring(0, 1), ts, new TextLayoutEngine.LayoutCursor(startX, startY), false);
                        sbCol.Remove(0, sbCol.Length);
                        sbCol.Append(cell, 1, cell.Length - 1);
                        break;
                    }
                    else
                    {
                        sbCol.Append(cell);
                    }
                }

                if (blockCount == 0)
                {
                    if (inLeftMode)
                    {
                        leftCell = owner.ParseText(sbCol.ToString(), ts, new TextLayoutEngine.LayoutCursor(startX, startY), false);
                    }
                    else if (inRightMode)
                    {
                        string textToCheck = sbCol.ToString();
                        float offset = startY;
                        // Text containing "amp" is laid out one font size lower.
                        if (textToCheck.IndexOf("amp") != -1)
                        {
                            offset += ts.GetFontSize();
                        }

                        rightCell = owner.ParseText(sbCol.ToString(), ts, new TextLayoutEngine.LayoutCursor(startX, offset), false);
                        sbCol.Remove(0, sbCol.Length);
                        break;
                    }

                    sbCol.Remove(0, sbCol.Length);
                }
            }
        }

        // A missing second operand is a syntax error; the first operand may still be null here.
        if (rightCell == null)
        {
            throw new System.ArgumentException("Syntax error when rendering table using right param: " + @string);
        }

        ParseResult line = CreateRule(leftCell, rightCell, startY);
        
        AlignParts(leftCell, rightCell, line);
        
        // Output order is first part, rule, second part.
        var cells = new System.Collections.Generic.List<ParseResult>();
        
        cells.AddRange(leftCell);
        cells.Add(line);
        cells.AddRange(rightCell);
        return cells;
    }
}
