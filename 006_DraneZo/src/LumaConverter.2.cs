/// <summary>
/// Turns three-byte source pixels into two-byte gray-plus-alpha pixels. A weighted sum puts 0.2126
/// on the third byte, 0.7152 on the second and 0.0722 on the first, then 255 is appended.
/// </summary>
internal sealed class LumaConverter : PixelConverter2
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
                // The cast truncates, so source 0,0,255 gives 54 (from 54.21).
                aDstData[iResultIndex++] = (byte)(0.2126 * bTempB + 0.7152 * bTempG + 0.0722 * bTempR);
                aDstData[iResultIndex++] = 255;
            }
            aSrcDataIndex += aSrcRowStep;
        }
    }
}
