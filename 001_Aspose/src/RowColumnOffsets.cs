/*
 * Moves anchor positions, given as a row or column index plus an offset inside that cell, by a
 * distance, and measures the distance between two positions. Row heights come from the rows
 * accessor: aicz works in the caller's units, while aida is fed twentieths of a point whenever
 * inPixels or the shape's cehj flag is set. Column widths come from CellFormatBuffer. Each shift
 * method first uses up the distance inside the start cell, then lets the accessor step through
 * whole cells in place, and several branches clamp the result to index 1048575 for rows or 16383
 * for columns. The last group converts between sizes and DrawingObjectPosition unit counts.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;

internal sealed class RowColumnOffsets
{
    /// <summary>
    /// Returns {row, offset} after moving delta units from offset inside row.
    /// </summary>
    internal static int[] ShiftRowsInSheet(Worksheet sheet, int row, int offset, int delta, bool inPixels)
    {
        Accessor rows = sheet.Cells.Rows.chon;
        if (offset != 0)
        {
            int height = rows.aicz(row);
            if (delta < 0)
            {
                // Example: height 20, offset 5, delta -8 gives offset -3, so the move continues
                // with delta -3 from offset 0 of the row above. Moving above row 0 returns {0,0}.
                if (offset >= height)
                    offset = height;
                offset += delta;
                if (offset >= 0)
                    return new int[2] { row, offset };
                delta = offset;
                --row;
                if (row < 0)
                    return new int[2];
            }
            else
            {
                // Example: height 20, offset 5, delta 10 leaves 15 > 10, so {row,15} is returned.
                // With delta 20 the 15 is used up, and 5 is carried into the next row from offset
                // 0.
                if (offset < height)
                {
                    height -= offset;
                    if (height > delta)
                        return new int[2] { row, offset + delta };
                    delta -= height;
                }
                ++row;
            }
            offset = 0;
        }
        // The offset is always 0 here, so a used-up delta returns {row,0}.
        if (delta == 0)
            return new int[2] { row, offset };
        int[] location;
        // Values go through twentieths of a point for aida and are truncated when converted back
        // to pixels, so small pixel amounts can lose a unit.
        if (inPixels)
        {
            location = new int[3]
            {
                row,
                (int)(DrawingUtils.PixelsToPoints((float)offset) * 20f),
                (int)(DrawingUtils.PixelsToPoints((float)delta) * 20f)
            };
            // The accessor updates location in place: [0] becomes the row, [1] the offset and [2]
            // is read below.
            rows.aida(location);
            location[1] = (int)DrawingUtils.PointsToPixels(location[1] / 20f);
            location[2] = (int)DrawingUtils.PointsToPixels(location[2] / 20f);
        }
        else
        {
            location = new int[3] { row, offset, delta };
            rows.aicz(location);
            if (location[0] > 1048575)
                location[0] = 1048575;
        }
        // A forward move whose third element comes back 0 gives the start of the following row.
        if (delta > 0 && location[2] == 0)
            return new int[2] { location[0] + 1, 0 };
        return new int[2] { location[0], location[1] };
    }

    internal static double[] ShiftRowsInShape(Shape shape, int row, double offset, double delta)
    {
        Accessor rows = shape.Worksheet.Cells.Rows.chon;
        if (offset != 0.0)
        {
            int height = rows.aicz(row);
            // A zero delta returns the input unchanged, even when offset exceeds the row height.
            if (delta == 0.0)
                return new double[2] { row, offset };
            if (delta < 0.0)
            {
                if (offset >= height)
                    offset = height;
                offset += delta;
                if (offset >= 0.0)
                    return new double[2] { row, offset };
                delta = offset;
                --row;
                if (row < 0)
                    return new double[2];
            }
            else
            {
                if (offset < height)
                {
                    offset = height - offset;
                    if (offset > delta)
                        return new double[2] { row, height - offset + delta };
                    delta -= offset;
                }
                ++row;
            }
            offset = 0.0;
        }
        if (delta == 0.0)
            return new double[2] { row, offset };
        if (delta < 0.0)
        {
            // Example: delta -2.3 gives step -3; the accessor moves back 3 units and the 0.7
            // overshoot is added back to the returned offset.
            int step = -(int)Math.Ceiling(-delta);
            int[] location;
            if (shape.cehj)
            {
                location = new int[3] { row, 0, (int)(DrawingUtils.PixelsToPoints((float)step) * 20f) };
                rows.aida(location);
                location[1] = (int)DrawingUtils.PointsToPixels(location[1] / 20f);
                location[2] = (int)DrawingUtils.PointsToPixels(location[2] / 20f);
            }
            else
            {
                location = new int[3] { row, 0, step };
                rows.aicz(location);
                if (location[0] > 1048575)
                    location[0] = 1048575;
            }
            return new double[2] { location[0], location[1] - (step - delta) };
        }
        // Example: delta 2.3 moves count 3 units and subtracts the 0.7 overshoot from the returned
        // offset.
        int count = (int)Math.Ceiling(delta);
        int[] target;
        if (shape.cehj)
        {
            target = new int[3] { row, 0, (int)(DrawingUtils.PixelsToPoints((float)count) * 20f) };
            rows.aida(target);
            target[1] = (int)DrawingUtils.PointsToPixels(target[1] / 20f);
            target[2] = (int)DrawingUtils.PointsToPixels(target[2] / 20f);
        }
        else
        {
            target = new int[3] { row, 0, count };
            rows.aicz(target);
            if (target[0] > 1048575)
                target[0] = 1048575;
        }
        if (delta > 0.0 && target[2] == 0)
            return new double[2] { target[0] + 1, 0.0 };
        return new double[2] { target[0], target[1] - (count - delta) };
    }

    /// <summary>
    /// position holds {row, offset, delta} and is overwritten with the new row, offset and the
    /// accessor's third element. The fractional part of offset is folded into delta, and the
    /// accessor moves a whole number of units. Example: {3, 4.5, 2.2} moves 3 units from offset 4
    /// of row 3, and 0.3 is then taken off the resulting offset.
    /// </summary>
    internal static void NormalizeOffset(Accessor rows, double[] position)
    {
        int[] location = new int[3];
        location[0] = (int)position[0];
        double offset = position[1];
        int whole = (int)offset;
        location[1] = whole;
        offset = position[2] + (offset - whole);
        whole = (int)offset;
        if (whole == offset)
        {
            offset = 0.0;
        }
        else
        {
            // A fractional move is rounded away from zero, and offset becomes the overshoot to
            // subtract afterward.
            if (offset < 0.0)
                --whole;
            else
                ++whole;
            offset = whole - offset;
        }
        location[2] = whole;
        rows.aicz(location);
        position[0] = location[0];
        position[1] = location[1] - offset;
        position[2] = location[2];
    }

    /// <summary>
    /// Distance from (startRow,startOffset) to (endRow,endOffset). Within one row it is clipped to
    /// the row height and is 0 when the end is not after the start. Example with rows of 20: row 2
    /// offset 5 to row 4 offset 7 gives 15 + 20 + 7 = 42.
    /// </summary>
    internal static int GetRowSpanSize(Shape shape, int startRow, int startOffset, int endRow, int endOffset)
    {
        if (startRow > endRow)
            return 0;
        Accessor rows = shape.Worksheet.Cells.Rows.chon;
        int height = rows.aicz(startRow);
        if (endRow == startRow)
        {
            if (startOffset < height)
            {
                if (endOffset > height)
                    return height - startOffset;
                if (endOffset > startOffset)
                    return endOffset - startOffset;
            }
            return 0;
        }
        startOffset = startOffset >= height ? 0 : height - startOffset;
        ++startRow;
        height = rows.aicz(endRow);
        if (endOffset > height)
            endOffset = height;
        if (startRow == endRow)
            return startOffset + endOffset;
        // With cehj set, the middle rows' total from aida is passed through PointsToPixelsDouble
        // before the two end parts are added.
        if (shape.cehj)
            return (int)DrawingUtils.PointsToPixelsDouble(rows.aida(startRow, endRow - 1)) + startOffset + endOffset;
        return rows.aicz(startRow, endRow - 1) + startOffset + endOffset;
    }

    /// <summary>
    /// Fractional form of GetRowSpanSize; the end-cell rules and the cehj handling are the same.
    /// </summary>
    internal static double GetRowSpanSizeDouble(Shape shape, int startRow, double startOffset, int endRow, double endOffset)
    {
        if (startRow > endRow)
            return 0.0;
        Accessor rows = shape.Worksheet.Cells.Rows.chon;
        int height = rows.aicz(startRow);
        if (endRow == startRow)
        {
            if (startOffset < height)
            {
                if (endOffset > height)
                    return height - startOffset;
                if (endOffset > startOffset)
                    return endOffset - startOffset;
            }
            return 0.0;
        }
        startOffset = startOffset >= height ? 0.0 : height - startOffset;
        ++startRow;
        height = rows.aicz(endRow);
        if (endOffset > height)
            endOffset = height;
        if (startRow == endRow)
            return startOffset + endOffset;
        if (shape.cehj)
            return DrawingUtils.PointsToPixelsDouble(rows.aida(startRow, endRow - 1)) + startOffset + endOffset;
        return rows.aicz(startRow, endRow - 1) + startOffset + endOffset;
    }

    /// <summary>
    /// Despite the name, this measures across columns, with widths from cbmh and the same start,
    /// middle and end split as the row version.
    /// </summary>
    internal static int GetRowSpanSizeInSheet(Worksheet sheet, int startColumn, int startOffset, int endColumn, int endOffset)
    {
        if (endColumn < startColumn)
            return 0;
        CellFormatBuffer columns = sheet.Cells.cbmh;
        int width = columns.Rows(startColumn);
        if (endColumn == startColumn)
        {
            if (startOffset < width)
            {
                if (endOffset > width)
                    return width - startOffset;
                if (endOffset > startOffset)
                    return endOffset - startOffset;
            }
            return 0;
        }
        startOffset = startOffset >= width ? 0 : width - startOffset;
        ++startColumn;
        width = columns.Rows(endColumn);
        if (endOffset > width)
            endOffset = width;
        if (startColumn == endColumn)
            return startOffset + endOffset;
        return columns.GetCellPixels(startColumn, endColumn - 1) + startOffset + endOffset;
    }

    /// <summary>
    /// Fractional column version of the span measure; it has no separate path for cehj.
    /// </summary>
    internal static double GetRowSpanSizeDoubleInSheet(Shape shape, int startColumn, double startOffset, int endColumn, double endOffset)
    {
        if (endColumn < startColumn)
            return 0.0;
        CellFormatBuffer columns = shape.Worksheet.Cells.cbmh;
        int width = columns.Rows(startColumn);
        if (endColumn == startColumn)
        {
            if (startOffset < width)
            {
                if (endOffset > width)
                    return width - startOffset;
                if (endOffset > startOffset)
                    return endOffset - startOffset;
            }
            return 0.0;
        }
        startOffset = startOffset >= width ? 0.0 : width - startOffset;
        ++startColumn;
        width = columns.Rows(endColumn);
        if (endOffset > width)
            endOffset = width;
        if (startColumn == endColumn)
            return startOffset + endOffset;
        return columns.GetCellPixels(startColumn, endColumn - 1) + startOffset + endOffset;
    }

    /// <summary>
    /// Column form of ShiftRowsInSheet with no point conversion, clamped to column 16383.
    /// </summary>
    internal static int[] ShiftRowsWithArray(Worksheet sheet, int column, int offset, int delta)
    {
        CellFormatBuffer columns = sheet.Cells.cbmh;
        if (offset != 0)
        {
            int width = columns.Rows(column);
            if (delta < 0)
            {
                if (offset >= width)
                    offset = width;
                offset += delta;
                if (offset >= 0)
                    return new int[2] { column, offset };
                delta = offset;
                --column;
                if (column < 0)
                    return new int[2];
            }
            else
            {
                if (offset < width)
                {
                    width -= offset;
                    if (width > delta)
                        return new int[2] { column, offset + delta };
                    delta -= width;
                }
                ++column;
            }
            offset = 0;
        }
        if (delta == 0)
            return new int[2] { column, offset };
        int[] location = new int[3] { column, offset, delta };
        columns.FillCellPixels(location);
        if (location[0] > 16383)
            location[0] = 16383;
        if (delta > 0 && location[2] == 0)
            return new int[2] { location[0] + 1, 0 };
        return new int[2] { location[0], location[1] };
    }

    /// <summary>
    /// Column form of ShiftRowsInShape. The backward branch does not clamp the column index.
    /// </summary>
    internal static double[] ShiftRowsInShapeDouble(Shape shape, int column, double offset, double delta)
    {
        CellFormatBuffer columns = shape.Worksheet.Cells.cbmh;
        if (offset != 0.0)
        {
            int width = columns.Rows(column);
            if (delta < 0.0)
            {
                if (offset >= width)
                    offset = width;
                offset += delta;
                if (offset >= 0.0)
                    return new double[2] { column, offset };
                delta = offset;
                --column;
                if (column < 0)
                    return new double[2];
            }
            else
            {
                if (offset < width)
                {
                    offset = width - offset;
                    if (offset > delta)
                        return new double[2] { column, width - offset + delta };
                    delta -= offset;
                }
                ++column;
            }
            offset = 0.0;
        }
        if (delta == 0.0)
            return new double[2] { column, offset };
        if (delta < 0.0)
        {
            int step = -(int)Math.Ceiling(-delta);
            int[] location = new int[3] { column, 0, step };
            columns.FillCellPixels(location);
            return new double[2] { location[0], location[1] - (step - delta) };
        }
        int count = (int)Math.Ceiling(delta);
        int[] target = new int[3] { column, 0, count };
        columns.FillCellPixels(target);
        if (target[0] > 16383)
            target[0] = 16383;
        // Unlike the row version, the move goes to the next column's start only when delta is also
        // whole; a fractional delta keeps the overshoot correction.
        if (target[2] == 0 && delta == count)
            return new double[2] { target[0] + 1, 0.0 };
        return new double[2] { target[0], target[1] - (count - delta) };
    }

    /// <summary>
    /// Turns a width into a share of columnWidthUnit, rounded to nearest and capped at one full
    /// unit; columns from 16383 up give 0.
    /// </summary>
    internal static int GetColumnCountForWidth(Shape shape, int column, double width)
    {
        if (width <= 0.0 || column >= 16383)
            return 0;
        double columnWidth = shape.Worksheet.Cells.Columns.ccwa(column);
        columnWidth = (int)(width / columnWidth * DrawingObjectPosition.columnWidthUnit + 0.5);
        return (int)(columnWidth > DrawingObjectPosition.columnWidthUnit ? DrawingObjectPosition.columnWidthUnit : columnWidth);
    }

    /// <summary>
    /// Same conversion for heights against rowHeightUnit; half the row height gives about half of
    /// rowHeightUnit.
    /// </summary>
    internal static int GetRowCountForHeight(Shape shape, int row, double height)
    {
        if (height <= 0.0)
            return 0;
        double rowHeight = shape.Worksheet.Cells.cbni(row);
        rowHeight = (int)(height / rowHeight * DrawingObjectPosition.rowHeightUnit + 0.5);
        return (int)(rowHeight > DrawingObjectPosition.rowHeightUnit ? DrawingObjectPosition.rowHeightUnit : rowHeight);
    }

    /// <summary>
    /// Inverse of GetColumnCountForWidth: a unit count at or above columnWidthUnit returns the full
    /// column width.
    /// </summary>
    internal static double GetColumnWidth(Shape shape, int column, int units)
    {
        if (units <= 0)
            return 0.0;
        double columnWidth = shape.Worksheet.Cells.Columns.ccwa(column);
        if (units >= DrawingObjectPosition.columnWidthUnit)
            return columnWidth;
        return units * columnWidth / DrawingObjectPosition.columnWidthUnit;
    }

    internal static double GetRowHeight(Shape shape, int row, int units)
    {
        if (units <= 0)
            return 0.0;
        double rowHeight = shape.Worksheet.Cells.cbni(row);
        if (units >= DrawingObjectPosition.rowHeightUnit)
            return rowHeight;
        return units * rowHeight / DrawingObjectPosition.rowHeightUnit;
    }
}
