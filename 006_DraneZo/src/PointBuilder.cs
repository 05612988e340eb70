/// <summary>
/// Builds a relative smooth quadratic curve segment from the first two parsed floats.
/// </summary>
internal sealed class PointBuilder : FloatPairOperation
{
	protected override PathSeg CreateSegment()
	{
		return new CurvetoQuadraticSmoothRelSegment(floatValues[0], floatValues[1]);
	}
}
