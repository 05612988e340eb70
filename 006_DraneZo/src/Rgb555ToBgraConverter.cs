/// <summary>
/// Decodes little-endian 5-5-5 pixels into four-byte pixels with opaque alpha. Unlike
/// Rgb16Converter, bits 10 to 14 are written first and bits 0 to 4 third.
/// </summary>
internal sealed class Rgb555ToBgraConverter : PixelConverter2
{

    protected override void ConvertRows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        for (int k = 0; k < aDstRowsPerRect; k++)
        {
            iResultIndex = k * aDstDataReserv + aDstDataIndex;
            // Source rows sit aSrcRowStep bytes apart, counted from aSrcDataIndex.
            int iRowStart = aSrcDataIndex + aSrcRowStep * k;
            for (int i = 0; i < aDstPixelsPerRow; i++)
            {
                int iIndex = i * 2;
                // Low byte first: bytes 0x1F,0x00 give 0x001F, so the pixel becomes 0,0,255,255.
                // Each 5-bit field is scaled by 255/31 and rounded.
                int iColorTemp = (aSrcData[iRowStart + iIndex] | (aSrcData[iRowStart + iIndex + 1] << 8));

                byte bTempR = (byte)(255.0 / 31 * ((iColorTemp & 0x7C00) >> 10) + 0.5);
                byte bTempG = (byte)(255.0 / 31 * ((iColorTemp & 0x03E0) >> 5) + 0.5);
                byte bTempB = (byte)(255.0 / 31 * (iColorTemp & 0x001F) + 0.5);

                aDstData[iResultIndex++] = bTempR;
                aDstData[iResultIndex++] = bTempG;
                aDstData[iResultIndex++] = bTempB;
                aDstData[iResultIndex++] = 255;
            }
        }
    }
}
