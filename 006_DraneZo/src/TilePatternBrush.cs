/*
 * Fills a destination region by sampling a source buffer resolved from the render context.
 * Coordinates outside the source bounds wrap around, so the source repeats like a tile.
 */
using System.Threading;

internal sealed class TilePatternBrush : ColorSpace6
{
    private string replacement;

    internal TilePatternBrush(string newValue, string pattern, bool caseInsensitive) : base(pattern, false)
    {
        replacement = newValue;
    }

    protected override void OnProcessed(RenderContext source, Bounds4 start, PixelBuffer destination, CancellationToken cancellationToken)
    {
        PixelBuffer interpolator = source.Resolve(GetIndex(), start, replacement,
            cancellationToken);

        // A ContentBinding2 supplies its own target bounds; any other buffer uses its full extent.
        Bounds4 sourceStart =
            interpolator is ContentBinding2
            ? ((ContentBinding2)interpolator).GetTarget()
            : new Bounds4(interpolator.GetLeft(), interpolator.GetTop(),
                interpolator.GetWidth(), interpolator.GetHeight());

        for (int y = start.Left(); y < start.Right(); y++)
        {
            // If requested to cancel...
            cancellationToken.ThrowIfCancellationRequested();

            for (int x = start.Top(); x < start.Bottom(); x++)
            {
                // Wrap the coordinates into the tile.
                int indexY = y;

                // y wraps within the source's Left to Right span with period Width. For Left 10,
                // Right 14 and Width 4, y = 8 maps to 12 and y = 15 maps to 11.
                if (y < sourceStart.Left()) indexY = sourceStart.Right() - 1 - (sourceStart.Left() - y - 1) % sourceStart.Width();
                else if (y >= sourceStart.Right()) indexY = sourceStart.Left() + (y - sourceStart.Right()) % sourceStart.Width();

                int indexX = x;

                // x wraps the same way within Top to Bottom, with period Height.
                if (x < sourceStart.Top()) indexX = sourceStart.Bottom() - 1 - (sourceStart.Top() - x - 1) % sourceStart.Height();
                else if (x >= sourceStart.Bottom()) indexX = sourceStart.Top() + (x - sourceStart.Bottom()) % sourceStart.Height();

                interpolator.GetColorComponents(indexY, indexX, out float avg, out float avgMin, out float avgMax,
                    out float alpha);

                destination.SetPixel(y, x, avg, avgMin, avgMax, alpha);
            }
        }
    }
}
