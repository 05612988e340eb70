/*
 * Fills an output block by reading four colour components per pixel from another named source
 * through the render context and mapping them with a stored float matrix. OnProcessed resolves
 * that source for the same bounds, applies this filter's gamma setting, then walks every pixel,
 * checking cancellation once per outer iteration.
 */
using System.Threading;

#pragma warning disable CS9113 // Параметр не прочитан.

internal sealed class ColorMatrixFilter : ColorSpace6
{
    private readonly float[][] matrix;

    private string sourceName;

    internal ColorMatrixFilter(
        string redirectName,
        string systemName,
        float[][] colorValues,
        bool isNegative)
        : base(systemName, isNegative)
        => (sourceName, matrix) = (redirectName, colorValues);

    protected override void OnProcessed(
        RenderContext generator,
        Bounds4 coordinates,
        PixelBuffer blockProcessor,
        CancellationToken token)
    {
        var sourceReader = generator.Resolve(GetIndex(), coordinates, sourceName, token);
        sourceReader.SetSrgbCurve(GetUseGamma());

        for (var row = coordinates.Left(); row < coordinates.Right(); row++)
        {
            token.ThrowIfCancellationRequested();
            for (var col = coordinates.Top(); col < coordinates.Bottom(); col++)
            {
                sourceReader.GetColorComponents(row, col, out var c, out var m, out var y, out var k);
                // The four components plus a constant 1f go with the matrix to MatrixMath.avvf;
                // only the first four results are written out.
                var input = new[] { c, m, y, k, 1f };
                var rgb = MatrixMath.avvf(matrix, input);
                blockProcessor.SetPixel(row, col, rgb[0], rgb[1], rgb[2], rgb[3]);
            }
        }
    }
}
