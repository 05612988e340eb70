/*
 * Samples a color at a float position into an IMatrixBase and reports a size through TryGetSize.
 */
using System.Resources;
using System.Drawing;

internal interface IColorSampler
{
    IMatrixBase Sample(System.Drawing.Color color, IRenderContext2 context, float position);
    bool TryGetSize(out System.Drawing.SizeF size);
}
