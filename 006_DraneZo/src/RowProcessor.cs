/*
 * Composes a rectangular region of a 4-byte-per-pixel bitmap row by row. Only pixels whose fourth
 * byte is nonzero are processed. Each such pixel takes its data from the visible layer found at
 * that position, is composed into the scan line, and is written back. Each row then gets a mask
 * step.
 */
using System;

/// <summary>
/// Composes the visible layer pixels of a region row by row.
/// </summary>
internal sealed class RowProcessor : LayerCompositor2
{
    public override void ProcessRegion(int firstRow, int lastRow, int firstColumn, int lastColumn)
    {
        // Both row and column bounds are inclusive.
        for (int row = firstRow; row <= lastRow; row++)
        {
            Span<byte> line = LayerCompositor.GetScanLineSpan(bitmapData, row);
            bool anyVisible = false;
            for (int column = firstColumn; column <= lastColumn; column++)
            {
                int offset = column * 4;
                // A zero fourth byte skips the pixel entirely.
                if (line[offset + 3] != 0)
                {
                    anyVisible = true;
                    LayerCompositor.LayerBitmapLock layer;
                    bool isTopLayer;
                    FindVisibleLayer(column, row, out layer, out isTopLayer);
                    layer.SetRowIndex(row);
                    ComposePixel(offset, layer, isTopLayer, offset, line);
                    WritePixels(offset, row);
                }
            }

            // The mask step is told whether any pixel in the row was composed. It runs even when
            // none was.
            ApplyMask(anyVisible, row);
        }
    }
}
