/*
 * Converts between a shape's anchor position, given as a cell index plus a pixel offset inside
 * that cell, and pixel distances across the sheet's rows and columns. The GetClient* methods walk
 * from a starting row or column by a signed pixel span and return where it ends. The GetRowsHeight
 * and GetColumnsWidth methods go the other way and measure the pixels between two anchor points.
 * Both rely on the sheet's row-height and column-width accessors, which take a three-slot array of
 * index, offset and remaining span and are read back after the call. The Delta methods translate
 * an offset inside one cell to and from the ClientAnchor delta scale.
 */
using System;
using Aspose.Cells.CellsSs;
using Aspose.Cells.MsoDrawing;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Drawing
{
    /// <summary>
    /// Every member is static and fetches the accessor from the worksheet on each call, so results
    /// follow the current row heights and column widths.
    /// </summary>
    internal class ClientAnchorHelper
    {
        /// <summary>
        /// Last zero-based row index of a 1,048,576-row sheet; only the pixel path of LocateRow
        /// clamps row results to it.
        /// </summary>
        private const int MaxRowIndex = 1048575;
        /// <summary>
        /// Last zero-based column index of a 16,384-column sheet; column results from the accessor
        /// are clamped to it except in the leftward branch of the double GetClientColumn, and
        /// GetDeltaX returns 0 at or past it.
        /// </summary>
        private const int MaxColumnIndex = 16383;

        /// <summary>
        /// Moves from pixel offset y inside row by height pixels (negative moves up) and returns
        /// {row, offset} of the end point, measuring through the render path when
        /// IsExportShapeByRender is set.
        /// </summary>
        internal static int[] GetClientRow(Worksheet sheet, int row, int y, int height, bool IsExportShapeByRender)
        {
            IRowHeightAccessor accessor = sheet.Cells.Rows.RowHeightAccessor;
            // A nonzero starting offset is resolved within the starting row first, so any accessor
            // walk below begins at offset 0 of some row.
            if (y != 0)
            {
                int rowHeight = accessor.GetRowHeightPixel(row);
                if (height < 0)
                {
                    // Upward: an offset past the row's bottom is pulled back to the row height
                    // before subtracting, e.g. row 20 px, y 25, height -8 gives offset 12 in the
                    // same row.
                    if (y >= rowHeight)
                    {
                        y = rowHeight;
                    }
                    y += height;
                    if (y >= 0)
                    {
                        return new int[] { row, y };
                    }
                    // The span crosses the row's top, so the negative leftover becomes the span to
                    // walk from the row above; going above row 0 collapses the result to {0, 0}.
                    height = y;
                    row--;
                    if (row < 0)
                    {
                        return new int[2];
                    }
                }
                else
                {
                    // Downward: with a 20 px row and y 5, a height of 10 stays in the row at
                    // offset 15, while a height of 30 spends 15 px here and continues with 15 px
                    // from the next row. An offset already at or past the row height moves to the
                    // next row without using any of the span.
                    if (y < rowHeight)
                    {
                        int remaining = rowHeight - y;
                        if (remaining > height)
                        {
                            return new int[] { row, y + height };
                        }
                        height -= remaining;
                    }
                    row++;
                }
                y = 0;
            }

            // y is 0 on every path here, so a zero span returns the start of the current row; e.g.
            // y 5 and height 15 in a 20 px row ends at {row + 1, 0}.
            if (height == 0)
            {
                return new int[] { row, y };
            }

            int[] location = LocateRow(accessor, IsExportShapeByRender, row, y, height);
            // For a forward walk, a zero left in slot 2 by the accessor makes the result snap to
            // offset 0 of the row after the one it reports.
            if (height > 0 && location[2] == 0)
            {
                return new int[] { location[0] + 1, 0 };
            }
            return new int[] { location[0], location[1] };
        }

        /// <summary>
        /// Fractional-pixel version of the row walk for a shape: the starting offset is resolved
        /// the same way, but the remaining span is rounded up to whole pixels for the accessor and
        /// the excess is taken back out of the returned offset.
        /// </summary>
        internal static double[] GetClientRow(Shape shape, int row, double y, double height)
        {
            IRowHeightAccessor accessor = shape.Worksheet.Cells.Rows.RowHeightAccessor;
            if (y != 0d)
            {
                int rowHeight = accessor.GetRowHeightPixel(row);
                if (height < 0d)
                {
                    if (y >= rowHeight)
                    {
                        y = rowHeight;
                    }
                    y += height;
                    if (y >= 0d)
                    {
                        return new double[] { row, y };
                    }
                    height = y;
                    row--;
                    if (row < 0)
                    {
                        return new double[2];
                    }
                }
                else
                {
                    if (y < rowHeight)
                    {
                        double remaining = rowHeight - y;
                        if (remaining > height)
                        {
                            // Equal to y + height, kept fractional.
                            return new double[] { row, rowHeight - remaining + height };
                        }
                        height -= remaining;
                    }
                    row++;
                }
                y = 0d;
            }

            if (height == 0d)
            {
                return new double[] { row, y };
            }

            // Upward walk: the span's magnitude is rounded up, e.g. -2.3 becomes -3, and the 0.7
            // overshoot is added back to the returned offset.
            if (height < 0d)
            {
                int pixelHeight = -(int)Math.Ceiling(-height);
                int[] upward = LocateRow(accessor, shape.IsExportShapeByRender, row, 0, pixelHeight);
                return new double[] { upward[0], upward[1] - (pixelHeight - height) };
            }

            // Downward walk: 12.4 is rounded up to 13 and 0.6 is subtracted from the returned
            // offset; the snap to the next row's start applies only when the span was already a
            // whole number.
            int roundedHeight = (int)Math.Ceiling(height);
            int[] downward = LocateRow(accessor, shape.IsExportShapeByRender, row, 0, roundedHeight);
            if (downward[2] == 0 && height == roundedHeight)
            {
                return new double[] { downward[0] + 1, 0d };
            }
            return new double[] { downward[0], downward[1] - (roundedHeight - height) };
        }

        /// <summary>
        /// Runs the accessor on a {row, offset, height} array and returns it as the accessor left
        /// it. The render path converts pixels to points and then to twips (points × 20), calls the
        /// twips walk, and converts slots 1 and 2 back to pixels, truncating. Only the pixel path
        /// clamps the row to MaxRowIndex.
        /// </summary>
        private static int[] LocateRow(IRowHeightAccessor accessor, bool byRender, int row, int offset, int height)
        {
            int[] location;
            if (byRender)
            {
                location = new int[] { row, (int)(UtilDrawing.ToPoint((float)offset) * 20f), (int)(UtilDrawing.ToPoint((float)height) * 20f) };
                accessor.GetRowByTwipsHeight(location);
                location[1] = (int)UtilDrawing.ToPixel(location[1] / 20f);
                location[2] = (int)UtilDrawing.ToPixel(location[2] / 20f);
            }
            else
            {
                location = new int[] { row, offset, height };
                accessor.GetRowByPixelHeight(location);
                if (location[0] > MaxRowIndex)
                {
                    location[0] = MaxRowIndex;
                }
            }
            return location;
        }

        /// <summary>
        /// Double-precision wrapper over the accessor's pixel walk for a {row, offset, height}
        /// array, updated in place. The offset's fractional part is moved into the span, the span
        /// is rounded away from zero, and the rounding excess is subtracted from the returned
        /// offset and added to slot 2.
        /// </summary>
        internal static void GetRowByPixelHeight(IRowHeightAccessor accessor, double[] arrRHD)
        {
            int[] pixels = new int[3];
            pixels[0] = (int)arrRHD[0];
            double offset = arrRHD[1];
            // The cast truncates toward zero, so an offset of -1.5 keeps -1 and passes -0.5 into
            // the span.
            int wholeOffset = (int)offset;
            pixels[1] = wholeOffset;

            // Example: offset 4.25 and span 10.5 give a total of 10.75, rounded to 11 with
            // fraction 0.25, so the accessor sees {row, 4, 11}.
            double total = arrRHD[2] + (offset - wholeOffset);
            int roundedTotal = (int)total;
            double fraction;
            if (roundedTotal == total)
            {
                fraction = 0d;
            }
            else
            {
                // Rounding is away from zero: -2.3 becomes -3 with fraction -0.7, which is added
                // back to the offset on the way out.
                if (total < 0d)
                {
                    roundedTotal--;
                }
                else
                {
                    roundedTotal++;
                }
                fraction = roundedTotal - total;
            }
            pixels[2] = roundedTotal;

            accessor.GetRowByPixelHeight(pixels);
            arrRHD[0] = pixels[0];
            arrRHD[1] = pixels[1] - fraction;
            arrRHD[2] = pixels[2] + fraction;
        }

        /// <summary>
        /// Pixel distance from (startRow, top) to (endRow, bottom), where top and bottom are
        /// offsets inside their rows; a reversed row range gives 0.
        /// </summary>
        internal static int GetRowsHeight(Shape shape, int startRow, int top, int endRow, int bottom)
        {
            if (startRow > endRow)
            {
                return 0;
            }

            IRowHeightAccessor accessor = shape.Worksheet.Cells.Rows.RowHeightAccessor;
            int firstHeight = accessor.GetRowHeightPixel(startRow);
            // Single row: the span is clipped to the row's height, and it is 0 when top is at or
            // past the row's end or bottom is not below top.
            if (endRow == startRow)
            {
                if (top < firstHeight)
                {
                    if (bottom > firstHeight)
                    {
                        return firstHeight - top;
                    }
                    if (bottom > top)
                    {
                        return bottom - top;
                    }
                }
                return 0;
            }

            // Several rows: the part of the first row below top, plus bottom clamped to the last
            // row's height, plus every whole row in between. With 20 px rows, row 2 top 5 to row 5
            // bottom 8 gives 15 + 40 + 8 = 63.
            int firstPart = top < firstHeight ? firstHeight - top : 0;
            startRow++;
            int lastHeight = accessor.GetRowHeightPixel(endRow);
            int lastPart = bottom > lastHeight ? lastHeight : bottom;

            if (startRow == endRow)
            {
                return firstPart + lastPart;
            }
            // The render path sums the middle rows in points and truncates the converted pixel
            // total once, instead of asking the accessor for a pixel sum.
            if (shape.IsExportShapeByRender)
            {
                return (int)UtilDrawing.ToPixel(accessor.GetRowHeightPoint(startRow, endRow - 1)) + firstPart + lastPart;
            }
            return accessor.GetRowHeightPixel(startRow, endRow - 1) + firstPart + lastPart;
        }

        /// <summary>
        /// Same measurement with fractional offsets; only the first and last rows contribute
        /// fractions, and the render-path total for the middle rows is not truncated.
        /// </summary>
        internal static double GetRowsHeight(Shape shape, int startRow, double top, int endRow, double bottom)
        {
            if (startRow > endRow)
            {
                return 0d;
            }

            IRowHeightAccessor accessor = shape.Worksheet.Cells.Rows.RowHeightAccessor;
            int firstHeight = accessor.GetRowHeightPixel(startRow);
            if (endRow == startRow)
            {
                if (top < firstHeight)
                {
                    if (bottom > firstHeight)
                    {
                        return firstHeight - top;
                    }
                    if (bottom > top)
                    {
                        return bottom - top;
                    }
                }
                return 0d;
            }

            double firstPart = top >= firstHeight ? 0d : firstHeight - top;
            startRow++;
            int lastHeight = accessor.GetRowHeightPixel(endRow);
            double lastPart = bottom > lastHeight ? lastHeight : bottom;

            if (startRow == endRow)
            {
                return firstPart + lastPart;
            }
            if (shape.IsExportShapeByRender)
            {
                return UtilDrawing.ToPixel(accessor.GetRowHeightPoint(startRow, endRow - 1)) + firstPart + lastPart;
            }
            return accessor.GetRowHeightPixel(startRow, endRow - 1) + firstPart + lastPart;
        }

        /// <summary>
        /// Column counterpart of GetRowsHeight; it has no render branch, so the middle columns are
        /// always summed in pixels.
        /// </summary>
        internal static int GetColumnsWidth(Shape shape, int startColumn, int left, int endColumn, int right)
        {
            if (endColumn < startColumn)
            {
                return 0;
            }

            IColumnWidthAccessor accessor = shape.Worksheet.Cells.ColumnWidthAccessor;
            int firstWidth = accessor.GetColumnWidthPixel(startColumn);
            if (endColumn == startColumn)
            {
                if (left < firstWidth)
                {
                    if (right > firstWidth)
                    {
                        return firstWidth - left;
                    }
                    if (right > left)
                    {
                        return right - left;
                    }
                }
                return 0;
            }

            int firstPart = left < firstWidth ? firstWidth - left : 0;
            startColumn++;
            int lastWidth = accessor.GetColumnWidthPixel(endColumn);
            int lastPart = right > lastWidth ? lastWidth : right;

            if (startColumn == endColumn)
            {
                return firstPart + lastPart;
            }
            return accessor.GetColumnWidthPixel(startColumn, endColumn - 1) + firstPart + lastPart;
        }

        /// <summary>
        /// Fractional version of GetColumnsWidth; the widths of whole columns still come from the
        /// accessor as integers.
        /// </summary>
        internal static double GetColumnsWidth(Shape shape, int startColumn, double left, int endColumn, double right)
        {
            if (endColumn < startColumn)
            {
                return 0d;
            }

            IColumnWidthAccessor accessor = shape.Worksheet.Cells.ColumnWidthAccessor;
            int firstWidth = accessor.GetColumnWidthPixel(startColumn);
            if (endColumn == startColumn)
            {
                if (left < firstWidth)
                {
                    if (right > firstWidth)
                    {
                        return firstWidth - left;
                    }
                    if (right > left)
                    {
                        return right - left;
                    }
                }
                return 0d;
            }

            double firstPart = left >= firstWidth ? 0d : firstWidth - left;
            startColumn++;
            int lastWidth = accessor.GetColumnWidthPixel(endColumn);
            double lastPart = right > lastWidth ? lastWidth : right;

            if (startColumn == endColumn)
            {
                return firstPart + lastPart;
            }
            return accessor.GetColumnWidthPixel(startColumn, endColumn - 1) + firstPart + lastPart;
        }

        /// <summary>
        /// Column counterpart of the integer GetClientRow, with the same handling of the starting
        /// offset and the same snap to the next column. The walk always uses pixel widths, and the
        /// result column is clamped to MaxColumnIndex for either sign of width.
        /// </summary>
        internal static int[] GetClientColumn(Worksheet sheet, int column, int left, int width)
        {
            IColumnWidthAccessor accessor = sheet.Cells.ColumnWidthAccessor;
            if (left != 0)
            {
                int columnWidth = accessor.GetColumnWidthPixel(column);
                if (width < 0)
                {
                    if (left >= columnWidth)
                    {
                        left = columnWidth;
                    }
                    left += width;
                    if (left >= 0)
                    {
                        return new int[] { column, left };
                    }
                    // Leftward overflow past column 0 collapses the result to {0, 0}.
                    width = left;
                    column--;
                    if (column < 0)
                    {
                        return new int[2];
                    }
                }
                else
                {
                    if (left < columnWidth)
                    {
                        int remaining = columnWidth - left;
                        if (remaining > width)
                        {
                            return new int[] { column, left + width };
                        }
                        width -= remaining;
                    }
                    column++;
                }
                left = 0;
            }

            if (width == 0)
            {
                return new int[] { column, left };
            }

            int[] location = new int[] { column, left, width };
            accessor.GetColumnByPixelWidth(location);
            if (location[0] > MaxColumnIndex)
            {
                location[0] = MaxColumnIndex;
            }
            if (width > 0 && location[2] == 0)
            {
                return new int[] { location[0] + 1, 0 };
            }
            return new int[] { location[0], location[1] };
        }

        /// <summary>
        /// Fractional column walk mirroring the double GetClientRow but with no render path. The
        /// rightward branch clamps to MaxColumnIndex and the leftward branch does not.
        /// </summary>
        internal static double[] GetClientColumn(Shape shape, int column, double left, double width)
        {
            IColumnWidthAccessor accessor = shape.Worksheet.Cells.ColumnWidthAccessor;
            if (left != 0d)
            {
                int columnWidth = accessor.GetColumnWidthPixel(column);
                if (width < 0d)
                {
                    if (left >= columnWidth)
                    {
                        left = columnWidth;
                    }
                    left += width;
                    if (left >= 0d)
                    {
                        return new double[] { column, left };
                    }
                    width = left;
                    column--;
                    if (column < 0)
                    {
                        return new double[2];
                    }
                }
                else
                {
                    if (left < columnWidth)
                    {
                        double remaining = columnWidth - left;
                        if (remaining > width)
                        {
                            return new double[] { column, columnWidth - remaining + width };
                        }
                        width -= remaining;
                    }
                    column++;
                }
                left = 0d;
            }

            if (width == 0d)
            {
                return new double[] { column, left };
            }

            if (width < 0d)
            {
                // Same rounding as for rows: -2.3 walks -3 px and adds 0.7 back to the offset.
                int pixelWidth = -(int)Math.Ceiling(-width);
                int[] leftward = new int[] { column, 0, pixelWidth };
                accessor.GetColumnByPixelWidth(leftward);
                return new double[] { leftward[0], leftward[1] - (pixelWidth - width) };
            }

            int roundedWidth = (int)Math.Ceiling(width);
            int[] rightward = new int[] { column, 0, roundedWidth };
            accessor.GetColumnByPixelWidth(rightward);
            if (rightward[0] > MaxColumnIndex)
            {
                rightward[0] = MaxColumnIndex;
            }
            if (rightward[2] == 0 && width == roundedWidth)
            {
                return new double[] { rightward[0] + 1, 0d };
            }
            return new double[] { rightward[0], rightward[1] - (roundedWidth - width) };
        }

        /// <summary>
        /// Converts a pixel offset inside column to the ClientAnchor delta scale: the offset as a
        /// fraction of the column's raw pixel width, times MaxDeltaX, rounded half up and capped at
        /// MaxDeltaX. For example, 16 px in a 64 px column gives a quarter of MaxDeltaX. Widths of
        /// 0 or less, and columns at or past MaxColumnIndex, give 0.
        /// </summary>
        internal static int GetDeltaX(Shape shape, int column, double width)
        {
            if (width <= 0d || column >= MaxColumnIndex)
            {
                return 0;
            }

            double columnWidth = shape.Worksheet.Cells.Columns.GetColumnRawWidthPixel(column);
            // Adding 0.5 before the (int) cast rounds the positive ratio to the nearest whole
            // delta.
            double delta = (int)(width / columnWidth * ClientAnchor.MaxDeltaX + 0.5);
            return (int)(delta > ClientAnchor.MaxDeltaX ? ClientAnchor.MaxDeltaX : delta);
        }

        /// <summary>
        /// Row counterpart of GetDeltaX, using the raw row height; unlike GetDeltaX it puts no
        /// upper limit on the index.
        /// </summary>
        internal static int GetDeltaY(Shape shape, int row, double height)
        {
            if (height <= 0d)
            {
                return 0;
            }

            double rowHeight = shape.Worksheet.Cells.GetRowRawHeightPixels(row);
            double delta = (int)(height / rowHeight * ClientAnchor.MaxDeltaY + 0.5);
            return (int)(delta > ClientAnchor.MaxDeltaY ? ClientAnchor.MaxDeltaY : delta);
        }

        /// <summary>
        /// Inverse of GetDeltaX: a delta at or past MaxDeltaX gives the full column width, and
        /// anything smaller scales linearly. Because GetDeltaX rounds, a width that goes to a delta
        /// and back can differ by up to half a delta step.
        /// </summary>
        internal static double DeltaToWidth(Shape shape, int column, int deltaX)
        {
            if (deltaX <= 0)
            {
                return 0d;
            }

            double columnWidth = shape.Worksheet.Cells.Columns.GetColumnRawWidthPixel(column);
            if (deltaX >= ClientAnchor.MaxDeltaX)
            {
                return columnWidth;
            }
            return deltaX * columnWidth / ClientAnchor.MaxDeltaX;
        }

        /// <summary>
        /// Row counterpart of DeltaToWidth, using the same raw row height as GetDeltaY.
        /// </summary>
        internal static double DeltaToHeight(Shape shape, int row, int deltaY)
        {
            if (deltaY <= 0)
            {
                return 0d;
            }

            double rowHeight = shape.Worksheet.Cells.GetRowRawHeightPixels(row);
            if (deltaY >= ClientAnchor.MaxDeltaY)
            {
                return rowHeight;
            }
            return deltaY * rowHeight / ClientAnchor.MaxDeltaY;
        }
    }
}
