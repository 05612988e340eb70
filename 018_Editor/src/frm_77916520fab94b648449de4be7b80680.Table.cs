/*
 * Converts a word-processing table into an HTML table tree with CSS declarations. The stylesheet
 * overload works in stages: it turns each row's cells into horizontal spans from their widths and
 * merges every right edge into a shared grid of columns. It then styles the table element and
 * places each cell into the grid, widening it over the grid columns it covers and extending upper
 * cells for vertical merges. Finally it applies row heights and heading rows before prepending the
 * built table to the parent. BuildCellStyle supplies the per-cell declarations, and
 * CreateClearElement registers a shared clearing rule for right-to-left tables.
 */
using System;
using System.Collections.Generic;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Tables;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static partial class TableConverter {
    /// <summary>
    /// Converts without a stylesheet by exporting the table to HTML text, parsing that text into a
    /// document tree and prepending onto parent from the parsed root; both arguments must be
    /// non-null.
    /// </summary>
    internal static Node ConvertTable(Table table, Element3 parent) {
        if (table == null) {
            throw new ArgumentNullException(nameof(table));
        }
        if (parent == null) {
            throw new ArgumentNullException(nameof(parent));
        }
        HtmlCssDocument document = HtmlTreeBuilder.BuildTreeWithHandler(HtmlTreeParser.ParseDocument(table.ToString(SaveFormat.Html), 0, HtmlTreeParser.ParseOptions.Complete), null);
        parent.Prepend<NodeWrapper>(((Element3)document.GetStyleFactory()).ChildCount());
        return table.NextSibling;
    }
    internal static Node ConvertTable(Table table, Element3 parent, CssStylesheet stylesheet) {
        if (table == null) {
            throw new ArgumentNullException(nameof(table));
        }
        if (parent == null) {
            throw new ArgumentNullException(nameof(parent));
        }
        if (stylesheet == null) {
            throw new ArgumentNullException(nameof(stylesheet));
        }
        RowCollection rows = table.Rows;
        // One list of spans per source row, in row order; rows may hold different numbers of
        // spans.
        List<List<CellSpan>> rowSpans = new List<List<CellSpan>>(rows.Count);
        // Used as a set of distinct right edges; the byte value is never read.
        Dictionary<double, byte> edges = new Dictionary<double, byte>();

        for (ushort rowIdx = 0; rowIdx < rows.Count; rowIdx++) {
            CellCollection cells = rows[rowIdx].Cells;
            List<CellSpan> spans = new List<CellSpan>();
            // Running x position; each row starts at 0, so spans from different rows share one
            // coordinate axis.
            double rowX = 0d;

            for (int colIdx = 0; colIdx < cells.Count; colIdx++) {
                Cell cell = cells[colIdx];
                double width;
                // For a non-zero point preference, the actual Width wins when it is within 0.5 of
                // the preference, when the cell continues a vertical merge, or when it is
                // non-zero; the preference is used only when Width is zero and the cell does not
                // continue a vertical merge. Example: preferred 100 with Width 99.8 gives 99.8,
                // while preferred 100 with Width 0 gives 100.
                if (cell.CellFormat.PreferredWidth.Type == PreferredWidthType.Points && MathHelper.IsNotZero(cell.CellFormat.PreferredWidth.Value)) {
                    if (System.Math.Abs(cell.CellFormat.PreferredWidth.Value - cell.CellFormat.Width) < 0.5 || cell.CellFormat.VerticalMerge == CellMerge.Previous) {
                        width = cell.CellFormat.Width;
                    } else if (MathHelper.IsNotZero(cell.CellFormat.Width)) {
                        width = cell.CellFormat.Width;
                    } else {
                        width = cell.CellFormat.PreferredWidth.Value;
                    }
                } else if (cell.CellFormat.PreferredWidth.Type == PreferredWidthType.Auto && MathHelper.IsZero(cell.CellFormat.PreferredWidth.Value) && MathHelper.IsNotZero(cell.CellFormat.Width)) {
                    width = cell.CellFormat.Width;
                } else if (cell.CellFormat.PreferredWidth.Type == PreferredWidthType.Percent && MathHelper.IsNotZero(cell.CellFormat.Width)) {
                    width = cell.CellFormat.Width;
                } else {
                    // Auto, zero-width cells that continue a horizontal merge are skipped and
                    // produce no span, so the next cell in the row starts where the previous span
                    // ended.
                    if ((cell.CellFormat.PreferredWidth.Type == PreferredWidthType.Auto && MathHelper.IsZero(cell.CellFormat.PreferredWidth.Value) && MathHelper.IsZero(cell.CellFormat.Width) && cell.CellFormat.HorizontalMerge == CellMerge.Previous)) {
                        continue;
                    }
                    // Last fallback: an unmerged cell with a zero point preference but a non-zero
                    // Width uses that Width; every other combination throws, with the row, column
                    // and width data in the message.
                    if (cell.CellFormat.HorizontalMerge == CellMerge.None && cell.CellFormat.PreferredWidth.Type == PreferredWidthType.Points && MathHelper.IsZero(cell.CellFormat.PreferredWidth.Value) && MathHelper.IsNotZero(cell.CellFormat.Width)) {
                        width = cell.CellFormat.Width;
                    } else {
                        throw new InvalidOperationException(string.Format("Unable to determin cell width of row {0} col {1}: Cell width = {2}, preferred width = {3}, preferred width type = {4}, horizontal merge = {5}", new object[]{rowIdx, colIdx, cell.CellFormat.Width, cell.CellFormat.PreferredWidth.Value, cell.CellFormat.PreferredWidth.Type, cell.CellFormat.HorizontalMerge}));
                    }
                }
                // Rounding the right edge to two decimals, away from zero, lets edges from
                // different rows match exactly as dictionary keys; since the next left edge is
                // this rounded value, every edge in a row is rounded. Row and column numbers are
                // stored 1-based. Example: rowX 72.0 and width 36.004 give a right edge of 108.0.
                CellSpan span = new CellSpan(rowX, System.Math.Round(rowX + width, 2, MidpointRounding.AwayFromZero), (ushort)(rowIdx + 1), colIdx + 1, cell);
                spans.Add(span);
                rowX = span.Right();
            }

            rowSpans.Add(spans);
        }

        // Right edges from all rows are merged, so a boundary present in any row becomes a grid
        // line for the whole table.
        foreach (List<CellSpan> spans in rowSpans) {
            foreach (CellSpan span in spans) {
                if (!edges.ContainsKey(span.Right())) {
                    edges.Add(span.Right(), 0);
                }
            }
        }

        List<GridSegment> columns = new List<GridSegment>();
        double inc;
        double gradient = 0d;
        byte gridCol = 1;

        // Takes the smallest remaining edge on each pass, so grid columns come out in ascending
        // order, numbered from 1, each running from the previous edge. Example: edges 50, 100 and
        // 200 give columns 0–50, 50–100 and 100–200. The column number is a byte and GridSegment
        // accepts only 1 to 255, so a 256th column throws.
        while (edges.Count > 0) {
            inc = CollectionHelpers.Min<double>(edges.Keys);
            edges.Remove(inc);
            GridSegment segment = new GridSegment(gradient, inc, gridCol);
            columns.Add(segment);
            gradient = inc;
            gridCol++;
        }

        // The grid has one row per source row and one column per grid segment.
        CellGrid imsgLine = new CellGrid(rowSpans.Count, columns.Count, ((NodeWrapper)parent).As());
        bool isRTL = false;
        AlignAttribute builder = imsgLine.GetDocument();
        // For bidi tables, the table element gets an extra QuoteStyle.Verbatim attribute entry.
        if (table.Bidi) {
            builder.GetAttributes().Add(QuoteStyle.Verbatim);
        }

        DeclarationCollection protectionSize = StyleEntries.GetOrCreateEntries(builder, null, stylesheet);
        // Collapsed borders are always requested for the table.
        _ = protectionSize.Add(BorderCollapse.Collapse);
        // A table with text wrapping around gets a Level1 or Level2 declaration depending on its
        // side, with the two swapped for bidi tables; centred wrapped tables get neither, and
        // isRTL stays false.
        if (table.TextWrapping == TextWrapping.Around) {
            switch (table.RelativeHorizontalAlignment) {
                case HorizontalAlignment.Center:
                    break;
                case HorizontalAlignment.Right:
                    _ = protectionSize.Add(table.Bidi ? PrimitiveKind.Level1 : PrimitiveKind.Level2);
                    break;
                default:
                    _ = protectionSize.Add(table.Bidi ? PrimitiveKind.Level2 : PrimitiveKind.Level1);
                    break;
            }
        } else {
            // Only non-wrapped tables take isRTL from Bidi, and only then is the clearing element
            // added at the end; left and right alignment are swapped for right-to-left tables.
            isRTL = table.Bidi;
            switch (table.Alignment) {
                case TableAlignment.Center:
                    builder.SetAlign(AlignAttribute.TableAlign.Center);
                    break;
                case TableAlignment.Left:
                    builder.SetAlign(isRTL ? AlignAttribute.TableAlign.Right : AlignAttribute.TableAlign.Left);
                    break;
                case TableAlignment.Right:
                    builder.SetAlign(isRTL ? AlignAttribute.TableAlign.Left : AlignAttribute.TableAlign.Right);
                    break;
                default:
                    throw new InvalidOperationException(string.Format("Unknown table alignment {0} ({1}).", table.Alignment, (int)table.Alignment));
            }
        }
        // The left margin is DistanceLeft plus LeftIndent; a sum that is not positive is written
        // only when the parent is the CSS root. Example: DistanceLeft 0 and LeftIndent -5 give
        // margin-left -5pt only at the root.
        if (MathHelper.IsNotZero(table.DistanceLeft) || MathHelper.IsNotZero(table.LeftIndent)) {
            double leftOffset = table.DistanceLeft + table.LeftIndent;
            if (leftOffset > 0d || ((NodeWrapper)parent).As().IsCssRoot()) {
                _ = protectionSize.Add(MarginLeft.FromLength(Length.FromValueWithUnit(leftOffset, Length.Unit.Point)));
            }
        }

        if (MathHelper.IsNotZero(table.DistanceRight)) {
            _ = protectionSize.Add(MarginRightValue.FromLength(Length.FromValueWithUnit(table.DistanceRight, Length.Unit.Point)));
        }
        if (MathHelper.IsNotZero(table.DistanceTop)) {
            _ = protectionSize.Add(MarginTop.FromLength(Length.FromValueWithUnit(table.DistanceTop, Length.Unit.Point)));
        }
        if (MathHelper.IsNotZero(table.DistanceBottom)) {
            _ = protectionSize.Add(MarginBottomValue.FromLength(Length.FromValueWithUnit(table.DistanceBottom, Length.Unit.Point)));
        }

        PreferredWidthType prefWidthType = table.PreferredWidth.Type;
        // Percent widths other than about 100 are written as given, and a width of about 100
        // percent is written only when AllowAutoFit is set; point widths are always written, and
        // any other type adds no width.
        switch (prefWidthType) {
            case PreferredWidthType.Percent:
                if (MathHelper.AreNotClose(table.PreferredWidth.Value, 100d)) {
                    _ = protectionSize.Add(CssWidth.FromLength(Length.FromValueWithUnit(table.PreferredWidth.Value, Length.Unit.Percent)));
                } else if (MathHelper.AreClose(table.PreferredWidth.Value, 100d) && table.AllowAutoFit) {
                    _ = protectionSize.Add(CssWidth.FromLength(Length.FromValueWithUnit(100, Length.Unit.Percent)));
                }
                break;
            case PreferredWidthType.Points:
                _ = protectionSize.Add(CssWidth.FromLength(Length.FromValueWithUnit(table.PreferredWidth.Value, Length.Unit.Point)));
                break;
        }

        // Places the spans into the grid: col is the 1-based grid column where the current span
        // starts, and it advances by the number of grid columns that span covered.
        for (int row = 0; row < rowSpans.Count; row++) {
            List<CellSpan> cols = rowSpans[row];
            SequenceCollection tableRow = imsgLine.GetRow(row + 1);
            double previousEnd = 0d;
            int col = 1;
            for (int colIdx = 0; colIdx < cols.Count; colIdx++) {
                CellSpan cell = cols[colIdx];
                // Spans must be contiguous from 0; a left edge that does not meet the previous
                // right edge throws.
                if (!MathHelper.AreClose(cell.Left(), previousEnd)) {
                    throw new InvalidOperationException("We are currently assuming that the table cells are in order left-to-right.");
                }
                previousEnd = cell.Right();
                int spannedColumns = 1;
                // Counts the grid columns covered by walking from the start column until one ends
                // at the span's right edge. Example: with grid ends 50, 100 and 200, a span 0–100
                // starting at column 1 checks 50 (smaller, count becomes 2), then 100 (match), so
                // it spans 2 columns. A column ending past the span's edge means the span ends
                // inside a column, which throws.
                for (int lastColIdx = col - 1; lastColIdx < columns.Count; lastColIdx++) {
                    GridSegment currCol = columns[lastColIdx];
                    if (MathHelper.AreClose(cell.Right(), currCol.End())) {
                        break;
                    }
                    if (cell.Right() > currCol.End()) {
                        spannedColumns++;
                    } else if (cell.Right() < currCol.End()) {
                        throw new InvalidOperationException(string.Format("Unexpected cell end x = {0} in terms of grid columns outside of expectation {1}." + Environment.NewLine + "Current cell = {2}, currect column = {3}.", new object[]{cell.Right(), currCol.End(), cell.ToString(), currCol.ToString()}));
                    } else {
                        throw new InvalidOperationException("Neither cents below one. Cell end x in terms of grid columns outside of expectation.");
                    }
                }
                // The grid slot at col must hold a plain CellRange; a TableCellNavigator there
                // means a spanning cell already covers the slot, and both that and any other type
                // throw with diagnostics.
                CellRange tableCell = tableRow[col] as CellRange;
                if (tableCell == null && tableRow[col] is TableCellNavigator) {
                    TableCellNavigator navigator = (TableCellNavigator)tableRow[col];
                    throw new InvalidOperationException(string.Format("Table cell expexted in ith = {0} and jth = {1} position." + Environment.NewLine + "Instead of that the grid cell {2} is covered by the cell {3} spanning {4} cells.", new object[]{row + 1, colIdx + 1, tableRow[col].GetGridCell().ToString(), navigator.Table().GetGridCell(), navigator.Table().GetCellCount()}));
                }
                if (tableCell == null) {
                    throw new InvalidOperationException(string.Format("Table cell expexted in ith = {0} and jth = {1} position." + Environment.NewLine + "Instead of that {2} with content '{3}' was found.", new object[]{row + 1, colIdx + 1, tableRow[col].GetType(), tableRow[col].GetGridCell().ToString()}));
                }
                // Only the extra columns are added, so a span covering one grid column leaves the
                // cell unchanged.
                if (spannedColumns > 1) {
                    tableCell.ExtendColumns(spannedColumns - 1);
                }

                Cell cell2 = cell.GetCell();
                CellMerge verticalMerge = cell2.CellFormat.VerticalMerge;
                // None and First need nothing; Previous grows the cell above by one row, reaching
                // the spanning cell through the navigator when the slot above is covered; any
                // other flag is rejected.
                if (verticalMerge != CellMerge.None && verticalMerge != CellMerge.First) {
                    if (verticalMerge == CellMerge.Previous) {
                        INavigable upperCell = tableCell.Previous();
                        if (upperCell == null) {
                            // A missing upper cell is tolerated only for the source's first row
                            // sitting in grid row 1.
                            if (!cell2.ParentRow.IsFirstRow || tableCell.GetGridCell().GetRow() != 1) {
                                throw new InvalidOperationException("Cell merge flag Vertical.Previous found but there is no upper cell.");
                            }
                        } else {
                            if (upperCell is CellRange upperTableCell) {
                                upperTableCell.ExtendRows(1);
                            } else if (upperCell is TableCellNavigator composite) {
                                composite.Table().ExtendRows(1);
                            } else {
                                throw new InvalidOperationException(string.Format("Unexpected html type {0} for upper cell.", upperCell.GetType().FullName));
                            }
                        }
                    } else {
                        throw new NotSupportedException(string.Format("Cell merge flag {0} is not supported.", verticalMerge.ToString()));
                    }
                }
                ContainerElement tableCellElement = tableCell.GetAttributes();
                // Cell declarations come from BuildCellStyle and are attached to the cell's
                // attribute element before its child nodes are converted into that element.
                DeclarationCollection cellStyle = BuildCellStyle(cell2);
                StyleEntries.GetOrCreateEntries(tableCellElement, cellStyle, stylesheet);

                _ = cellStyle.RequireDeclaration<BorderValue>("OverflowOwnerAttribute") != null;
                NodeCollectionProcessor.ProcessNodes(cell2.ChildNodes, (Element3)tableCellElement, stylesheet);
                // Skips every grid column this cell covered, so the next span looks up its own
                // starting slot.
                col += spannedColumns;
            }
        }

        byte headingRows = 0;
        // Walks source rows and grid rows together, stopping at whichever runs out first.
        for (int rowIdx = 0, idx = 1; rowIdx < rows.Count && idx <= imsgLine.RowCount(); rowIdx++, idx++) {
            ZenbeMex.Tables.Row rgRow = rows[rowIdx];
            SequenceCollection imsgWriter = imsgLine.GetRow(idx);
            // Every row flagged as heading is counted, wherever it sits, and the count is passed
            // to BuildTree.
            if (rgRow.RowFormat.HeadingFormat) {
                ++headingRows;
            }
            switch (rgRow.RowFormat.HeightRule) {
                case HeightRule.Exactly:
                    StyleEntries.GetOrCreateEntries(imsgWriter.GetStyle(), null, stylesheet).Add(Height.FromLength(Length.FromValueWithUnit(rgRow.RowFormat.Height, Length.Unit.Point)));
                    break;
                // At-least heights go as min-height on a new fragment inside the first cell that
                // spans several columns; when no such cell exists, the row gets a plain height,
                // just as with Exactly.
                case HeightRule.AtLeast:
                    bool done = false;
                    for (int cIdx = 1; cIdx <= imsgWriter.GetCount(); cIdx++) {
                        CellRange composite = imsgWriter[cIdx] as CellRange;
                        if (composite != null && composite.GetColumnCount() > 1) {
                            _ = StyleEntries.GetOrCreateEntries(composite.GetAttributes().Adopt<FragmentElement>(new FragmentElement()), null, stylesheet).Add(MinHeight.Create(Length.FromValueWithUnit(rgRow.RowFormat.Height, Length.Unit.Point)));
                            done = true;
                            break;
                        }
                    }
                    if (!done) {
                        StyleEntries.GetOrCreateEntries(imsgWriter.GetStyle(), null, stylesheet).Add(Height.FromLength(Length.FromValueWithUnit(rgRow.RowFormat.Height, Length.Unit.Point)));
                    }
                    break;
                case HeightRule.Auto:
                    break;
            }
        }

        AlignAttribute headingBuilder = imsgLine.BuildTree(headingRows);
        parent.PrependElement<AlignAttribute>(headingBuilder);
        // Only non-wrapped bidi tables get the clearing element.
        if (isRTL) {
            parent.PrependElement<FragmentElement>(CreateClearElement(stylesheet));
        }
        // Returns the node after the table, so the caller continues from there.
        return table.NextSibling;
    }
    /// <summary>
    /// Creates a new fragment with id "direction" on every call, but adds the stylesheet rule for
    /// that id, which sets clear to both, only when the stylesheet has none yet, so repeated tables
    /// share one rule.
    /// </summary>
    private static FragmentElement CreateClearElement(CssStylesheet stylesheet) {
        FragmentElement element = new FragmentElement();
        element.GetAttributes().Id().SetValue("direction");
        StyleBlock block;
        SelectorGroup selector = SelectorGroup.FromSimple(new IdSelector("direction"));
        block = stylesheet.GetDeclaration(selector, false);
        if (block != null) {
            return element;
        }

        DeclarationCollection declarations = new DeclarationCollection(ClearValue.Both);
        block = new StyleBlock(selector, declarations);
        stylesheet.Add(block);
        return element;
    }
    /// <summary>
    /// Builds a fresh declaration collection for one cell from its format.
    /// </summary>
    internal static DeclarationCollection BuildCellStyle(Cell imsg) {
        DeclarationCollection ap = new DeclarationCollection();

        Shading shading = imsg.CellFormat.Shading;
        // A real texture pattern goes through AppendShadingStyles; without one, a non-empty
        // background pattern colour becomes a plain background colour.
        if (shading.Texture != TextureIndex.TextureNone && shading.Texture != TextureIndex.TextureNil) {
            CssStyleConverter.AppendShadingStyles(shading, ap);
        } else if (!shading.BackgroundPatternColor.IsEmpty) {
            ap.Add(BackgroundColorValue.FromColor(PackedColor.FromColor(imsg.CellFormat.Shading.BackgroundPatternColor)));
        }

        BorderConverter.AddBorderRules(imsg.CellFormat.Borders, ap);

        bool diagonalUpVisible;
        bool diagonalDownVisible;
        Border diagonalUpBorder = imsg.CellFormat.Borders[BorderType.DiagonalUp];
        Border diagonalDownBorder = imsg.CellFormat.Borders[BorderType.DiagonalDown];
        diagonalUpVisible = diagonalUpBorder?.IsVisible == true;
        diagonalDownVisible = diagonalDownBorder?.IsVisible == true;
        CssDeclaration2 display = null;
        // Any visible diagonal border, up, down or both, sets display to table-cell; with none, no
        // display is added.
        if (diagonalUpVisible && diagonalDownVisible) {
            display = new CssDeclaration2("display", "table-cell");
        } else if (diagonalDownVisible && !diagonalUpVisible) {
            display = new CssDeclaration2("display", "table-cell");
        } else if (diagonalUpVisible && !diagonalDownVisible) {
            display = new CssDeclaration2("display", "table-cell");
        }
        if (display != null) {
            ap.Add(display);
        }

        ZenbeMex.Tables.PreferredWidthType prefWidthType = imsg.CellFormat.PreferredWidth.Type;
        CssWidth width;
        switch (prefWidthType) {
            case PreferredWidthType.Percent:
                width = CssWidth.FromLength(Length.FromValueWithUnit(imsg.CellFormat.PreferredWidth.Value, Length.Unit.Percent));
                break;
            case PreferredWidthType.Points:
                // Point widths exclude the left and right padding. Example: preferred 100 with
                // padding 5.4 on each side gives a width of 89.2pt. Other types produce Unset,
                // which is skipped when IsDefault reports true.
                width = CssWidth.FromLength(Length.FromValueWithUnit(imsg.CellFormat.PreferredWidth.Value - imsg.CellFormat.LeftPadding - imsg.CellFormat.RightPadding, Length.Unit.Point));
                break;
            default:
                width = CssWidth.Unset;
                break;
        }
        if (!width.IsDefault) {
            ap.Add(width);
        }

        // Each side's padding is reduced by half of that side's border line width through
        // GetEffectivePadding.
        PaddingTop top = PaddingTop.FromLength(Length.FromValueWithUnit(GetEffectivePadding(imsg.CellFormat.TopPadding, imsg.CellFormat.Borders.Top), Length.Unit.Point));
        PaddingRight right = PaddingRight.FromLength(Length.FromValueWithUnit(GetEffectivePadding(imsg.CellFormat.RightPadding, imsg.CellFormat.Borders.Right), Length.Unit.Point));
        BottomPaddingValue bottom = BottomPaddingValue.FromLength(Length.FromValueWithUnit(GetEffectivePadding(imsg.CellFormat.BottomPadding, imsg.CellFormat.Borders.Bottom), Length.Unit.Point));
        PaddingLeft left = PaddingLeft.FromLength(Length.FromValueWithUnit(GetEffectivePadding(imsg.CellFormat.LeftPadding, imsg.CellFormat.Borders.Left), Length.Unit.Point));
        PaddingValue padding = new PaddingValue(top, right, bottom, left);
        ap.Add(padding);

        switch (imsg.CellFormat.VerticalAlignment) {
            case CellVerticalAlignment.Bottom:
                ap.Add(VerticalAlignValue.TextBottom);
                break;
            case CellVerticalAlignment.Center:
                ap.Add(VerticalAlignValue.Middle);
                break;
            case CellVerticalAlignment.Top:
                ap.Add(VerticalAlignValue.Top);
                break;
        }

        TextOrientation orientation = imsg.CellFormat.Orientation;
        // Only Downward and VerticalFarEast change the writing mode; every other orientation adds
        // nothing.
        switch (orientation) {
            case TextOrientation.Downward:
                ap.Add(WritingMode.VerticalRl);
                break;
            case TextOrientation.VerticalFarEast:
                ap.Add(WritingMode.SidewaysLr);
                break;
        }

        return ap;
    }
    /// <summary>
    /// Subtracts half the border line width from the padding and clamps at zero. Example: padding
    /// 5.4 with a line width of 1 gives 4.9, and padding 0.2 with a line width of 1 gives 0.
    /// </summary>
    private static double GetEffectivePadding(double padding, Border border) {
        double effectivePadding = padding - BorderConverter.GetLineWidthPx(border) / 2d;
        return effectivePadding < 0d ? 0d : effectivePadding;
    }
    private partial struct CellSpan {
        /// <summary>
        /// A cell's horizontal extent from start to end on the shared x axis, with its 1-based
        /// source row and column and the source cell.
        /// </summary>
        private readonly double start;
        private readonly double end;
        private readonly ushort row;
        private readonly ushort column;
        private readonly Cell cell;
        /// <summary>
        /// Requires start below end, a non-null cell, and a row and column of at least 1; the
        /// column arrives as an int and is narrowed to ushort.
        /// </summary>
        internal CellSpan(double from, double to, ushort row, int col, Cell cell) {
            if (from >= to) {
                throw new ArgumentException("The starting dimension must be less than the ending dimension.");
            }
            if (col < 0) {
                throw new ArgumentException("The starting column index must be zero- or possitive.", "colStart");
            }
            if (cell == null) {
                throw new ArgumentNullException(nameof(cell), "Original cell cannot be null");
            }
            if (row < 1) {
                throw new ArgumentOutOfRangeException("row", row, string.Format("The {0} must be at least 1.", "rowEnd"));
            }
            if (col < 1) {
                throw new ArgumentOutOfRangeException("colEnd", col, string.Format("The {0} must be at least 1.", "colEnd"));
            }
            this.start = from;
            this.end = to;
            this.row = row;
            this.column = (ushort)col;
            this.cell = cell;
        }

        public override string ToString() {
            return string.Format("Row = {0}, Column = {1}, Left = {2}, Right = {3}, Horizontal Merge = {4}{5}", new object[]{row, column, start, end, HorizontalMerge(), NeedsAttention() ? ", Attention!" : string.Empty});
        }
    }

    private partial struct GridSegment : IComparable<GridSegment> {
        /// <summary>
        /// A grid column running from start to end, with its 1-based number.
        /// </summary>
        private readonly double start;
        private readonly double end;
        private readonly byte column;
        /// <summary>
        /// Both edges must be non-negative with start below end, and the number must fit a byte
        /// from 1 to 255.
        /// </summary>
        internal GridSegment(double from, double to, int col) {
            if (from < 0) {
                throw new ArgumentOutOfRangeException(nameof(from), "Value must be nonnegative ");
            }
            if (to < 0) {
                throw new ArgumentOutOfRangeException(nameof(to), "Value must be nonnegative ");
            }
            if (from >= to) {
                throw new ArgumentException(string.Format("Starting ({0}) must be less than ending ({1}). Uisng {2} as argument.", from, to, col));
            }
            if (col < 1 || col > 255) {
                throw new ArgumentOutOfRangeException(nameof(col), col, "Colum index must be between 1 and 255.");
            }
            this.start = from;
            this.end = to;
            this.column = (byte)col;
        }
        /// <summary>
        /// Orders segments by column number only, ignoring their edges.
        /// </summary>
        public int CompareTo(GridSegment rhs) {
            return this.column.CompareTo(rhs.column);
        }
        public override string ToString() {
            return string.Format("Col = {0}, Start = {1}, End = {2}, {3}", new object[]{column, start, end, Width()});
        }
    }
}
