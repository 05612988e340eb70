/// <summary>
/// Expands two-byte source pixels into four-byte gray pixels. The first source byte is copied into
/// three channels and 255 is appended, so bytes 128,7 become 128,128,128,255.
/// </summary>
internal sealed class GrayscaleConverter2 : PixelConverter2
{
    protected override void ConvertRows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        // The source row start moves by aSrcRowStep in the loop header, after each destination
        // row.
        for (int k = 0; k < aDstRowsPerRect; k++, aSrcDataIndex += aSrcRowStep)
        {
            iResultIndex = k * aDstDataReserv + aDstDataIndex;
            int iRowStart = aSrcDataIndex;
            for (int i = 0; i < aDstPixelsPerRow; i++, iRowStart += 2)
            {
                byte bInt = aSrcData[iRowStart];
                aDstData[iResultIndex++] = bInt;
                aDstData[iResultIndex++] = bInt;
                aDstData[iResultIndex++] = bInt;
                aDstData[iResultIndex++] = 255;
            }
        }
    }
}
