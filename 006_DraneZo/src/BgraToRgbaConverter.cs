/// <summary>
/// Copies pixels three source bytes at a time into four-byte destination pixels. It reverses the
/// byte order and appends an opaque 255, so source 10,20,30 becomes 30,20,10,255.
/// </summary>
internal sealed class BgraToRgbaConverter : PixelConverter2
{

    protected override void ConvertRows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        for (int k = 0; k < aDstRowsPerRect; k++)
        {
            // Destination rows start aDstDataReserv bytes apart. The source row start moves by
            // aSrcRowStep after each row, counted from the row start rather than from where the
            // pixel loop stopped.
            iResultIndex = k * aDstDataReserv + aDstDataIndex;
            int iRowStart = aSrcDataIndex;
            for (int i = 0; i < aDstPixelsPerRow; i++)
            {
                byte bTempR = aSrcData[iRowStart++];
                byte bTempG = aSrcData[iRowStart++];
                byte bTempB = aSrcData[iRowStart++];

                aDstData[iResultIndex++] = bTempB;
                aDstData[iResultIndex++] = bTempG;
                aDstData[iResultIndex++] = bTempR;
                aDstData[iResultIndex++] = 255;
            }
            aSrcDataIndex += aSrcRowStep;
        }
    }
}
