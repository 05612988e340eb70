/// <summary>
/// Runs a color matrix over every pixel in the tile bounds. It reads four channels from the named
/// input surface, passes them with a trailing 1 through the matrix helper, and writes the first
/// four results to the output surface.
/// </summary>
internal sealed class ColorMatrixFilter : ImageFilterBase
{
    internal ColorMatrixFilter(string a, string b, float[][] c, bool d)
        : base(b, d)
    {
        inputName = a;
        matrix = c;
    }

    protected override void ProcessTiles(RenderContext6 a, Dimensions2 b, ImageSurface c, System.Threading.CancellationToken d)
    {
        ImageSurface source = a.fsew(cubn(), b, inputName, d);
        source.cuas(cubl());
        // The outer loop runs over the first coordinate, so cancellation is checked once per
        // column, not once per pixel.
        for (int i = b.catb(); i < b.casx(); i++)
        {
            d.ThrowIfCancellationRequested();
            for (int j = b.catc(); j < b.casy(); j++)
            {
                float num;
                float num2;
                float num3;
                float num4;
                source.cubb(i, j, out num, out num2, out num3, out num4);
                // The input vector has five entries, so a five-wide matrix row can add a constant
                // term to each channel.
                float[] array = vbg.flrh(matrix, new float[]
                {
                    num,
                    num2,
                    num3,
                    num4,
                    1f
                });
                // Only four of the computed values are used; any further entries are dropped.
                c.cubc(i, j, array[0], array[1], array[2], array[3]);
            }
        }
    }

    private readonly float[][] matrix;

    private string inputName;
}
