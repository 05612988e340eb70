/*
 * Builds a 64-entry bit array from a raster image. The image is reduced to 32 by 32 grayscale and
 * multiplied on both sides by the shared static matrix pair. The 8 by 8 block at rows and columns
 * 1 to 8 is then thresholded against its own mean.
 */
using SelneNo;

internal sealed partial class ImageHash
{
    private static readonly double[,] dctMatrix;
    private static readonly double[,] dctMatrixTransposed;
    private readonly byte[] hashBits;

    static ImageHash()
    {
        // Both matrices are built once per process and shared by all instances; the second is
        // derived from the first.
        dctMatrix = bqu();
        dctMatrixTransposed = bqu(dctMatrix);
    }

    public ImageHash(RasterImage image)
    {
        image.Resize(32, 32, ResizeType.BilinearResample);
        image.Grayscale();
        Color[] pixels = image.LoadPixels(image.Bounds);
        double[,] matrix = new double[32, 32];
        for (int i = 0; i < pixels.Length; i++)
        {
            // Pixels are read in row-major order, so i = 33 lands at row 1, column 1. Only the red
            // channel is read, and it is scaled from 0..255 to 0..1.
            matrix[i / 32, i % 32] = pixels[i].R / 255d;
        }
        matrix = bqu(bqu(dctMatrix, matrix), dctMatrixTransposed);
        double sum = 0d;
        // Row 0 and column 0 are skipped, so the block covers rows and columns 1 through 8.
        for (int row = 1; row <= 8; row++)
        {
            for (int column = 1; column <= 8; column++)
            {
                sum += matrix[row, column];
            }
        }
        double average = sum / 64d;
        hashBits = new byte[64];
        int index = 0;
        for (int row = 1; row <= 8; row++)
        {
            for (int column = 1; column <= 8; column++)
            {
                // Each entry is 1 if its coefficient is strictly above the block mean, otherwise
                // 0. The index is (row-1)*8 + (column-1), so row 2, column 3 becomes entry 10.
                hashBits[index] = (byte)(matrix[row, column] > average ? 1 : 0);
                index++;
            }
        }
    }
}
