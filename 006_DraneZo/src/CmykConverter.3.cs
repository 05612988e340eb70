using System;

/// <summary>
/// Turns four-byte source pixels into three-byte destination pixels. Each channel is inverted
/// twice, so every output byte is a source byte times the fourth byte, divided by 255.
/// </summary>
internal sealed class CmykConverter : PixelConverter2
{

    protected override void ConvertRows(byte[] aSrcData, int aSrcDataIndex, int aSrcPixelsPerRow, int aDstPixelsPerRow, int aDstRowsPerRect, byte[] aDstData, int aDstDataIndex, int aDstDataReserv)
    {
        int iResultIndex;
        int iRowStart = aSrcDataIndex;

        for (int k = 0; k < aDstRowsPerRect; k++)
        {
            iResultIndex = k * aDstDataReserv + aDstDataIndex;

            int CurrentIndex = iRowStart;
            for (int i = 0; i < aDstPixelsPerRow; i++)
            {
                double c = 1 - (aSrcData[CurrentIndex++] / 255.0);
                double m = 1 - (aSrcData[CurrentIndex++] / 255.0);
                double y = 1 - (aSrcData[CurrentIndex++] / 255.0);
                double k2 = 1 - (aSrcData[CurrentIndex++] / 255.0);
                // Outputs take the third, second and first source bytes, in that order. Source
                // 255,128,0,255 gives 0,128,255, and 128 with a fourth byte of 200 gives 100 after
                // truncation. Clamping keeps the cast within 0 to 255.
                aDstData[iResultIndex++] = (byte)Math.Max(0, Math.Min(255, 255 * (1 - y) * (1 - k2)));
                aDstData[iResultIndex++] = (byte)Math.Max(0, Math.Min(255, 255 * (1 - m) * (1 - k2)));
                aDstData[iResultIndex++] = (byte)Math.Max(0, Math.Min(255, 255 * (1 - c) * (1 - k2)));
            }
            iRowStart += aSrcRowStep;
        }
    }
}
