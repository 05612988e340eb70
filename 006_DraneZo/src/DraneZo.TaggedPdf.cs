/*
 * Fills a target region pixel by pixel from a source image fetched through the provider, tiling
 * the source when the region reaches past its edges. Coordinates outside the source bounds wrap
 * with a modulo of gvyt() or gvyv(), so the source repeats in both directions. Four float channels
 * are copied per pixel, and cancellation is checked once per column.
 */
using System.Threading;

/// <summary>
/// Resamples an image region, wrapping coordinates that fall outside the source bounds.
/// </summary>
internal sealed class ImageResampler : jkw
{
    private string type;

    internal ImageResampler(string type, string name, bool split) : base(name, false)
    {
        this.type = type;
    }

    protected override void Resample(hsf provider, aart bounds, alk target, CancellationToken cancellationToken)
    {
        alk source = provider.ccur(crtm(), bounds, type, cancellationToken);

        aart sourceBounds;
        // Bounds come from faji() when the source is a uda; otherwise they are built from the
        // source's alay, alaz, albc and albd values.
        sourceBounds = source is uda ? ((uda)source).faji() : new aart(source.alay(), source.alaz(), source.albc(), source.albd());

        for (int x = bounds.gvyp(); x < bounds.gvyl(); x++)
        {
            cancellationToken.ThrowIfCancellationRequested();

            for (int y = bounds.gvyq(); y < bounds.gvym(); y++)
            {
                int sourceX = x;

                if (x < sourceBounds.gvyp())
                {
                    // With gvyp 0, gvyl 10 and gvyt 10, x = -1 maps to 9 and x = -10 maps to 0,
                    // counting back from the right edge; the branch below maps x = 12 to 2.
                    sourceX = sourceBounds.gvyl() - 1 - (sourceBounds.gvyp() - x - 1) % sourceBounds.gvyt();
                }
                else if (x >= sourceBounds.gvyl())
                {
                    sourceX = sourceBounds.gvyp() + (x - sourceBounds.gvyl()) % sourceBounds.gvyt();
                }

                int sourceY = y;

                if (y < sourceBounds.gvyq())
                {
                    sourceY = sourceBounds.gvym() - 1 - (sourceBounds.gvyq() - y - 1) % sourceBounds.gvyv();
                }
                else if (y >= sourceBounds.gvym())
                {
                    sourceY = sourceBounds.gvyq() + (y - sourceBounds.gvym()) % sourceBounds.gvyv();
                }
                source.albp(sourceX, sourceY, out float first, out float second, out float third, out float fourth);
                target.albq(x, y, first, second, third, fourth);
            }
        }
    }
}
