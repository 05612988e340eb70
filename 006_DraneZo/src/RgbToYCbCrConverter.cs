internal sealed partial class RgbToYCbCrConverter : PixelConverter2

{

    /// <summary>
    /// Fills eight 256-entry tables of 16.16 fixed-point products for the RGB to YCbCr weights; the
    /// 0x0500 table serves as both the Cb blue term and the Cr red term, since both weigh 0.5.
    /// </summary>
    protected override void InitializeTables()

    {

        audf = new int[2048];



        for (int n = 0; n <= 255; n++)

        {

            audf[n] = ToFixed(0.299) * n;

            audf[n + 0x0100] = ToFixed(0.587) * n;

            // Adding 32768, half a unit, in one term rounds Y: for white the weights 19595, 38470
            // and 7471 sum to 65536, so Y = (255·65536 + 32768) >> 16 = 255.
            audf[n + 0x0200] = ToFixed(0.114) * n + 32768;



            audf[n + 0x0300] = -ToFixed(0.16874) * n;

            audf[n + 0x0400] = -ToFixed(0.33126) * n;

            // 128 << 16 centres both chroma channels at 128, and the added 32767 rounds them.
            audf[n + 0x0500] = ToFixed(0.5) * n + (128 << 16) + 32768 - 1;



            audf[n + 0x0600] = -ToFixed(0.41869) * n;

            audf[n + 0x0700] = -ToFixed(0.08131) * n;

        }

    }



    protected override void ConvertRgbBlock(byte[] source, int sourceOffset, int unused, int width, int height, byte[] target, int targetOffset, int targetStride)

    {

        for (int row = 0; row < height; row++)

        {

            // Source rows step by aylt bytes and hold three bytes per pixel in red, green, blue
            // order; each target row starts targetStride bytes after the previous one.
            int sourceIndex = sourceOffset + aylt * row, targetIndex = row * targetStride + targetOffset;

            for (int column = 0; column < width; column++)

            {

                byte red = source[sourceIndex++];

                byte green = source[sourceIndex++];

                byte blue = source[sourceIndex++];

                target[targetIndex] = (byte)((audf[red] + audf[green + 0x0100] + audf[blue + 0x0200]) >> 16); targetIndex++;

                target[targetIndex] = (byte)((audf[red + 0x0300] + audf[green + 0x0400] + audf[blue + 0x0500]) >> 16); targetIndex++;

                target[targetIndex] = (byte)((audf[red + 0x0500] + audf[green + 0x0600] + audf[blue + 0x0700]) >> 16); targetIndex++;

            }

        }

    }



    /// <summary>
    /// Rounds to the nearest 1/65536, so 0.5 becomes 32768.
    /// </summary>
    private static int ToFixed(double value)

    {

        return (int)(value * 65536 + 0.5);

    }

}
