/// <summary>
/// Converts three-byte Y, Cb, Cr pixels into four-byte R, G, B, 255 pixels, row by row. Each
/// channel is read from the shared clamp table at clampOffset plus y plus a per-channel term from
/// the CrToRed, CbToGreen, CrToGreen or CbToBlue tables.
/// </summary>
internal sealed class LookupYuvConverter : ColorConverterBase
{
    protected override void ConvertYuvRows(
        byte[] sourceArray,
        int sourceOffset,
        int sourceWidth,
        int targetWidth,
        int targetHeight,
        byte[] targetArray,
        int targetOffset,
        int targetScan)
    {
        var clampOffset = LookupTables.GetClampOffset();
        var clampTable = LookupTables.GetClampTable();
        for(var row = 0; row < targetHeight; row++)
        {
            var source = sourceOffset + SourceStride * row;
            var target = targetOffset + targetScan * row;
            for(var column = 0; column < targetWidth; column++)
            {
                var y = sourceArray[source++];
                var cb = sourceArray[source++];
                var cr = sourceArray[source++];
                targetArray[target++] = clampTable[clampOffset + y + CrToRed[cr]];
                // Green adds a Cb term to a Cr term and passes the sum through ShiftRight by 16
                // before adding it to y.
                targetArray[target++] = clampTable[clampOffset + y + MathHelper.ShiftRight(CbToGreen[cb] + CrToGreen[cr], 16)];
                targetArray[target++] = clampTable[clampOffset + y + CbToBlue[cb]];
                targetArray[target++] = byte.MaxValue;
            }
        }
    }
}
