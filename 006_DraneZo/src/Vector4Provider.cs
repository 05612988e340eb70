/// <summary>
/// Builds a relative smooth cubic segment, passing the third and fourth parsed floats before the
/// first and second.
/// </summary>
internal sealed class Vector4Provider : ParameterizedTypeBase
{
	protected override PathSeg __n8422befc387bcf210241da3d()
	{
		return new CubicSmoothRelSegment(floatValues[2], floatValues[3], floatValues[0], floatValues[1]);
	}
}
