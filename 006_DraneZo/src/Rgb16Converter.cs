/// <summary>
/// Decodes little-endian 16-bit pixels in two layouts into four-byte pixels with opaque alpha. Each
/// field is expanded to 0 to 255 by scaling and rounding.
/// </summary>
internal sealed class Rgb16Converter : RowConverter16
{

    protected override void ConvertRgb555Rows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        for (int k = 0; k < aDstRowsPerRect; k++)
        {
            iResultIndex = k * aDstDataReserv + aDstDataIndex;
            for (int i = 0; i < aDstPixelsPerRow; i++)
            {
                // The source row start is recomputed for every pixel from the row number,
                // aSrcRowStep bytes per row.
                int iRowStart = aSrcDataIndex + aSrcRowStep * k;
                int iIndex = i * 2;
                // The first byte is the low half, so bytes 0x1F,0x7C give 0x7C1F.
                int iColorTemp = (aSrcData[iRowStart + iIndex] | (aSrcData[iRowStart + iIndex + 1] << 8));

                // Each of the three 5-bit fields is scaled by 255/31 with +0.5 rounding, so 31
                // gives 255 and 16 gives 132. Bits 0 to 4 are written first, bits 10 to 14 third,
                // and bit 15 is ignored.
                byte bTempR = (byte)(255.0 / 31 * ((iColorTemp & 0x7C00) >> 10) + 0.5);
                byte bTempG = (byte)(255.0 / 31 * ((iColorTemp & 0x03E0) >> 5) + 0.5);
                byte bTempB = (byte)(255.0 / 31 * (iColorTemp & 0x001F) + 0.5);

                aDstData[iResultIndex++] = bTempB;
                aDstData[iResultIndex++] = bTempG;
                aDstData[iResultIndex++] = bTempR;
                aDstData[iResultIndex++] = 255;
            }
        }
    }

    protected override void ConvertRgb565Rows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        for (int k = 0; k < aDstRowsPerRect; k++)
        {
            iResultIndex = k * aDstDataReserv + aDstDataIndex;
            for (int i = 0; i < aDstPixelsPerRow; i++)
            {
                int iRowStart = aSrcDataIndex + aSrcRowStep * k;
                int iIndex = i * 2;
                int iColorTemp = (aSrcData[iRowStart + iIndex] | (aSrcData[iRowStart + iIndex + 1] << 8));

                // Here the top 5 bits go to the third output byte and the low 5 bits to the first.
                // The middle 6 bits are scaled by 255/63, so 32 gives 130.
                byte bTempR = (byte)(255.0 / 31 * ((iColorTemp & 0xF800) >> 11) + 0.5);
                byte bTempG = (byte)(255.0 / 63 * ((iColorTemp & 0x07E0) >> 5) + 0.5);
                byte bTempB = (byte)(255.0 / 31 * (iColorTemp & 0x001F) + 0.5);

                aDstData[iResultIndex++] = bTempB;
                aDstData[iResultIndex++] = bTempG;
                aDstData[iResultIndex++] = bTempR;
                aDstData[iResultIndex++] = 255;
            }
        }
    }
}
