/// <summary>
/// Creates a smooth quadratic curve segment from the two parsed values.
/// </summary>
internal sealed class PointFactory : FloatPairOperation
{
    protected override PathSeg __n8422befc387bcf210241da3d()
    {
        // Uses the first two parsed values as the end point's coordinates.
        return new PathSegCurvetoQuadraticSmoothAbs(floatValues[0], floatValues[1]);
    }
}
