/*
 * Computes fitted row heights for a block of rows (e to g) and columns (i to o) of a cell
 * collection, writes them back into the row records, and can then grow the rows under merged
 * areas. AutoFitRows is the entry point. AutoFitRowsCore walks the stored rows in ascending order.
 * Wrapped or rotated string cells are laid out by MeasureCellHeight; every other cell takes a font
 * height cached per style index. MergeBorderFlags builds a bit mask of top and bottom borders that
 * adds one pixel per border to the affected rows. After every row is written, AutoFitMergedCells
 * spreads any remaining height over the rows of merged areas whose first cell lies in the range.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed class RowAutoFitter
{
    /// <summary>
    /// Row bounds e..g and column bounds i..o are inclusive, as the comparisons in AutoFitRowsCore
    /// show. For ranges of more than three rows, two helper objects are first stored on c: cbmi,
    /// and a ColumnIndex built up to column 16383 that the core reads through c.cbmh for width
    /// sums. They are dropped again afterwards. Shorter ranges skip this setup. For example, e=0
    /// and g=3 gives 3 &gt; 2, so the setup runs; e=0 and g=2 does not.
    /// </summary>
    internal static void AutoFitRows(Aspose.Cells.Cells c, int e, int g, int i, int o, AutoFitterOptions v)
    {
        if (g - e > 2)
        {
            c.cbmi = new ActiveRangeContext(c, -1, -1);
            c.cbmh = new ColumnIndex(c, 16383);
            // The finally block makes cbnm and cbnl run even when AutoFitRowsCore throws, so the
            // objects assigned just above are always followed by these calls.
            try
            {
                AutoFitRowsCore(c, e, g, i, o, v);
            }
            finally
            {
                c.cbnm();
                c.cbnl();
            }
        }
        else
        {
            AutoFitRowsCore(c, e, g, i, o, v);
        }
    }

    internal static int MeasureCellHeight(Aspose.Cells.Cell c, Aspose.Cells.Style e, System.Collections.ArrayList g, int i, int o, AutoFitterOptions v)
    {
        ListHelper.abwg(g, c.cbjv.cbnq().cjet());
        int fc = 0;
        if (g.Count > 0)
        {
            Font font = ((RichTextRun) g[0]).buxz;
            if (font != null)
            {
                fc = FontHeightCalculator.arhf(font.Name, (float) font.Size, font.cffa());
            }
        }
        WorksheetCellModel model = new WorksheetCellModel(c.Row, c.Column);
        model.SourceCell(c);
        model.CellStyle(e);
        if (e != null)
        {
            // Vertically justified or distributed text is measured as top-aligned wrapped text.
            // The overrides go to a new Style object, so the caller's style e keeps its own
            // settings.
            if (e.VerticalAlignment == Aspose.Cells.TextAlignmentType.Justify || e.VerticalAlignment == Aspose.Cells.TextAlignmentType.Distributed)
            {
                Style style = new Style(e.chyv());
                style.chyq(e, (CopyOptions) null);
                style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Top;
                style.IsTextWrapped = true;
                model.CellStyle(style);
            }
        }
        model.Items(g);
        model.IsDirty(false);
        FontScale.axpu(model.Items(), v.DefaultEditLanguage, model.IsDirty(), false);
        System.Drawing.SizeF sizef;
        // The plain path lays the text out in a box i units wide with a fixed height bound of 600.
        // axpb and axpc are then read as width and height.
        if (!v.ForRendering)
        {
            FontScale renderer = RendererFactory.CreateRenderer(model, (float) i, 600f);
            sizef = new System.Drawing.SizeF(renderer.axpb, renderer.axpc);
        }
        else
        {
            // The rendering path scales the layout box by the sheet's font scale factors times the
            // zoom, then divides the measured size by the same factors. For example, Zoom 150 with
            // factors [1, 1] gives [1.5, 1.5], so width i*1.5 is used and the result is divided
            // back by 1.5.
            double[] scale = PageScaling.GetFontScaleFactors(c.Worksheet);
            float zoom = c.Worksheet.cjaf().Zoom / 100f;
            double[] dblDpi = new double[]
            {
                scale[0] * zoom,
                scale[1] * zoom
            };
            FontScale renderer = RendererFactory.CreateRenderer(model, i * (float) dblDpi[0], 600f * (float) dblDpi[1], zoom, dblDpi, (ShapeVisitor) null, false);
            sizef = new System.Drawing.SizeF(renderer.axpb / (float) dblDpi[0], renderer.axpc / (float) dblDpi[1]);
        }
        // The size is treated as points and converted to pixels at o dots per inch, rounded to the
        // nearest pixel. For example, 15 pt at 96 dpi gives 15*96/72 = 20.
        int height = (int) (sizef.Height * o / 72f + 0.5);
        if (e != null && e.RotationAngle != 0)
        {
            // The rotated width gets 4*fc+1 pixels of padding. Because angle is the absolute
            // value, -90 returns the width just as 90 does. A RotationAngle of 255 returns the
            // unrotated height.
            int width = (int) (sizef.Width * o / 72f + 0.5) + 4 * fc + 1;
            int angle = Math.Abs(e.RotationAngle);
            if (angle == 90)
            {
                return width;
            }
            if (e.RotationAngle == 255)
            {
                return height;
            }
            // For other angles the box is projected: width*sin + height*cos + 6.5, truncated. For
            // example, angle 45, width 100 and height 20 give 70.71 + 14.14 + 6.5 = 91.35, which
            // becomes 91.
            return (int) (width * Math.Sin(Math.PI * angle / 180d) + height * Math.Cos(Math.PI * angle / 180d) + 6.5);
        }
        return height;
    }

    /// <summary>
    /// Scans every area in c.cbmu linearly and returns the first one that contains row e and column
    /// g. The CellArea comes back as object so that null can mean no area matched. Cost grows with
    /// the number of merged areas, which is why AutoFitRowsCore switches to the indexed overload
    /// above 1024 areas.
    /// </summary>
    private static object FindMergedArea(Aspose.Cells.Cells c, int e, int g)
    {
        for (int i = 0; i < c.cbmu.Count; ++i)
        {
            CellArea area = c.cbmu[i];
            if (area.StartRow <= e && area.EndRow >= e && area.StartColumn <= g && area.EndColumn >= g)
            {
                return area;
            }
        }
        return null;
    }

    /// <summary>
    /// Indexed lookup. e maps a row number to an IndexList of positions in c.cbmu, so only the
    /// column test is needed here. A row with no entry returns null without touching c.cbmu.
    /// </summary>
    private static object FindMergedArea(Aspose.Cells.Cells c, Hashtable e, int g, int i)
    {
        object entry = e[(object) g];
        if (entry == null)
        {
            return null;
        }
        IndexList indexes = (IndexList) entry;
        for (int index = 0; index < indexes.lxt(); ++index)
        {
            CellArea area = c.cbmu[indexes[index]];
            if (area.StartColumn <= i && area.EndColumn >= i)
            {
                return area;
            }
        }
        return null;
    }

    /// <summary>
    /// Maps each row in e..g to the positions of the merged areas that cover it. Areas entirely
    /// outside the row range are skipped, and covered rows are clipped to that range. For example,
    /// an area on rows 3..6 with e=5 and g=10 adds its position to rows 5 and 6 only.
    /// </summary>
    private static Hashtable BuildMergedAreaIndex(Aspose.Cells.Cells c, int e, int g, int i, int o)
    {
        Hashtable hashtable = new Hashtable();
        for (int index1 = 0; index1 < c.cbmu.Count; ++index1)
        {
            CellArea area = c.cbmu[index1];
            if (area.StartRow <= g && area.EndRow >= e)
            {
                for (int index2 = area.StartRow; index2 <= area.EndRow; ++index2)
                {
                    if (index2 >= e)
                    {
                        // Rows inside an area rise one by one, so once past g no later row of this
                        // area can be in range.
                        if (index2 > g)
                        {
                            break;
                        }
                        object entry = hashtable[(object) index2];
                        if (entry == null)
                        {
                            entry = new IndexList(4);
                            hashtable[(object) index2] = entry;
                        }
                        ((IndexList) entry).lxu(index1);
                    }
                }
            }
        }
        return hashtable;
    }

    /// <summary>
    /// Stores height i at slot g-o of array c when that slot exists. Otherwise it may raise e to i
    /// and returns e, changed or not. With x.cbht set, any out-of-range slot, negative or too high,
    /// can raise e. Without it, a negative slot is ignored, and a slot past the end raises e only
    /// when g &lt;= v.
    /// </summary>
    private static int UpdateColumnHeight(int[] c, int e, int g, int i, int o, int v, AutoFitterOptions x)
    {
        int index = g - o;
        if (x.cbht)
        {
            if (index >= 0 && index < c.Length)
            {
                c[index] = i;
            }
            else if (i > e)
            {
                e = i;
            }
        }
        else if (index >= 0)
        {
            if (index < c.Length)
            {
                c[index] = i;
            }
            else if (g <= v && i > e)
            {
                e = i;
            }
        }
        return e;
    }

    /// <summary>
    /// Fits each stored row in e..g in one ascending pass. A row's height starts at the default or
    /// row-style font height and is raised by each cell and by each run of empty columns. Border
    /// bits then add pixels, the result is capped at MaxRowHeight and stored in twips through
    /// SetKey. The row written before is kept in fmhPrev so that a top border on the current row
    /// can add a pixel to it.
    /// </summary>
    private static void AutoFitRowsCore(Aspose.Cells.Cells c, int e, int g, int i, int o, AutoFitterOptions v)
    {
        // 1440 twips per inch divided by dots per inch gives twips per pixel. At 96 dpi this is
        // 15.
        float twipsPerPixel = 1440f / UnitConverter3.GetDpi();
        // Despite its name, this table is keyed by style index and caches one cell height per
        // style. Keys -1 and 15 are preloaded with the default font height, so cells using those
        // indexes are never laid out.
        Hashtable RowHeightsOfMergedAreas = new Hashtable();
        int defaultHeight = SheetRenderUtils.MeasureFontHeight(c.cbnq().cjgf());
        RowHeightsOfMergedAreas.Add((object) -1, (object) defaultHeight);
        RowHeightsOfMergedAreas.Add((object) 15, (object) defaultHeight);
        int indentUnit = SheetRenderUtils.MeasureTextWidthPixels(StringTable.xjd(-301367953), c.cbnq().cjgf(), 1d);
        RowCollection rows = c.Rows;
        Worksheet sheet = c.cbmq;
        CellArea autoFilter = default(CellArea);
        bool isValidAutofilter = false;
        if (sheet.HasAutofilter)
        {
            isValidAutofilter = true;
            autoFilter = sheet.AutoFilter.cbhi();
        }
        Hashtable objOutMergeCellIndexes = null;
        // With more than 1024 merged areas, a row-keyed index is built once so that each cell
        // lookup avoids scanning every area.
        if (c.cbmu.Count > 1024)
        {
            objOutMergeCellIndexes = BuildMergedAreaIndex(c, e, g, i, o);
        }
        // intCols holds one font height per column from i up to o or to the last defined column,
        // whichever comes first, plus a final tail slot for columns with no definition. For
        // example, i=0, o=5 and last column 9 give o-i+2 = 7 slots: indexes 0..5 for the columns
        // and 6 for the tail. If i is past the last defined column, only the tail slot exists.
        int[] intCols = null;
        if (c.Columns.Count > 0)
        {
            int columnIndex = c.Columns.GetColumnByIndex(c.Columns.Count - 1).Index;
            if (i > columnIndex)
            {
                intCols = new int[1];
            }
            else
            {
                intCols = o <= columnIndex ? new int[o - i + 2] : new int[columnIndex - i + 2];
            }
            ArrayUtil.FillInts(intCols, 0, intCols.Length, defaultHeight);
        }
        else
        {
            intCols = new int[1] { defaultHeight };
        }
        // When ccvz() has a custom style, its font height replaces the tail slot. That slot is
        // what GetMaxHeight falls back to for columns without a slot.
        if (c.Columns.ccvz() != null && c.Columns.ccvz().HasCustomStyle)
        {
            Column ccvz = c.Columns.ccvz();
            if (ccvz.HasCustomStyle)
            {
                intCols[intCols.Length - 1] = SheetRenderUtils.MeasureFontHeight(ccvz.ccvp().Font);
            }
        }
        foreach (Column column in c.Columns)
        {
            if (column.Index >= i && column.Index <= o)
            {
                int columnHeight = defaultHeight;
                if (column.HasCustomStyle)
                {
                    columnHeight = SheetRenderUtils.MeasureFontHeight(column.ccvp().Font);
                }
                intCols[column.Index - i] = columnHeight;
            }
        }
        // When the sheet's default row height is marked as matched and v.cbht is set, the default
        // grows to the tallest column font height. The -1 start makes any stored height win.
        if (v.cbht && c.IsDefaultRowHeightMatched)
        {
            int maxHeight = -1;
            for (int index = 0; index < intCols.Length; ++index)
            {
                if (intCols[index] > maxHeight)
                {
                    maxHeight = intCols[index];
                }
            }
            if (maxHeight == -1)
            {
                maxHeight = defaultHeight;
            }
            defaultHeight = maxHeight;
            // The second condition needs e == 0 and g >= 65535 together, so it holds only when
            // the whole sheet is fitted.
            if (v.cbhs || v.cbht && e == 0 && g >= 65535)
            {
                // The pixel height is converted to points at CellsHelper.DPI and then to twips by
                // multiplying by 20 and rounding. For example, 20 px at 96 dpi is 15 pt, which
                // becomes 300.
                double points = UnitConverter3.ScaleToPoints((double) maxHeight, (double) CellsHelper.DPI);
                c.cbnb((int) (points * 20.0 + 0.5));
            }
        }
        v.cbho = new Hashtable();
        FormatContext formatContext = new FormatContext();
        formatContext.ahdt(c.cbmq.Workbook.Settings.GlobalizationSettings);
        EmptyRowSource rowSource = rows.chom.vyf(e, g, false);
        TreeNode fmhPrev = null;
        BorderStyles rowInfoBuffer = new BorderStyles();
        int rowIndex = -1;
        int position = 0;
        CellRecord4 primaryBuffer = new CellRecord4();
        CellRecord4 cellsCur = primaryBuffer;
        CellRecord4 secondaryBuffer = new CellRecord4();
        CellRecord4 cellsNxt = secondaryBuffer;
        Style styleNext = null;
        int positionNext = 0;
        int styleIndex = -1;
        int styleIndexNext = -1;
        // The column limit is either 16384 or 256, chosen by cisy(). A row whose onh() equals it
        // starts with no border bits after a gap.
        int maxColumnCount = c.cbmq.cizr().cisy() ? 16384 : 256;
        // Border bits as set by MergeBorderFlags: 8 and 4 come from top borders, 2 and 1 from
        // bottom borders. Shifting right by 2 here and left by 2 for the first consecutive row
        // keeps only the top bits of the default. For example, 14 >> 2 = 3, and 3 << 2 = 12.
        int defaultBorderFlags = StyleCollection2.GetBorderFlags(c.cbnq().cjgc());
        int borderFlags = defaultBorderFlags;
        borderFlags >>= 2;
        while (rowSource.syd())
        {
            TreeNode fmhCur = rowSource.GetFormat();
            BorderStyles pref = fmhCur.ResolveKey(rowInfoBuffer, 31);
            // A row that does not directly follow the previous one resets the state. fmhPrev is
            // cleared so that no border pixel crosses the gap, and the bits are rebuilt from the
            // default top bits. Bits 12 are forced when the default has bit 1 but not bit 4 and
            // the row is not row 0.
            if (pref.yyf != rowIndex + 1)
            {
                rowIndex = pref.yyf;
                fmhPrev = null;
                if (defaultBorderFlags != 0)
                {
                    if (fmhCur.onh() == maxColumnCount)
                    {
                        borderFlags = 0;
                    }
                    else
                    {
                        borderFlags = defaultBorderFlags & 12;
                        if ((defaultBorderFlags & 4) == 0 && rowIndex > 0 && (defaultBorderFlags & 1) != 0)
                        {
                            borderFlags |= 12;
                        }
                    }
                }
                else
                {
                    borderFlags = 0;
                }
            }
            else
            {
                // For consecutive rows the left shift turns the previous row's bottom bits (2, 1)
                // into this row's top bits (8, 4) and empties the bottom bits.
                ++rowIndex;
                borderFlags <<= 2;
            }
            // Rows with the yyl flag are skipped when IgnoreHidden is set, or when they fall
            // inside the autofilter rows.
            if (pref.yyl() && (v.IgnoreHidden || isValidAutofilter && rowIndex >= autoFilter.StartRow && rowIndex <= autoFilter.EndRow))
            {
                continue;
            }
            if (v.OnlyAuto && !pref.yym())
            {
                continue;
            }
            // Rows with the yyl flag that are not skipped have that flag cleared and written back
            // before fitting.
            if (pref.yyl() && !v.IgnoreHidden)
            {
                pref.yyl(false);
                fmhCur.SetFlags(pref.yyg);
            }
            // Rows arrive in ascending order, so the entry for the previous row is never read
            // again and can be dropped.
            if (objOutMergeCellIndexes != null)
            {
                objOutMergeCellIndexes.Remove((object) (rowIndex - 1));
            }
            // A row style means empty columns take that style's font height rather than the column
            // heights. Its height is cached only for non-wrapping styles.
            int rowHeight = defaultHeight;
            int rowStyleIndex = pref.yyn() ? pref.yyi : -1;
            bool useColumnHeights = true;
            Style style = null;
            if (rowStyleIndex > -1)
            {
                useColumnHeights = false;
                style = c.cbnq().cjfd(rowStyleIndex);
                if (RowHeightsOfMergedAreas[(object) rowStyleIndex] != null)
                {
                    rowHeight = (int) RowHeightsOfMergedAreas[(object) rowStyleIndex];
                }
                else
                {
                    rowHeight = SheetRenderUtils.MeasureFontHeight(style.Font);
                    if (!style.IsTextWrapped)
                    {
                        RowHeightsOfMergedAreas[(object) rowStyleIndex] = (object) rowHeight;
                    }
                }
                borderFlags = MergeBorderFlags(style, borderFlags);
            }
            int cellHeight = 0;
            // The cursor walks the stored cells in columns i..o. justIndex is the last column
            // already accounted for and starts one left of i.
            IPositionCursor cursor = fmhCur.oni(i, o, false);
            int justIndex = i - 1;
            if (cursor != null)
            {
                bool advance = true;
                style = null;
                while (true)
                {
                    if (advance)
                    {
                        position = cursor.Position();
                        if (position < 0)
                        {
                            break;
                        }
                        cellsCur = fmhCur.ReadValueAt(position, primaryBuffer, 7);
                    }
                    // Empty columns between the last handled column and this cell raise the row to
                    // their column heights. For example, with i=0, justIndex=2 and the cell in
                    // column 6, slots 3..5 are checked.
                    if (useColumnHeights && cellsCur.bwab > justIndex + 1)
                    {
                        int gapHeight = GetMaxHeight(intCols, justIndex + 1 - i, cellsCur.bwab - 1 - i);
                        if (rowHeight < gapHeight)
                        {
                            rowHeight = gapHeight;
                        }
                    }
                    justIndex = cellsCur.bwab;
                    object mergedArea = null;
                    if (objOutMergeCellIndexes == null)
                    {
                        mergedArea = FindMergedArea(c, rowIndex, justIndex);
                    }
                    else
                    {
                        mergedArea = FindMergedArea(c, objOutMergeCellIndexes, rowIndex, justIndex);
                    }
                    // Cells in a multi-row merged area, and cells of a single-row area other than
                    // its first cell, add nothing here. advance stays true, so the loop reads the
                    // next cell.
                    if (mergedArea != null)
                    {
                        CellArea cellArea = (CellArea) mergedArea;
                        if (cellArea.StartRow != cellArea.EndRow || rowIndex != cellArea.StartRow || justIndex != cellArea.StartColumn)
                        {
                            advance = true;
                            continue;
                        }
                    }
                    if (advance)
                    {
                        styleIndex = Aspose.Cells.Cell.cbjy(c, rowStyleIndex, cellsCur);
                        style = c.cbnq().cjfd(styleIndex);
                        borderFlags = MergeBorderFlags(style, borderFlags);
                    }
                    else
                    {
                        advance = true;
                    }
                    // Only string cells whose style passes chze() or is rotated, and whose bwai()
                    // is false, are laid out. All other cells use the per-style height cache.
                    if ((style.chze() || style.RotationAngle != 0) && cellsCur.bwap() == Aspose.Cells.CellValueType.IsString && !cellsCur.bwai())
                    {
                        // The layout width starts at the cell's column width. For a merged area it
                        // adds the widths of the area's remaining columns.
                        int columnWidth = c.Columns.ccwa(justIndex);
                        if (mergedArea != null)
                        {
                            columnWidth += c.cbmh.qjc(justIndex + 1, ((CellArea) mergedArea).EndColumn);
                        }
                        // CenterAcross text widens over following columns while they are empty and
                        // also CenterAcross. Gap columns use the style cbjy gives for that column.
                        // A stored cell extends the span only when bwad is 0 and its style is
                        // CenterAcross. Once a stored cell stops the span, it becomes the
                        // look-ahead cell (advance = false) and is measured on the next pass
                        // without another cursor read.
                        if (style.HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross)
                        {
                            ++justIndex;
                            while (true)
                            {
                                positionNext = cursor.Position();
                                if (positionNext < 0)
                                {
                                    break;
                                }
                                cellsNxt = fmhCur.ReadValueAt(positionNext, secondaryBuffer, 7);
                                if (cellsNxt.bwab > justIndex)
                                {
                                    int firstColumn = justIndex;
                                    for (; justIndex < cellsNxt.bwab; ++justIndex)
                                    {
                                        Style gapStyle = c.cbnq().cjfd(Aspose.Cells.Cell.cbjy(c, rowStyleIndex, justIndex));
                                        borderFlags = MergeBorderFlags(gapStyle, borderFlags);
                                        if (gapStyle.HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross)
                                            break;
                                    }
                                    if (justIndex < cellsNxt.bwab)
                                    {
                                        if (justIndex > firstColumn)
                                        {
                                            columnWidth += c.cbmh.qjc(firstColumn, justIndex - 1);
                                        }
                                        styleIndexNext = Aspose.Cells.Cell.cbjy(c, rowStyleIndex, cellsNxt);
                                        styleNext = c.cbnq().cjfd(styleIndexNext);
                                        borderFlags = MergeBorderFlags(styleNext, borderFlags);
                                        advance = false;
                                        break;
                                    }
                                    columnWidth += c.cbmh.qjc(firstColumn, justIndex - 1);
                                }
                                styleIndexNext = Aspose.Cells.Cell.cbjy(c, rowStyleIndex, cellsNxt);
                                styleNext = c.cbnq().cjfd(styleIndexNext);
                                borderFlags = MergeBorderFlags(styleNext, borderFlags);
                                if (cellsNxt.bwad != 0 || styleNext.HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross)
                                {
                                    advance = false;
                                    break;
                                }
                                columnWidth += c.cbmh.qjb(cellsNxt.bwab);
                                justIndex = cellsNxt.bwab + 1;
                            }
                            // advance still true means the cursor ran out inside i..o. The span
                            // then keeps growing through empty columns up to o, then through cells
                            // beyond o, and finally through styled columns past the last stored
                            // cell.
                            if (advance)
                            {
                                if (justIndex <= o)
                                {
                                    int firstColumn = justIndex;
                                    for (; justIndex <= o; ++justIndex)
                                    {
                                        Style gapStyle = c.cbnq().cjfd(Aspose.Cells.Cell.cbjy(c, rowStyleIndex, justIndex));
                                        borderFlags = MergeBorderFlags(gapStyle, borderFlags);
                                        if (gapStyle.HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross)
                                            break;
                                    }
                                    columnWidth += c.cbmh.qjc(firstColumn, justIndex - 1);
                                }
                                if (justIndex > o)
                                {
                                    IPositionCursor tailCursor = fmhCur.oni(o + 1, -1, false);
                                    positionNext = -1;
                                    if (tailCursor != null)
                                    {
                                        while (true)
                                        {
                                            positionNext = tailCursor.Position();
                                            if (positionNext < 0)
                                            {
                                                break;
                                            }
                                            cellsNxt = fmhCur.ReadValueAt(positionNext, secondaryBuffer, 7);
                                            if (cellsNxt.bwab > justIndex)
                                            {
                                                int firstColumn = justIndex;
                                                for (; justIndex < cellsNxt.bwab; ++justIndex)
                                                {
                                                    Style gapStyle = c.cbnq().cjfd(Aspose.Cells.Cell.cbjy(c, rowStyleIndex, justIndex));
                                                    borderFlags = MergeBorderFlags(gapStyle, borderFlags);
                                                    if (gapStyle.HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross)
                                                        break;
                                                }
                                                if (justIndex < cellsNxt.bwab)
                                                {
                                                    if (justIndex > firstColumn)
                                                    {
                                                        columnWidth += c.cbmh.qjc(firstColumn, justIndex - 1);
                                                    }
                                                    break;
                                                }
                                                columnWidth += c.cbmh.qjc(firstColumn, justIndex - 1);
                                            }
                                            styleIndexNext = Aspose.Cells.Cell.cbjy(c, rowStyleIndex, cellsNxt);
                                            styleNext = c.cbnq().cjfd(styleIndexNext);
                                            borderFlags = MergeBorderFlags(styleNext, borderFlags);
                                            if (cellsNxt.bwad != 0 || styleNext.HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross)
                                            {
                                                break;
                                            }
                                            columnWidth += c.cbmh.qjb(cellsNxt.bwab);
                                            justIndex = cellsNxt.bwab + 1;
                                        }
                                    }
                                    // No stored cell ended the span. If the row style, or the
                                    // sheet default with every following defined column, stays
                                    // CenterAcross, the span reaches column 16383.
                                    if (positionNext < 0)
                                    {
                                        bool spansToEnd = false;
                                        if (rowStyleIndex > -1)
                                        {
                                            if (c.cbnq().cjfd(rowStyleIndex).HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross)
                                            {
                                                spansToEnd = true;
                                            }
                                        }
                                        else
                                        {
                                            int count = c.Columns.Count;
                                            spansToEnd = c.cbnq().cjgc().HorizontalAlignment == Aspose.Cells.TextAlignmentType.CenterAcross;
                                            if (count > 0)
                                            {
                                                // A negative position r from ccwf is mapped to -r-1,
                                                // so -3 becomes 2, and the column scan starts there.
                                                int columnPosition = c.Columns.ccwf(justIndex);
                                                if (columnPosition < 0)
                                                {
                                                    columnPosition = -columnPosition - 1;
                                                }
                                                for (; columnPosition < count; ++columnPosition)
                                                {
                                                    Column b = c.Columns.GetColumnByIndex(columnPosition);
                                                    if (b.Index > justIndex)
                                                    {
                                                        if (!spansToEnd)
                                                            break;
                                                        columnWidth += c.cbmh.qjc(justIndex, b.Index - 1);
                                                    }
                                                    Style columnStyle = c.cbnq().cjfd(b.ccvm());
                                                    borderFlags = MergeBorderFlags(columnStyle, borderFlags);
                                                    if (columnStyle.HorizontalAlignment != Aspose.Cells.TextAlignmentType.CenterAcross)
                                                    {
                                                        spansToEnd = false;
                                                        break;
                                                    }
                                                    columnWidth += b.ccvl(true);
                                                    justIndex = b.Index + 1;
                                                }
                                            }
                                        }
                                        if (spansToEnd)
                                        {
                                            // The rest of the row is added. A negative sum is
                                            // taken as an unbounded width of int.MaxValue.
                                            int restWidth = c.cbmh.qjc(justIndex, 16383);
                                            columnWidth = restWidth >= 0 ? columnWidth + restWidth : int.MaxValue;
                                        }
                                    }
                                }
                            }
                        }
                        // Indentation narrows the width only when some width would remain. For
                        // example, indentUnit 7 and IndentLevel 2 turn 64 into 50, but a width of
                        // 10 stays 10.
                        if (style.IndentLevel != 0)
                        {
                            int indentWidth = indentUnit * style.IndentLevel;
                            if (columnWidth > indentWidth)
                            {
                                columnWidth -= indentWidth;
                            }
                        }
                        // The last argument tells the Cell whether it reads the record in
                        // primaryBuffer.
                        Cell cell = new Cell(rowSource.GetRow(), position, cellsCur, (object) cellsCur == (object) primaryBuffer);
                        formatContext.ahdt((ITextFormat) new CellWidthCalculator(c, cell.Row, cellsCur.bwab, style, styleIndex < 0 || styleIndex == 15));
                        System.Collections.ArrayList arrCellStr = cell.cbjy(formatContext, style);
                        // With AutoFitMergedCellsType.None, the first cell of a single-row merged
                        // area is measured only up to its first line break. The run holding the
                        // break is cut there, and every later run is removed.
                        if (mergedArea != null)
                        {
                            CellArea area = (CellArea) mergedArea;
                            if (area.StartRow == area.EndRow && rowIndex == area.StartRow && justIndex == area.StartColumn && v.AutoFitMergedCellsType == AutoFitMergedCellsType.None)
                            {
                                for (int @try = 0; @try < arrCellStr.Count; ++@try)
                                {
                                    RichTextRun run = (RichTextRun) arrCellStr[@try];
                                    int lineBreak = run.buxy.IndexOf('\n');
                                    if (lineBreak != -1)
                                    {
                                        run.buxy = run.buxy.Substring(0, lineBreak);
                                        for (int index = arrCellStr.Count - 1; index > @try; --index)
                                            arrCellStr.RemoveAt(index);
                                        break;
                                    }
                                }
                            }
                        }
                        cellHeight = MeasureCellHeight(cell, style, arrCellStr, columnWidth, UnitConverter3.GetDpi(), v);
                        // The look-ahead becomes the current cell. primaryBuffer and
                        // secondaryBuffer trade places, so the next look-ahead read goes into the
                        // buffer the finished cell used. For example, with current A in P and next
                        // B in S, afterwards current is B, primaryBuffer is S and secondaryBuffer
                        // is P.
                        if (!advance)
                        {
                            cellsCur = cellsNxt;
                            cellsNxt = primaryBuffer;
                            primaryBuffer = secondaryBuffer;
                            secondaryBuffer = cellsNxt;
                            position = positionNext;
                            style = styleNext;
                            styleIndex = styleIndexNext;
                        }
                    }
                    else if (RowHeightsOfMergedAreas[(object) styleIndex] != null)
                    {
                        cellHeight = (int) RowHeightsOfMergedAreas[(object) styleIndex];
                    }
                    else
                    {
                        Cell cell1 = new Cell(rowSource.GetRow(), position, cellsCur, (object) cellsCur == (object) primaryBuffer);
                        cellHeight = MeasureCellHeight(cell1, style, cell1.cblg(), int.MaxValue, UnitConverter3.GetDpi(), v);
                        RowHeightsOfMergedAreas[(object) styleIndex] = (object) cellHeight;
                    }
                    if (cellHeight > rowHeight)
                    {
                        rowHeight = cellHeight;
                    }
                }
            }
            // Empty columns after the last stored cell, up to o, can still raise the row.
            if (useColumnHeights && o >= justIndex + 1)
            {
                int gapHeight = GetMaxHeight(intCols, justIndex + 1 - i, o - i);
                if (rowHeight < gapHeight)
                {
                    rowHeight = gapHeight;
                }
            }
            // A top border on this row, or bit 2 with the yyl flag and a depth one deeper than the
            // previous row, adds one pixel to the previous row. That row is given the yyq mark.
            // Example: 300 twips at 15 twips per pixel is 20 px, plus 1 is 21, which becomes 315.
            // The result is capped at MaxRowHeight*20.
            BorderStyles offsets1 = new BorderStyles();
            if (fmhPrev != null)
            {
                byte previousMark = fmhPrev.GetMark();
                if (!BorderStyles.yyo(previousMark))
                {
                    if ((borderFlags & 8) != 0 || pref.yyl() && fmhPrev.GetDepth() + 1 == fmhCur.GetDepth() && (borderFlags & 2) != 0)
                    {
                        offsets1.yyh = BorderStyles.yyq(previousMark, true);
                        int previousHeight = (int) (((int) (fmhPrev.GetHeight() / twipsPerPixel + 0.5) + 1) * twipsPerPixel + 0.5);
                        if (previousHeight > v.MaxRowHeight * 20.0)
                        {
                            previousHeight = (int) (v.MaxRowHeight * 20.0);
                        }
                        offsets1.yyj = (short) previousHeight;
                        fmhPrev.SetKey(offsets1, 12);
                        fmhCur.GetCount();
                    }
                }
            }
            // updateFlags tells SetKey what to store. It always includes 8, gains 4 when a border
            // pixel is added, and gains 2 when yym changes.
            int updateFlags = 8;
            byte mark = BorderStyles.yys(fmhCur.GetMark());
            if ((borderFlags & 4) != 0)
            {
                mark = BorderStyles.yyp(mark, true);
                ++rowHeight;
                updateFlags |= 4;
            }
            if ((borderFlags & 2) != 0)
            {
                mark = BorderStyles.yyq(mark, true);
                ++rowHeight;
                updateFlags |= 4;
            }
            offsets1.yyh = mark;
            // Pixels to twips, rounded, capped at MaxRowHeight points times 20, and stored as a
            // short. For example, 21 px at 15 twips per pixel is 315.
            int rowTwips = (int) (rowHeight * twipsPerPixel + 0.5);
            if (rowTwips > v.MaxRowHeight * 20.0)
            {
                rowTwips = (int) (v.MaxRowHeight * 20.0);
            }
            offsets1.yyj = (short) rowTwips;
            // With v.cbht set, yym is forced to v.cbhw. Otherwise a row that ended at exactly the
            // default height has yym cleared.
            if (v.cbht && (v.AutoFitMergedCellsType == AutoFitMergedCellsType.None || v.cbho[(object) fmhCur.GetDepth()] == null))
            {
                offsets1.yyg = fmhCur.GetFlags();
                if (offsets1.yym() != v.cbhw)
                {
                    updateFlags |= 2;
                    offsets1.yym(v.cbhw);
                }
            }
            else if (rowHeight == defaultHeight)
            {
                offsets1.yyg = fmhCur.GetFlags();
                if (offsets1.yym())
                {
                    updateFlags |= 2;
                    offsets1.yym(false);
                }
            }
            fmhCur.SetKey(offsets1, updateFlags);
            fmhPrev = fmhCur;
        }
        // After the last row, a default top border that the last row's bottom bits did not cover
        // adds one pixel to that row. This is done only if the row is not already the last row
        // index of the sheet, which is 1048575 or 65535 depending on cisy().
        if ((borderFlags & 2) == 0 && (defaultBorderFlags & 8) != 0 && rowIndex > -1 && fmhPrev != null)
        {
            if (rowIndex < (c.cbmq.cizr().cisy() ? 1048575 : 65535))
            {
                fmhPrev.SetMark(BorderStyles.yyq(fmhPrev.GetMark(), true));
                int lastHeight = (int) (((int) (fmhPrev.GetHeight() / twipsPerPixel + 0.5) + 1) * twipsPerPixel + 0.5);
                if (lastHeight > v.MaxRowHeight * 20.0)
                {
                    lastHeight = (int) (v.MaxRowHeight * 20.0);
                }
                fmhPrev.Reserve(lastHeight);
            }
        }
        // Merged areas are handled after every row has been written, so they compare against the
        // fitted heights.
        AutoFitMergedCells(c, e, g, i, o, v);
    }

    /// <summary>
    /// For each merged area whose first cell lies in rows e..g and columns i..o, the first cell is
    /// laid out at the area's full width. The needed height is compared with the summed row
    /// heights. Rows under every such area with a stored first cell are recorded in v.cbho.
    /// </summary>
    private static void AutoFitMergedCells(Aspose.Cells.Cells c, int e, int g, int i, int o, AutoFitterOptions v)
    {
        if (v.cbhn == Aspose.Cells.AutoFitMergedCellsType.None)
        {
            return;
        }
        FormatContext formatContext = new FormatContext();
        for (int index1 = 0; index1 < c.cbmu.Count; ++index1)
        {
            CellArea area = c.cbmu[index1];
            if (area.StartRow >= e && area.StartRow <= g && area.StartColumn >= i && area.StartColumn <= o)
            {
                Cell cell = c.cbmz(area.StartRow, area.StartColumn, true);
                if (cell != null)
                {
                    for (int index2 = area.StartRow; index2 <= area.EndRow; ++index2)
                    {
                        v.cbho[(object) index2] = WorkbookConstants.BoxedTrue;
                    }
                    int width = c.cbmh.qjc(area.StartColumn, area.EndColumn);
                    int styleIndex = cell.cbkp();
                    Style style = cell.cbkn();
                    formatContext.ahdt((ITextFormat) new CellWidthCalculator(c, cell.Row, cell.Column, style, styleIndex < 0 || styleIndex == 15));
                    int requiredHeight = MeasureCellHeight(cell, style, cell.cbjy(formatContext, style), width, UnitConverter3.GetDpi(), v);
                    int currentHeight = 0;
                    Row[] rowArray = new Row[area.EndRow - area.StartRow + 1];
                    for (int startRow = area.StartRow; startRow <= area.EndRow; ++startRow)
                    {
                        Row row = c.CheckRow(startRow);
                        if (row != null)
                        {
                            currentHeight += UnitConverter3.ToEmuFromScale(row.Height, CellsHelper.DPI);
                            rowArray[startRow - area.StartRow] = row;
                        }
                        else
                            currentHeight += c.StandardHeightPixels;
                    }
                    AutoFitMergedCellsType fitType = v.cbhn;
                    // When the rows are already tall enough, the first row, the last row or every
                    // row (by fit type) has IsHeightMatched cleared, after choa() for stored rows.
                    if (currentHeight > requiredHeight)
                    {
                        if (fitType == Aspose.Cells.AutoFitMergedCellsType.FirstLine || fitType == Aspose.Cells.AutoFitMergedCellsType.LastLine)
                        {
                            int index3 = v.cbhn == Aspose.Cells.AutoFitMergedCellsType.FirstLine ? 0 : rowArray.Length - 1;
                            Row row1 = rowArray[index3];
                            if (row1 == null)
                            {
                                c.Rows[area.StartRow + index3].IsHeightMatched = false;
                            }
                            else
                            {
                                row1.choa();
                                row1.IsHeightMatched = false;
                            }
                        }
                        else if (fitType == Aspose.Cells.AutoFitMergedCellsType.EachLine)
                        {
                            for (int index4 = 0; index4 < rowArray.Length; ++index4)
                            {
                                Row row2 = rowArray[index4];
                                if (row2 == null)
                                {
                                    c.Rows[area.StartRow + index4].IsHeightMatched = false;
                                }
                                else
                                {
                                    row2.choa();
                                    row2.IsHeightMatched = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the missing height goes entirely to the first or last row, or
                        // is split evenly. For example, 25 over 3 rows gives 25/3 + 0.5 = 8.83,
                        // truncated to 8 per row. Rows with no record are set to StandardHeight
                        // plus the extra.
                        double missingHeight = (double) (requiredHeight - currentHeight);
                        if (fitType == Aspose.Cells.AutoFitMergedCellsType.FirstLine || fitType == Aspose.Cells.AutoFitMergedCellsType.LastLine)
                        {
                            int index6 = v.cbhn == Aspose.Cells.AutoFitMergedCellsType.FirstLine ? 0 : rowArray.Length - 1;
                            Row row3 = rowArray[index6];
                            if (row3 == null)
                            {
                                c.SetRowHeight(area.StartRow + index6, c.StandardHeight + UnitConverter3.EmuToPixelsInt(missingHeight, CellsHelper.DPI));
                            }
                            else
                            {
                                row3.choa();
                                row3.Height = row3.Height + UnitConverter3.EmuToPixelsInt(missingHeight, CellsHelper.DPI);
                            }
                        }
                        else if (fitType == Aspose.Cells.AutoFitMergedCellsType.EachLine)
                        {
                            int extraPerRow = (int) (missingHeight / (area.EndRow - area.StartRow + 1) + 0.5);
                            for (int index7 = 0; index7 < rowArray.Length; ++index7)
                            {
                                Row row4 = rowArray[index7];
                                if (row4 == null)
                                {
                                    c.SetRowHeight(area.StartRow + index7, c.StandardHeight + UnitConverter3.EmuToPixelsInt((double) extraPerRow, CellsHelper.DPI));
                                }
                                else
                                {
                                    row4.choa();
                                    row4.Height = row4.Height + UnitConverter3.EmuToPixelsInt((double) extraPerRow, CellsHelper.DPI);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the largest value in slots e..g, clipped to the array length. When that range is
    /// empty it returns the tail slot. For example, [20, 20, 27, 20] with 1..5 gives 27, and with
    /// 6..9 gives 20.
    /// </summary>
    private static int GetMaxHeight(int[] c, int e, int g)
    {
        int num = -1;
        for (int index = e; index < c.Length && index <= g; ++index)
        {
            if (c[index] > num)
            {
                num = c[index];
            }
        }
        return num != -1 ? num : c[c.Length - 1];
    }

    /// <summary>
    /// True only when the defined columns run without gaps from column 0, each has a custom style,
    /// and either they end at column e or ccvt has a custom style. An empty collection leaves num1
    /// at -1, so the ccvt test decides unless e is -1.
    /// </summary>
    private static bool AreAllColumnsStyled(ColumnCollection c, int e)
    {
        int num1 = -1;
        foreach (Column column in c)
        {
            if (column.Index != num1 + 1 || !column.HasCustomStyle)
            {
                return false;
            }
            ++num1;
        }
        if (num1 != e)
        {
            Column ccvt = c.ccvt;
            if (ccvt == null || !ccvt.HasCustomStyle)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// ORs the style's top and bottom border bits into e and never clears a bit, so calls
    /// accumulate over the cells of a row. A yyk top style sets 12 and a yyl top style sets 8. When
    /// 8 is already set, only a yyk top style can add 4. Bottom borders work the same way with 3, 2
    /// and 1. When e already has all four bits, or chyu() is null, e is returned unchanged.
    /// </summary>
    private static int MergeBorderFlags(Aspose.Cells.Style c, int e)
    {
        if ((e & 15) == 15 || c.chyu() == null)
        {
            return e;
        }
        BorderCollection borders = c.Borders;
        if ((e & 8) == 0)
        {
            CellBorderType lineStyle = borders[BorderType.TopBorder].LineStyle;
            if (BorderStyles.yyk(lineStyle))
            {
                e |= 12;
            }
            else if (BorderStyles.yyl(lineStyle))
            {
                e |= 8;
            }
        }
        else if ((e & 4) == 0 && BorderStyles.yyk(borders[BorderType.TopBorder].LineStyle))
        {
            e |= 4;
        }
        if ((e & 2) == 0)
        {
            CellBorderType lineStyle = borders[BorderType.BottomBorder].LineStyle;
            if (BorderStyles.yyk(lineStyle))
            {
                e |= 3;
            }
            else if (BorderStyles.yyl(lineStyle))
            {
                e |= 2;
            }
        }
        else if ((e & 1) == 0 && BorderStyles.yyk(borders[BorderType.BottomBorder].LineStyle))
        {
            e |= 1;
        }
        return e;
    }
}
