/*
 * Adds source and backdrop colors, each first multiplied by its own alpha, and keeps the backdrop
 * alpha as the result; both overloads share this math, and nothing clamps the sums, so channels
 * can go above 1.
 */
using System;
using System.Numerics;

internal sealed class AdditiveBlend : TransformBase
{
	public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
	{
		Func<float, float, float> add = (first, second) => first + second;
		// Example: source red 0.5 at alpha 0.5 gives 0.25, backdrop red 0.8 at alpha 1 gives 0.8,
		// so red is 1.05.
		red = add(sourceRed * sourceAlpha, backdropRed * backdropAlpha);
		green = add(sourceGreen * sourceAlpha, backdropGreen * backdropAlpha);
		blue = add(sourceBlue * sourceAlpha, backdropBlue * backdropAlpha);
		alpha = backdropAlpha;
	}

	public override Vector4 Transform(Vector4 source, Vector4 backdrop)
	{
		float sourceAlpha = source.W;
		float backdropAlpha = backdrop.W;
		Vector3 sourceColor = new Vector3(source.X, source.Y, source.Z) * sourceAlpha;
		Vector3 backdropColor = new Vector3(backdrop.X, backdrop.Y, backdrop.Z) * backdropAlpha;
		return new Vector4(sourceColor + backdropColor, backdropAlpha);
	}
}
