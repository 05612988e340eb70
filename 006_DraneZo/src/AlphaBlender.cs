/*
 * Mixes a source color toward a blend color by the blend alpha, then scales the result by the
 * source alpha. Both overloads give the same values: one works per channel, the other on Vector4.
 */
using System.Numerics;

internal sealed class AlphaBlender : TransformBase
{
	public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float blendRed, float blendGreen, float blendBlue, float blendAlpha, out float red, out float green, out float blue, out float alpha)
	{
		red = sourceAlpha * sourceRed * (1f - blendAlpha) + blendAlpha * blendRed * sourceAlpha;
		green = sourceAlpha * sourceGreen * (1f - blendAlpha) + blendAlpha * blendGreen * sourceAlpha;
		blue = sourceAlpha * sourceBlue * (1f - blendAlpha) + blendAlpha * blendBlue * sourceAlpha;
		// The two terms add up to sourceAlpha, so the output alpha always equals the source alpha.
		// Example: source red 1 with alpha 0.5, blended with red 0 at alpha 0.25, gives 0.5·1·0.75
		// + 0 = 0.375.
		alpha = sourceAlpha * (1f - blendAlpha) + blendAlpha * sourceAlpha;
	}

	public override Vector4 Transform(Vector4 source, Vector4 blend)
	{
		float sourceAlpha = source.W;
		float blendAlpha = blend.W;
		Vector3 sourcePart = new Vector3(source.X, source.Y, source.Z) * (sourceAlpha * (1f - blendAlpha));
		Vector3 blendPart = new Vector3(blend.X, blend.Y, blend.Z) * (sourceAlpha * blendAlpha);
		return new Vector4(sourcePart + blendPart, sourceAlpha * (1f - blendAlpha) + blendAlpha * sourceAlpha);
	}
}
