/// <summary>
/// Reads one packed ARGB pixel from a row-major buffer covering minX..maxX by minY..maxY, first
/// wrapping any out-of-range coordinate back inside that rectangle. The float overload scales each
/// channel to 0..1 and the int overload returns it as 0..255; both wrap the same way.
/// </summary>
internal sealed class ArgbSampler : ArgbSamplerBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public int get_Kind()
    {
        return 2;
    }

    public void Sample(int x, int y, int minX, int minY, int maxX, int maxY, int width, int[] pixels, out float alpha, out float red, out float green, out float blue)
    {
        // Left of the range wraps in from the right edge: with minX 0, maxX 4 and width 4, x -1
        // becomes 3, and x -5 gives offset 5, 5 % 4 = 1, so 3 again.
        if (x < minX)
        {
            int offset = minX - x;
            x = ((offset > width) ? (maxX - offset % width) : (maxX - offset));
        }

        if (y < minY)
        {
            int height = maxY - minY;
            int offset = minY - y;
            y = ((offset > height) ? (maxY - offset % height) : (maxY - offset));
        }

        // The right-edge checks run after the left-edge ones because a left wrap whose offset is a
        // multiple of width lands exactly on maxX: offset 8 gives 4, which this branch turns into
        // minX.
        if (x >= maxX)
        {
            int offset = x - maxX;
            x = ((offset >= width) ? (minX + offset % width) : (minX + offset));
        }

        if (y >= maxY)
        {
            int height = maxY - minY;
            int offset = y - maxY;
            y = ((offset >= height) ? (minY + offset % height) : (minY + offset));
        }

        // The row stride is maxX - minX, not the width argument.
        int pixel = pixels[x - minX + (y - minY) * (maxX - minX)];
        // The mask drops the sign bits that the arithmetic shift copies in: 0x80FF0000 gives alpha
        // 128/255 (about 0.5), red 1, green 0 and blue 0.
        alpha = (float) (pixel >> 24 & 255) / 255f;
        red = (float) (pixel >> 16 & 255) / 255f;
        green = (float) (pixel >> 8 & 255) / 255f;
        blue = (float) (pixel & 255) / 255f;
    }

    public void Sample(int x, int y, int minX, int minY, int maxX, int maxY, int width, int[] pixels, out int alpha, out int red, out int green, out int blue)
    {
        if (x < minX)
        {
            int offset = minX - x;
            x = ((offset > width) ? (maxX - offset % width) : (maxX - offset));
        }

        if (y < minY)
        {
            int height = maxY - minY;
            int offset = minY - y;
            y = ((offset > height) ? (maxY - offset % height) : (maxY - offset));
        }

        if (x >= maxX)
        {
            int offset = x - maxX;
            x = ((offset >= width) ? (minX + offset % width) : (minX + offset));
        }

        if (y >= maxY)
        {
            int height = maxY - minY;
            int offset = y - maxY;
            y = ((offset >= height) ? (minY + offset % height) : (minY + offset));
        }

        int pixel = pixels[x - minX + (y - minY) * (maxX - minX)];
        alpha = (pixel >> 24 & 255);
        red = (pixel >> 16 & 255);
        green = (pixel >> 8 & 255);
        blue = (pixel & 255);
    }
}
