/*
 * Finds ruled tables on PDF pages by replaying each page's drawing operators and rebuilding the
 * grid of lines they paint. Paths from rectangle, move and line operators are mapped into page
 * space through a tracked matrix stack, which also follows nested form XObjects, and are recorded
 * when stroked or thinly filled. Those shapes become horizontal and vertical edges that are merged
 * and lengthened slightly, then crossed to find cell corners; cells are grouped into rows and rows
 * into tables, and text fragments inside each cell are collected. DetectCellBorders must run
 * before Remove, because it leaves behind the page, the recorded shapes and the operators that
 * Remove deletes from that page. When UseFlowEngine is set, both Visit methods hand all detection
 * to EnhancedFlowSaver instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo.Operators;
using DraneZo.Text;

namespace DraneZo.Text
{
    public class TableAbsorber
    {
        
        /// <summary>
        /// Handed to every per-cell TextFragmentAbsorber in FillTables. When set, its Rectangle is
        /// overwritten with each cell in turn, so after a visit it holds the last cell's rectangle.
        /// </summary>
        private TextSearchOptions textSearchOptions;

        /// <summary>
        /// Tables gathered by every Visit call so far; nothing clears it, so visiting again appends
        /// more tables.
        /// </summary>
        private List<AbsorbedTable> details;

        /// <summary>
        /// Read by both Visit methods to choose between grid detection and EnhancedFlowSaver.
        /// </summary>
        private bool useFlowEngine;

        /// <summary>
        /// Page whose operators were parsed last; Remove compares against it to decide whether
        /// stripeList must be rebuilt.
        /// </summary>
        private Page page;

        private BaseOperatorCollection operators;

        /// <summary>
        /// Shapes that count as possible borders; ParseWideStripes turns them into edges.
        /// </summary>
        private List<Rectangle> stripes;

        /// <summary>
        /// Every recorded path paired with the operator that painted it, including wide fills left
        /// out of stripes, so RemoveStripes can delete those operators from the page contents.
        /// </summary>
        private List<KeyValuePair<Rectangle, Operator>> stripeList;

        /// <summary>
        /// Bounding box of the path under construction in page space; null when no path is open.
        /// </summary>
        private Rectangle newStripe;

        /// <summary>
        /// Matrices saved by q and by form XObjects, restored by Q and at the end of OnDo.
        /// </summary>
        private Stack<AffineMatrix6> matrixStack;

        /// <summary>
        /// Maps operator coordinates to page space; each DetectCellBorders call starts it from the
        /// page rotation matrix.
        /// </summary>
        private AffineMatrix6 currentMatrix;

        
        /// <summary>
        /// Init runs first, so the stack and table list exist before the options are stored.
        /// </summary>
        public TableAbsorber(TextSearchOptions textSearchOptions)
        {
            Init();
            this.textSearchOptions = textSearchOptions;
        }

        
        /// <summary>
        /// Leaves the options null; FillTables then builds new options for each cell.
        /// </summary>
        public TableAbsorber()
        {
            Init();
        }

        /// <summary>
        /// May be null; FillTables handles that case.
        /// </summary>
        public virtual TextSearchOptions TextSearchOptions
        {
            get
            {
                return this.textSearchOptions;
            }
            set
            {
                this.textSearchOptions = value;
            }
        }

        /// <summary>
        /// A read-only wrapper over the live list, so it also shows tables added or removed after
        /// it was taken.
        /// </summary>
        public virtual IList<AbsorbedTable> TableList => details.AsReadOnly();
       
        /// <summary>
        /// Only read when Visit runs, so it must be set before that call to take effect.
        /// </summary>
        public bool UseFlowEngine
        {
            get
            {
                return useFlowEngine;
            }
            set
            {
                useFlowEngine = value;
            }
        }

        private void Init()
        {
            matrixStack = new Stack<AffineMatrix6>();
            details = new List<AbsorbedTable>();
        }

        /// <summary>
        /// Order matters: cells are sorted before grouping into rows, and rows are sorted in
        /// GetTableList, because both groupings only compare neighbours. Here the whole accumulated
        /// list is re-sorted, then text is gathered for every stored table whose page number
        /// matches this page.
        /// </summary>
        public virtual void Visit(Page page)
        {
            if (!useFlowEngine)
            {
                List<AbsorbedCell> cells = DetectCellBorders(page);
                cells.Sort();
                
                List<AbsorbedRow> rows = GetRowList(cells);
                
                details.AddRange(GetTableList(rows, page.Number));
                details.Sort();

                FillTables(page);
                return;
            }
            // The flow engine receives the page together with its stream and skips grid detection
            // and text filling.
            details.AddRange(EnhancedFlowSaver.Absorb(page, page.pageStream));
        }

        
        /// <summary>
        /// Pages are indexed from 1. Unlike Visit(Page), only the new tables of each page are
        /// sorted before they are appended, so the full list keeps page order.
        /// </summary>
        public void Visit(Document pdf)
        {
            if (!useFlowEngine)
            {
                for (int i = 1; i <= pdf.Pages.Count; i++)
                {
                    Page page = pdf.Pages[i];
                    List<AbsorbedCell> cells = DetectCellBorders(page);
                    cells.Sort();
                    List<AbsorbedTable> tables = GetTableList(GetRowList(cells), page.Number);
                    tables.Sort();
                    details.AddRange(tables);
                    FillTables(page);
                }
                return;
            }
            // The flow engine receives the document with a null page.
            details.AddRange(EnhancedFlowSaver.Absorb(null, pdf));
        }

        /// <summary>
        /// Does nothing for a table not in TableList. Otherwise it blanks the text of every
        /// fragment in the table and takes the page from the first fragment that has one, falling
        /// back to the last parsed page.
        /// </summary>
        public void Remove(AbsorbedTable table)
        {
            if (details.Contains(table))
            {
                details.Remove(table);
            }
            else
            {
                return;
            }
            
            Page p = null;
            foreach (var row in table.RowList)
            {
                foreach (var cell in row.CellList)
                {
                    foreach (var tf in cell.TextFragments)
                    {
                        if (p == null && tf.Page != null)
                        {
                            p = tf.Page;
                        }
                        tf.Text = string.Empty;
                    }
                }
            }

            if (p == null)
            {
                p = this.page;
            }
            // stripeList holds only operators from the page parsed last, so it is rebuilt when the
            // table lies on another page. RemoveStripes removes every recorded drawing that
            // intersects the table rectangle, even one that extends beyond it.
            if (p != this.page)
            {
                DetectCellBorders(p);
            }
            RemoveStripes(table.Rectangle, p);
            // Clears collected fragments from every table on that page number, not only the
            // removed one.
            FreeTables(p);
            this.page = p;
            p.RemoveResource(false);
        }

        /// <summary>
        /// Does nothing, and does not add newTable, when oldTable is not tracked. PDF y grows
        /// upward while Top is measured from the page top: on a page 842 high, a table whose URY is
        /// 700 gets Top 142.
        /// </summary>
        public void Replace(Page page, AbsorbedTable oldTable, Table newTable)
        {
            if (!details.Contains(oldTable))
            {
                return;
            }
            newTable.Top = (float)(page.PageInfo.Height - oldTable.Rectangle.URY);
            newTable.Left = (float)oldTable.Rectangle.LLX;
            Remove(oldTable);
            page.Paragraphs.Add(newTable);
        }
        
        /// <summary>
        /// Runs detection only; cells are not added to TableList. It still replaces the parse state
        /// that a later Remove relies on.
        /// </summary>
        internal Rectangle[] GetCellRectangles(Page testPage)
        {
            List<AbsorbedCell> cells = DetectCellBorders(testPage);
            Rectangle[] rects = new Rectangle[cells.Count];
            for (int i = 0; i < cells.Count; i++)
            {
                rects[i] = cells[i].Rectangle;
            }

            return rects;
        }

        private List<AbsorbedCell> DetectCellBorders(Page page)
        {
            this.page = page;
            // Starting from the rotation matrix puts stripe coordinates in the same space as the
            // page's rotated view.
            Matrix matrix = page.RotationMatrix;
            currentMatrix = new AffineMatrix6(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F);
            ParseStripes(page);
            List<Rectangle> cellsHorizontal, cellsVertical, horizontalStripes, verticalStripes;
            ParseWideStripes(stripes, out horizontalStripes, out verticalStripes);
            
            // Horizontal edges go through GetWallStripes and vertical edges through
            // GetCellStripes. Each returns an empty list for fewer than two edges, so no cells are
            // found then.
            cellsHorizontal = GetWallStripes(horizontalStripes);
            cellsVertical = GetCellStripes(verticalStripes);

            // Runs after merging, so each merged edge grows by 1 at both ends and edges that
            // nearly meet at corners now cross.
            FillBoundaries(cellsHorizontal);
            FillBoundaries(cellsVertical);

            // When all vertical edges share a top (within 1) and that top lies more than 5 above
            // the first horizontal edge, the grid has no top border. A horizontal edge is added at
            // that height, from the first vertical edge's right x to the last one's, so the top
            // row can still close.
            if (cellsVertical.Count > 0)
            {
                if (cellsHorizontal.Count > 0 && Math.Abs(cellsVertical[0].URY - cellsVertical[cellsVertical.Count - 1].URY)<1 
                    && cellsVertical[0].URY - cellsHorizontal[0].LLY > 5)
                {
                    cellsHorizontal.Insert(0,
                        new Rectangle(cellsVertical[0].URX, cellsVertical[0].URY, cellsVertical[cellsVertical.Count - 1].URX,
                            cellsVertical[0].URY, true));
                }
            }

            return Bound(cellsHorizontal, cellsVertical);
        }

        /// <summary>
        /// Resets all path state and the recorded operators before reading the page's content
        /// stream with the page resources.
        /// </summary>
        private void ParseStripes(Page page)
        {
            stripes = new List<Rectangle>();
            newStripe = null;
            operators = new OperatorList(page.Contents);
            stripeList = new List<KeyValuePair<Rectangle, Operator>>();
            ParseOperators(operators, page.Resources);
        }

        /// <summary>
        /// Operators are numbered from 1. One-letter names are matched by their character.
        /// Two-letter names are picked by first character, then must equal one decoded name, and
        /// are then handled as a stroke, fill, clip, matrix change, rectangle or form call. Any
        /// other operator is skipped without changing the current path.
        /// </summary>
        private void ParseOperators(BaseOperatorCollection operatorCollection, Resources resources)
        {
            for (int index = 1; index <= operatorCollection.Count; index++)
            {
                Operator op = operatorCollection.GetOperatorAt(index);
                string opName = op.GetName();
                if (opName != null)
                {
                    switch (opName.Length)
                    {
                        case 1:
                            switch (opName[0])
                            {
                                case 'm':
                                    OnMoveTo((MoveTo)op);
                                    break;
                                case 'l':
                                    OnLineTo((LineTo)op);
                                    break;
                                case 'B':
                                case 'S':
                                case 'b':
                                case 's':
                                    OnStackLines(op);
                                    break;
                                case 'f':
                                    OnFill(op);
                                    break;
                                case 'W':
                                case 'n':
                                    OnNoOp();
                                    break;
                                case 'Q':
                                    OnQ(index, op);
                                    break;
                                case 'q':
                                    OnSmallQ(index, op);
                                    break;
                            }
                            break;
                        case 2:
                            switch (opName[0])
                            {
                                case 'r':
                                    if (opName == StringDecoder2.GetString(1581178884))
                                    {
                                        OnRe((Re)op);
                                    }
                                    break;
                                case 'B':
                                    if (opName == StringDecoder2.GetString(1580232410))
                                    {
                                        OnStackLines(op);
                                    }
                                    break;
                                case 'b':
                                    if (opName == StringDecoder2.GetString(1580232429))
                                    {
                                        OnStackLines(op);
                                    }
                                    break;
                                case 'f':
                                    if (opName == StringDecoder2.GetString(1580207276))
                                    {
                                        OnFill(op);
                                    }
                                    break;
                                case 'W':
                                    if (opName == StringDecoder2.GetString(1580207020))
                                    {
                                        OnNoOp();
                                    }
                                    break;
                                case 'c':
                                    if (opName == StringDecoder2.GetString(1580723026))
                                    {
                                        OnCm((ConcatenateMatrix)op);
                                    }
                                    break;
                                case 'D':
                                    if (opName == StringDecoder2.GetString(1581208801))
                                    {
                                        OnDo(op, resources);
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }            
        }        
        
        
        /// <summary>
        /// Rows are sorted, then a row joins the current table when its top is within 1 of the
        /// previous row's bottom and its left edge is within 1 of that row's left edge. For
        /// example, a row at LLY 500, LLX 50 followed by one at URY 500.4, LLX 50.3 is joined; any
        /// gap starts a new table.
        /// </summary>
        private static List<AbsorbedTable> GetTableList(List<AbsorbedRow> rows, int pageNumber)
        {
            List<AbsorbedTable> tables = new List<AbsorbedTable>();
            if (rows.Count == 0)
            {
                return tables;
            }
            rows.Sort();
            AbsorbedTable table = new AbsorbedTable(rows[0]);

            for (int i = 1; i < rows.Count; i++)
            {
                AbsorbedRow row = rows[i];
                if (Math.Abs(table.RowList[table.RowList.Count - 1].Rectangle.LLY - row.Rectangle.URY) < 1
                        && Math.Abs(table.RowList[table.RowList.Count - 1].Rectangle.LLX - row.Rectangle.LLX) < 1)
                {
                    table.AddRow(row);
                }
                else
                {
                    // Each finished table gets its bounding rectangle and page number before it is
                    // stored, and the last table is closed the same way after the loop.
                    table.UpdateTableRectangle();
                    table.SetPageNum(pageNumber);
                    tables.Add(table);
                    table = new AbsorbedTable(row);
                }
            }

            table.UpdateTableRectangle();
            table.SetPageNum(pageNumber);
            tables.Add(table);
            return tables;
        }

        /// <summary>
        /// Expects cells already sorted. Consecutive cells stay in one row while StickToRightCell
        /// accepts them; the first rejected cell starts the next row.
        /// </summary>
        private static List<AbsorbedRow> GetRowList(List<AbsorbedCell> cells)
        {
            AbsorbedRow currentRow;
            List<AbsorbedRow> rows = new List<AbsorbedRow>();
            if (cells.Count == 0)
            {
                return rows;
            }
            currentRow = new AbsorbedRow(cells[0]);

            Rectangle stickyRight = null;
            for (int i = 1; i < cells.Count; i++)
            {
                AbsorbedCell cell = cells[i];
                if (StickToRightCell(currentRow, cell, ref stickyRight))
                {
                    currentRow.AddCell(cell);
                }
                else
                {
                    currentRow.UpdateRowRectangle();
                    rows.Add(currentRow);
                    currentRow = new AbsorbedRow(cell);
                }
            }

            currentRow.UpdateRowRectangle();
            rows.Add(currentRow);
            return rows;
        }

        /// <summary>
        /// A cell joins the row when its top matches the last cell's top within 1 and its left edge
        /// meets either the last cell's right edge or the right edge of a remembered tall cell.
        /// </summary>
        private static bool StickToRightCell(AbsorbedRow currentRow, AbsorbedCell cell, ref Rectangle stickyRight)
        {
            AbsorbedCell lastAdded = currentRow.CellList[currentRow.CellList.Count - 1];
            bool areSameHeight = Math.Abs(cell.Rectangle.URY - lastAdded.Rectangle.URY) < 1;
            bool areAligned = Math.Abs(cell.Rectangle.LLX - lastAdded.Rectangle.URX) < 1;
            // A last cell whose bottom lies more than 5 below the new cell's bottom spans several
            // rows. It is remembered through the ref parameter, so later calls can still attach
            // cells to its right edge.
            if (lastAdded.Rectangle.LLY - cell.Rectangle.LLY < -5 && areSameHeight && areAligned)
            {
                stickyRight = (Rectangle)lastAdded.Rectangle.Clone();
            }

            bool alignedAfterSticky = false;
            if (!areAligned && stickyRight != null)
            {
                alignedAfterSticky = Math.Abs(cell.Rectangle.LLX - stickyRight.URX) < 1;
            }

            // The tall cell is forgotten once a cell starts at or right of its right edge and
            // reaches down to or below its bottom.
            if (stickyRight != null && cell.Rectangle.LLX >= stickyRight.URX && cell.Rectangle.LLY - stickyRight.LLY <= 0)
            {
                stickyRight = null;
            }

            return areSameHeight && areAligned || areSameHeight && alignedAfterSticky;
        }

        /// <summary>
        /// Each edge grows by 1 at both ends along its long side and is changed in place. A
        /// horizontal edge from x 50 to 150 becomes 49 to 151. Point-sized edges are left alone.
        /// </summary>
        private static void FillBoundaries(List<Rectangle> input)
        {
            foreach (Rectangle rect in input)
            {
                if (rect.IsPoint)
                {
                    continue;
                }
                if (rect.Width > rect.Height)
                {
                    rect.LLX -= 1;
                    rect.URX += 1;
                }
                else
                {
                    rect.LLY -= 1;
                    rect.URY += 1;
                }
            }
        }

        /// <summary>
        /// xBoundaries holds horizontal edges, top first, and yBoundaries holds vertical edges,
        /// left first. Each pair of neighbouring horizontal edges is tried against each pair of
        /// neighbouring vertical edges.
        /// </summary>
        private static List<AbsorbedCell> Bound(List<Rectangle> xBoundaries, List<Rectangle> yBoundaries)
        {
            List<AbsorbedCell> output = new List<AbsorbedCell>();
            for (int i = 0; i < xBoundaries.Count; i++)
            {
                for (int j = 0; j < yBoundaries.Count; j++)
                {
                    BoundSegment(xBoundaries, yBoundaries, output, i, j, i + 1, j + 1);                    
                }
            }

            return output;
        }

        /// <summary>
        /// Looks for a cell whose top is horizontal edge firstX and whose left is vertical edge
        /// firstY. It moves the lower or right partner index when a corner is missing and stops
        /// once either index runs past its list.
        /// </summary>
        private static void BoundSegment(List<Rectangle> xBoundaries, List<Rectangle> yBoundaries, List<AbsorbedCell> output, int firstX, int firstY, int nextX, int nextY)
        {
            Rectangle xNext = nextX < xBoundaries.Count ? xBoundaries[nextX] : null;
            if (xNext == null)
            {
                return;
            }
                

            Rectangle nextXBoundary = xBoundaries[firstX];
            Rectangle rightmostXBoundary, lastXBoundary, rightBoundary;
            Rectangle firstYBoundary = yBoundaries[firstY];
            rightmostXBoundary = nextY < yBoundaries.Count ? yBoundaries[nextY] : null;
            // Past the last vertical edge, a right side is made up at the lower edge's end x. This
            // only happens when the top edge runs more than 5 past the left edge and both
            // horizontal edges end within 1 of each other.
            if (rightmostXBoundary == null)
            {
                if (nextXBoundary.URX - firstYBoundary.LLX > 5 && PdfUtility.AreEqualWithinTolerance(nextXBoundary.URX, xNext.URX, 1))
                {
                    rightmostXBoundary = new Rectangle(xNext.URX, xNext.LLY, nextXBoundary.URX, nextXBoundary.URY, true);
                }
                else
                {
                    return;
                }
            }

            // The four BoundedRectangle calls give the corners: top-left, bottom-left, top-right
            // and bottom-right.
            rightBoundary = BoundedRectangle(nextXBoundary, firstYBoundary);
            if (rightBoundary == null)
            {
                return;
            }
                

            lastXBoundary = BoundedRectangle(xNext, firstYBoundary);
            Rectangle rightmostLastXBoundary = BoundedRectangle(nextXBoundary, rightmostXBoundary);
            Rectangle rightLastXBoundary = BoundedRectangle(xNext, rightmostXBoundary);
            if (rightBoundary != null && lastXBoundary != null && rightmostLastXBoundary != null && rightLastXBoundary != null)
            {
                // Cells narrower or shorter than 5 are dropped. With edges at y 500 and 480 and x
                // 50 and 150, the corners give the cell (50,480)-(150,500).
                if (Math.Abs(rightmostLastXBoundary.URX - lastXBoundary.LLX) < 5 || Math.Abs(rightmostLastXBoundary.URY - lastXBoundary.LLY) < 5)
                {
                    return;
                }
                output.Add(new AbsorbedCell(new Rectangle(lastXBoundary.LLX,lastXBoundary.LLY,rightmostLastXBoundary.URX,rightmostLastXBoundary.URY,true)));
                return;
            }
            if (rightBoundary != null && rightmostLastXBoundary != null)
            {
                // The top corners exist but the bottom edge misses the left side or ends before
                // the right edge. The next lower horizontal edge is tried.
                if (lastXBoundary == null || xNext.URX < rightmostXBoundary.LLX)
                {
                    BoundSegment(xBoundaries, yBoundaries, output, firstX, firstY, nextX + 1, nextY);
                    return;
                }
            }
            // The left corners exist but the right edge does not reach them, so the next vertical
            // edge to the right is tried.
            if (rightBoundary != null && lastXBoundary != null)
            {
                BoundSegment(xBoundaries, yBoundaries, output, firstX, firstY, nextX, nextY + 1);
                return;
            }
            if (rightBoundary != null)
            {
                BoundSegment(xBoundaries, yBoundaries, output, firstX, firstY, nextX + 1, nextY + 1);
            }
        }

        /// <summary>
        /// Treats r as a horizontal line and within as a vertical one. Returns their crossing
        /// point, at the vertical's x and the horizontal's y, only when each lies within the
        /// other's span; otherwise null.
        /// </summary>
        private static Rectangle BoundedRectangle(Rectangle r, Rectangle within)
        {
            if (r==null||within==null)
            {
                return null;
            }

            if (r.LLY <= within.URY)
            {
                if(r.LLY >= within.LLY && within.LLX >= r.LLX && within.LLX <= r.URX){
                    return new Rectangle(within.LLX, r.LLY, within.LLX, r.LLY, true);
                }
            }
            return null;
        }

        /// <summary>
        /// Merges vertical pieces at the same x (within 1) into single edges. A piece whose top
        /// lies within the current span, with 1 of slack below, pulls the bottom down: pieces
        /// 500–450 and 452–400 at x 100 become 500–400. Pieces fully inside are skipped.
        /// </summary>
        private static List<Rectangle> GetCellStripes(List<Rectangle> sortableInput)
        { 
            if (sortableInput.Count < 2)
            {
                return new List<Rectangle>();
            }
            List<Rectangle> output = new List<Rectangle>();
            List<Rectangle> input = SortStrips(sortableInput);
            // current is an input rectangle itself, so extending it changes that rectangle in
            // place; the first pass compares it with itself and skips.
            Rectangle current = input[0];
            foreach (Rectangle rect in input)
            {
                if (Math.Abs(rect.LLX - current.LLX) < 1 && rect.URY >= current.LLY-1 && rect.URY <= current.URY)
                {
                    if (rect.LLY >= current.LLY && rect.LLY <= current.URY)
                    {
                        continue;
                    }
                    current.LLY = rect.LLY;
                }
                else
                {
                    output.Add(new Rectangle(current.LLX, current.LLY, current.URX, current.URY, true));
                    current = rect;
                }
            }
            output.Add(new Rectangle(current.LLX, current.LLY, current.URX, current.URY, true));
            return output;
        }

        /// <summary>
        /// Merges horizontal pieces at the same y (within 1) whose start lies from the current
        /// start to 1 past its end, extending URX. Pieces already covered are skipped, and current
        /// is changed in place.
        /// </summary>
        private static List<Rectangle> GetWallStripes(List<Rectangle> sortableInput)
        { 
            if (sortableInput.Count < 2)
            {
                return new List<Rectangle>();
            }
            List<Rectangle> output = new List<Rectangle>();
            List<Rectangle> input = SortWallStrips(sortableInput);
            Rectangle current = input[0];
            foreach (Rectangle rect in input)
            {
                if (Math.Abs(rect.LLY - current.LLY) < 1 && rect.LLX>=current.LLX && rect.LLX<=current.URX+1)
                {
                    if (rect.URX >= current.LLX && rect.URX <= current.URX)
                    {
                        continue;
                    }
                    current.URX = rect.URX;
                }
                else
                {
                    output.Add(new Rectangle(current.LLX, current.LLY, current.URX, current.URY, true));
                    current = rect;
                }
            }
            output.Add(new Rectangle(current.LLX, current.LLY, current.URX, current.URY, true));
            return output;
        }

        /// <summary>
        /// Orders horizontal edges top to bottom, then left to right. The key multiplies the
        /// rounded y by -1000000000 and adds x, and the cast truncates the fraction. For example,
        /// LLY 700.4 and LLX 50.7 give -699999999949, and y values 699.6 and 700.4 fall in the same
        /// band. When two edges share a key, the wider one is kept.
        /// </summary>
        private static List<Rectangle> SortWallStrips(List<Rectangle> sortableInput)
        {
            SortedList<long, Rectangle> sorted;
            List<Rectangle> output = new List<Rectangle>();
            sorted = new SortedList<long, Rectangle>();
            foreach (Rectangle rect in sortableInput)
            {
                long key = (long) (-1000000000 * Math.Round(rect.LLY, 0, MidpointRounding.AwayFromZero) + rect.LLX);
                if (sorted.ContainsKey(key))
                {
                    if (sorted[key].Width < rect.Width)
                    {
                        sorted.Remove(key);
                        sorted.Add(key, rect);
                    }
                    continue;
                }
                sorted.Add(key, rect);
            }
            foreach (KeyValuePair<long, Rectangle> pair in sorted)
            {
                output.Add(pair.Value);
            }

            return output;
        }

        /// <summary>
        /// Groups vertical edges by x from left to right, then orders each group by descending
        /// bottom y. When two edges share a bottom, the taller one is kept.
        /// </summary>
        private static List<Rectangle> SortStrips(List<Rectangle> sortableInput)
        {
            List<Rectangle> output = new List<Rectangle>();
            if (sortableInput.Count < 2)
            {
                return output;
            }
            foreach (List<Rectangle> rects in SplitStrips(sortableInput, true).Values)
            {
                SortedList<double, Rectangle> rowSorted = new SortedList<double, Rectangle>();
                foreach (Rectangle rect in rects)
                {
                    double key = -1*rect.LLY;
                    if (rowSorted.ContainsKey(key))
                    {
                        if (rowSorted[key].Height < rect.Height)
                        {
                            rowSorted.Remove(key);
                            rowSorted.Add(key, rect);
                        }
                        continue;
                    }
                    rowSorted.Add(key, rect);
                }
                foreach (KeyValuePair<double, Rectangle> pair in rowSorted)
                {
                    output.Add(pair.Value);
                }
            }

            return output;
        }

        /// <summary>
        /// An x (or y) within tolerance 1 of an existing key joins that key's group. If several
        /// keys match, the last one checked wins. For example, 100.0 and 100.6 share the group
        /// 100.0.
        /// </summary>
        private static SortedList<double, List<Rectangle>> SplitStrips(List<Rectangle> sortableInput, bool horizontal)
        {
            SortedList<double, List<Rectangle>> splitStrips = new SortedList<double, List<Rectangle>>();
            double index;
            foreach (Rectangle rect in sortableInput)
            {
                index = horizontal ? rect.LLX : rect.LLY;
                foreach (double key in splitStrips.Keys)
                {
                    if (PdfUtility.AreEqualWithinTolerance(key, index, 1))
                    {
                        index = key;
                    }
                }
                if (splitStrips.ContainsKey(index))
                {
                    splitStrips[index].Add(rect);
                }
                else
                {
                    splitStrips.Add(index, new List<Rectangle> {rect});
                }
            }

            return splitStrips;
        }

        /// <summary>
        /// Splits shapes into edges. Width over 1 gives a bottom edge and height over 1 gives a
        /// left edge; when both apply, top and right edges are added too. A thin line gives one
        /// edge and a filled box gives four.
        /// </summary>
        private static void ParseWideStripes(List<Rectangle> wideStripes, out List<Rectangle> horizontal, out List<Rectangle> vertical)
        {
            horizontal = new List<Rectangle>();
            vertical = new List<Rectangle>();

            if (wideStripes.Count == 0)
            {
                return;
            }

            foreach (Rectangle rect in wideStripes)
            {
                if (rect.Width > 1)
                {
                    horizontal.Add(new Rectangle(rect.LLX, rect.LLY, rect.URX, rect.LLY, true));
                }
                if (rect.Height > 1)
                {
                    vertical.Add(new Rectangle(rect.LLX, rect.LLY, rect.LLX, rect.URY, true));
                }
                if (rect.Width > 1 && rect.Height > 1)
                {
                    horizontal.Add(new Rectangle(rect.LLX, rect.URY, rect.URX, rect.URY, true));
                    vertical.Add(new Rectangle(rect.URX, rect.LLY, rect.URX, rect.URY, true));
                }
                
            }
        }

        /// <summary>
        /// Each cell gets its own absorber limited to the cell rectangle. Visiting the page
        /// collects the fragments inside it, so overlapping cells may share fragments.
        /// </summary>
        private void FillTables(Page page)
        {
            foreach (AbsorbedTable currentTable in details)
            {
                if (page.Number != currentTable.PageNum)
                {
                    continue;
                }
                foreach (AbsorbedCell cell in currentTable.RowList.SelectMany(row => row.CellList))
                {
                    TextFragmentAbsorber absorber = new TextFragmentAbsorber{TextSearchOptions =TextSearchOptions};
                    if (absorber.TextSearchOptions == null)
                    {
                        absorber.TextSearchOptions = new TextSearchOptions(cell.Rectangle);
                    }
                    else
                    {
                        absorber.TextSearchOptions.Rectangle = cell.Rectangle;
                    }
                    absorber.Visit(page);
                    foreach (TextFragment textFragment in absorber.TextFragments)
                    {
                        cell.AddTextFragment(textFragment);
                    }
                }
            }
        }

        /// <summary>
        /// Touches every stored table with this page number, so Remove empties all tables on the
        /// page.
        /// </summary>
        private void FreeTables(Page page)
        {
            foreach (AbsorbedTable currentTable in details)
            {
                if (page.Number != currentTable.PageNum)
                {
                    continue;
                }
                foreach (AbsorbedCell cell in currentTable.RowList.SelectMany(row => row.CellList))
                {
                    cell.ClearTextFragments();
                }
            }
        }

        /// <summary>
        /// A Q with nothing saved leaves the current matrix unchanged.
        /// </summary>
        private void OnQ(int index, Operator op)
        {
            if (matrixStack.Count > 0)
            {
                currentMatrix = matrixStack.Pop();
            }
        }

        /// <summary>
        /// Saves a separate matrix with the same six values, so later changes to currentMatrix do
        /// not reach the saved state.
        /// </summary>
        private void OnSmallQ(int index, Operator op)
        {
            matrixStack.Push(new AffineMatrix6(currentMatrix[0], currentMatrix[1], currentMatrix[2], currentMatrix[3], currentMatrix[4], currentMatrix[5]));
        }

        /// <summary>
        /// The operator's matrix is multiplied before the current one, matching how PDF's cm
        /// operator combines with the current transformation.
        /// </summary>
        private void OnCm(ConcatenateMatrix op)
        {
            AffineMatrix6 matrix = new AffineMatrix6(op.Matrix.A, op.Matrix.B, op.Matrix.C, op.Matrix.D, op.Matrix.E, op.Matrix.F);
            currentMatrix = matrix.Multiply(currentMatrix);
        }

        /// <summary>
        /// A name with no form in the resources is skipped. Otherwise the form is parsed in place
        /// with its own matrix applied and its own resources, or the caller's if it has none. Its
        /// paths land in the same stripe lists, and the matrix is restored afterwards.
        /// </summary>
        private void OnDo(Operator op, Resources res)
        {
            string name = ((Do)op).Name;
            XForm xform = res.Forms[name];
            if (xform == null)
            {
                return;
            }
            matrixStack.Push(new AffineMatrix6(currentMatrix[0], currentMatrix[1], currentMatrix[2], currentMatrix[3],
                currentMatrix[4], currentMatrix[5]));
            Matrix formMatrix = xform.Matrix;
            if (formMatrix != null)
            {
                AffineMatrix6 cmMatrix = new AffineMatrix6(formMatrix.A, formMatrix.B, formMatrix.C, formMatrix.D, formMatrix.E, formMatrix.F); 
                currentMatrix = cmMatrix.Multiply(currentMatrix);
            }

            Resources resources = xform.HasResources() ? xform.GetResources() : res;
            ParseOperators(xform.Contents, resources);
            currentMatrix = matrixStack.Pop();
        }

        /// <summary>
        /// Clipping and end-path operators discard the open path, so clip outlines never become
        /// borders.
        /// </summary>
        private void OnNoOp()
        {
            newStripe = null;
        }

        /// <summary>
        /// Stroke operators record the open path both as a border shape and, with the operator, for
        /// later removal.
        /// </summary>
        private void OnStackLines(Operator op)
        {
            if (newStripe != null)
            {
                stripes.Add((Rectangle)newStripe.Clone());
                stripeList.Add(new KeyValuePair<Rectangle, Operator>((Rectangle)newStripe.Clone(), op));
                
            }
            newStripe = null;
        }

        /// <summary>
        /// Only fills thinner than 3 in some direction count as borders: a 100 × 0.5 bar does, a
        /// 100 × 20 block does not. Every fill is still paired with its operator for removal.
        /// </summary>
        private void OnFill(Operator op)
        {
            if (newStripe != null)
            {
                if (newStripe.Width < 3 || newStripe.Height<3)
                {
                    stripes.Add((Rectangle)newStripe.Clone());
                }
                
                stripeList.Add(new KeyValuePair<Rectangle, Operator>((Rectangle)newStripe.Clone(), op));
            }
            newStripe = null;
        }

        /// <summary>
        /// Two opposite corners are mapped through the current matrix; any path not yet painted is
        /// replaced.
        /// </summary>
        private void OnRe(Re op)
        {
            double llx = op.X;
            double lly = op.Y;
            double urx = llx + op.Width;
            double ury = lly + op.Height;
            currentMatrix.Transform(llx, lly, out llx, out lly);
            currentMatrix.Transform(urx, ury, out urx, out ury);
            newStripe = new Rectangle(llx, lly, urx, ury, true);
        }

        /// <summary>
        /// Opens a new path as a single point in page space, dropping any path not yet painted.
        /// </summary>
        private void OnMoveTo(MoveTo op)
        {
            double llx = op.X;
            double lly = op.Y;
            currentMatrix.Transform(llx, lly, out llx, out lly);
            newStripe = new Rectangle(llx, lly, llx, lly, true);
        }

        /// <summary>
        /// A line without an open path is ignored. From a single point, only a line within 3 of
        /// horizontal or vertical sets the far corner; a steeper first segment leaves a point.
        /// Later segments join with the current box to grow it.
        /// </summary>
        private void OnLineTo(LineTo op)
        {
            double llx = op.X;
            double lly = op.Y;
            currentMatrix.Transform(llx, lly, out llx, out lly);
            if (newStripe == null)
            {
                return;
            }
            if (newStripe.IsPoint)
            {
                if (Math.Abs(llx - newStripe.LLX) < 3 || Math.Abs(lly - newStripe.LLY) < 3)
                {
                    newStripe.URX = llx;
                    newStripe.URY = lly;
                    return;
                }
            }
            else
            {
                Rectangle r = new Rectangle(llx, lly, newStripe.URX, newStripe.URY, true);
                newStripe = newStripe.Join(r);
            }
        }

        
        /// <summary>
        /// Returns false only when nothing was recorded. Matches are collected first and removed
        /// afterwards, because a List cannot be changed while it is enumerated. Each removal also
        /// takes the painting operator out of the page contents.
        /// </summary>
        private bool RemoveStripes(Rectangle rect, Page page)
        {
            if (stripeList == null || stripeList.Count == 0)
            {
                return false;
            }
            IList<KeyValuePair<Rectangle, Operator>> toDelete = new List<KeyValuePair<Rectangle, Operator>>();
            foreach (KeyValuePair<Rectangle, Operator> pair in stripeList)
            {
                if (!rect.IsIntersect(pair.Key))
                {
                    continue;
                }
                toDelete.Add(pair);
            }
            foreach (KeyValuePair<Rectangle, Operator> pair in toDelete)
            {
                stripeList.Remove(pair);
                page.Contents.Remove(pair.Value);
            }
            return true;
        }

    }
}
