/// <summary>
/// Converts 4-channel pixels to three output bytes through bygq, from either interleaved or planar
/// input. Each source byte v becomes (255 - v) / 255, and each result x is stored as (byte)(x ×
/// 255), truncated, so 0.5 gives 127. If exyx reports ghu.Bgr, the three results are written in
/// reverse order. The interleaved method steps pixels by exzf.dfyc() in the source and exyx.dfyc()
/// in the output. The planar method reads all four planes at one index over region columns cgcd()
/// up to, but not including, cgch(), and always writes three packed bytes per pixel.
/// </summary>
internal sealed class IccCmykConverter : CachedColorTransform
{
    protected override void ConvertIccRows(byte[] data, int srcOffset, int width, int columns, int rows, byte[] result, int destOffset, int destPixelStep)
    {
        double[] array = new double[4];
        double[] array2 = new double[3];
        int destPixelToSkip;
        int barrierOffset;

        int num = exzf.dfyc();
        int num2 = exyx.dfyc();
        int sourcePixelToSkip = srcOffset;
        int resultPixelToSkip = destOffset;
        bool flag = exyx.dfya() == ghu.Bgr;
        for (int i = 0; i < rows; i++) {
            barrierOffset = sourcePixelToSkip;
            destPixelToSkip = resultPixelToSkip;
            for (int j = 0; j < columns; j++) {
                array[0] = (255 - data[barrierOffset]) / 255.0;
                array[1] = (255 - data[barrierOffset + 1]) / 255.0;
                array[2] = (255 - data[barrierOffset + 2]) / 255.0;
                array[3] = (255 - data[barrierOffset + 3]) / 255.0;
                bygq(array, array2);
                if (flag) {
                    result[destPixelToSkip] = (byte)(array2[2] * 255.0);
                    result[destPixelToSkip + 1] = (byte)(array2[1] * 255.0);
                    result[destPixelToSkip + 2] = (byte)(array2[0] * 255.0);
                } else {
                    result[destPixelToSkip] = (byte)(array2[0] * 255.0);
                    result[destPixelToSkip + 1] = (byte)(array2[1] * 255.0);
                    result[destPixelToSkip + 2] = (byte)(array2[2] * 255.0);
                }

                barrierOffset += num;
                destPixelToSkip += num2;
            }

            sourcePixelToSkip += exzd;
            resultPixelToSkip += destPixelStep;
        }
    }

    protected override void ConvertIccPlanarRows(PixelRegion region, byte[][] data, int srcOffset, int width, int height, int rows, byte[] result, int destOffset, int destRowStep, int sourceRowStep)
    {
        double[] array = new double[4];
        double[] array2 = new double[3];
        int sourcePixelToSkip = srcOffset;
        int resultPixelToSkip = destOffset;
        int i;
        int j;
        int num;

        bool flag = exyx.dfya() == ghu.Bgr;
        for (i = 0; i < rows; i++) {
            num = resultPixelToSkip;
            for (j = region.cgcd(); j < region.cgch(); j++) {
                int num2 = sourcePixelToSkip + j;
                array[0] = (255 - data[0][num2]) / 255.0;
                array[1] = (255 - data[1][num2]) / 255.0;
                array[2] = (255 - data[2][num2]) / 255.0;
                array[3] = (255 - data[3][num2]) / 255.0;
                bygq(array, array2);
                if (flag) {
                    result[num++] = (byte)(array2[2] * 255.0);
                    result[num++] = (byte)(array2[1] * 255.0);
                    result[num++] = (byte)(array2[0] * 255.0);
                } else {
                    result[num++] = (byte)(array2[0] * 255.0);
                    result[num++] = (byte)(array2[1] * 255.0);
                    result[num++] = (byte)(array2[2] * 255.0);
                }
            }

            sourcePixelToSkip += sourceRowStep;
            resultPixelToSkip += destRowStep;
        }
    }
}
