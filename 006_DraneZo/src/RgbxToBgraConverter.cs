/// <summary>
/// Turns four-byte source pixels into three-byte pixels. The fourth source byte is skipped and the
/// first three are written in reverse, so 1,2,3,9 becomes 3,2,1.
/// </summary>
internal sealed class RgbxToBgraConverter : PixelConverter2
{

    protected override void ConvertRows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        for (int k = 0; k < aDstRowsPerRect; k++)
        {
            iResultIndex = k * aDstDataReserv + aDstDataIndex;
            int iRowStart = aSrcDataIndex;
            for (int i = 0; i < aDstPixelsPerRow; i++)
            {
                byte bTempR = aSrcData[iRowStart++];
                byte bTempG = aSrcData[iRowStart++];
                byte bTempB = aSrcData[iRowStart++];
                iRowStart++;

                aDstData[iResultIndex++] = bTempB;
                aDstData[iResultIndex++] = bTempG;
                aDstData[iResultIndex++] = bTempR;
            }
            // The next row starts aSrcRowStep bytes after this row's start, not where the pixel
            // loop stopped.
            aSrcDataIndex += aSrcRowStep;
        }
    }
}
