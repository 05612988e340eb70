/// <summary>
/// Screen blend: each color channel becomes s + b - s*b, which for components in 0 to 1 is never
/// darker than either input, and alpha combines as 1 - (1 - sa)(1 - ba). Both overloads compute the
/// same result, one on scalars and one on vectors with alpha in W.
/// </summary>
internal sealed class ScreenBlender : MatrixTransformBase
{
	public override void Blend(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
	{
		// For example 0.5 and 0.5 give 0.75, either input at 1 gives 1, and either at 0 gives the
		// other.
		resultRed = sourceRed + backdropRed - sourceRed * backdropRed;
		resultGreen = sourceGreen + backdropGreen - sourceGreen * backdropGreen;
		resultBlue = sourceBlue + backdropBlue - sourceBlue * backdropBlue;
		resultAlpha = 1f - (1f - sourceAlpha) * (1f - backdropAlpha);
	}

	public override Vector4 Blend(Vector4 source, Vector4 backdrop)
	{
		float sourceAlpha = source.W;
		float backdropAlpha = backdrop.W;
		Vector3 sourceColor = new Vector3(source.X, source.Y, source.Z);
		Vector3 backdropColor = new Vector3(backdrop.X, backdrop.Y, backdrop.Z);
		return new Vector4(sourceColor + backdropColor - sourceColor * backdropColor, 1f - (1f - sourceAlpha) * (1f - backdropAlpha));
	}
}
