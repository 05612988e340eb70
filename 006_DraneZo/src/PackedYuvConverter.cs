/// <summary>
/// Converts Y, Cb, Cr samples into four-byte B, G, R, 255 pixels using the shared clamp table and
/// per-component lookup tables. One overload reads interleaved three-byte samples, and the other
/// reads three separate planes over a tile's column range. Both write the target contiguously from
/// index 0.
/// </summary>
internal sealed class PackedYuvConverter : ColorConverterBase
{
    protected override void ConvertPackedYuvRows(
        byte[] sourceArray,
        int sourceOffset,
        int sourceWidth,
        int targetWidth,
        int targetHeight,
        byte[] targetArray,
        int targetOffset,
        int targetScan)
    {
        var target = 0;
        var clampOffset = LookupTables.GetClampOffset();
        // Covers the whole source array three bytes at a time and fills the target from index 0,
        // so the target needs four bytes for every three source bytes.
        for(var i = 0; i < sourceArray.Length; i += 3)
        {
            var y = sourceArray[i];
            var cb = sourceArray[i + 1];
            var cr = sourceArray[i + 2];
            var baseIndex = clampOffset + y;
            var clampTable = LookupTables.GetClampTable();
            targetArray[target++] = clampTable[baseIndex + CbToBlue[cb]];
            targetArray[target++] = clampTable[baseIndex + ((CbToGreen[cb] + CrToGreen[cr]) >> 16)];
            targetArray[target++] = clampTable[baseIndex + CrToRed[cr]];
            targetArray[target++] = byte.MaxValue;
        }
    }

    protected override void ConvertPackedYuvRows(
        CmykTile tile,
        byte[][] planes,
        int sourceOffset,
        int width,
        int height,
        int rowCount,
        byte[] targetArray,
        int targetOffset,
        int targetScan,
        int sourceStride)
    {
        var target = 0;
        // rowSkip moves sourceIndex from the end of one tile row to the start of the next. With a
        // stride of 100 and a tile 40 wide, 40 steps plus 60 skipped bytes land on the same column
        // one row down. This holds when EndX minus StartX equals GetWidth().
        var rowSkip = sourceStride - tile.GetWidth();
        var sourceIndex = sourceOffset + tile.GetStartX();
        var clampOffset = LookupTables.GetClampOffset();
        var clampTable = LookupTables.GetClampTable();
        var yPlane = planes[0];
        var cbPlane = planes[1];
        var crPlane = planes[2];
        for(var row = 0; row < rowCount; row++)
        {
            for(var column = tile.GetStartX(); column < tile.GetEndX(); column++)
            {
                var y = yPlane[sourceIndex];
                var cb = cbPlane[sourceIndex];
                var cr = crPlane[sourceIndex];
                var baseIndex = clampOffset + y;
                targetArray[target++] = clampTable[baseIndex + CbToBlue[cb]];
                targetArray[target++] = clampTable[baseIndex + ((CbToGreen[cb] + CrToGreen[cr]) >> 16)];
                targetArray[target++] = clampTable[baseIndex + CrToRed[cr]];
                targetArray[target++] = byte.MaxValue;
                sourceIndex++;
            }
            sourceIndex += rowSkip;
        }
    }
}
