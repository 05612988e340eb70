/// <summary>
/// Reads one pixel from a row-major array covering bounds, whose stride is the bounds width. The
/// mode decides what happens to coordinates outside bounds. Mode 1 clamps them to the nearest edge
/// pixel, mode 2 wraps them to the opposite side, and any other mode returns 0.
/// </summary>
internal static class EdgeModeSampler
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static int SampleWithEdgeMode(int x, int y, global::System.Drawing.Rectangle bounds, int[] pixels, int edgeMode)
    {
        int left = bounds.Left;
        int top = bounds.Top;
        int right = bounds.Right;
        int bottom = bounds.Bottom;
        int width = bounds.Width;
        switch (edgeMode)
        {
            case 1:
                if (x < left)
                {
                    x = left;
                }
                else if (x >= right)
                {
                    x = right - 1;
                }

                if (y < top)
                {
                    y = top;
                }
                else if (y >= bottom)
                {
                    y = bottom - 1;
                }

                return pixels[(x - left) + ((y - top) * width)];
            case 2:
                if (x < left)
                {
                    int offset = left - x;
                    // Example with left 0 and width 10: x = -3 gives offset 3, so x = 7. x = -13
                    // gives offset 13, which exceeds the width, so x = 10 - 3 = 7.
                    x = offset > width ? right - (offset % width) : right - offset;
                }

                if (y < top)
                {
                    int height = bottom - top;
                    int offset = top - y;
                    y = offset > height ? bottom - (offset % height) : bottom - offset;
                }

                if (x >= right)
                {
                    int offset = x - right;
                    // Example with left 0 and width 10: x = 12 gives offset 2 and x = 2, while x =
                    // 10 gives offset 0 and maps to 0.
                    x = offset >= width ? left + (offset % width) : left + offset;
                }

                if (y >= bottom)
                {
                    int height = bottom - top;
                    int offset = y - bottom;
                    y = offset >= height ? top + (offset % height) : top + offset;
                }

                return pixels[(x - left) + ((y - top) * width)];
            default:
                if ((x < left) || (y < top) || (x >= right) || (y >= bottom))
                {
                    return 0;
                }

                return pixels[(x - left) + ((y - top) * width)];
        }
    }
}
