/*
 * Computes a difference blend of two colours with alpha. Each channel's colour is first multiplied
 * by its own alpha, and the result stays in that alpha-multiplied form. The scalar overload and
 * the Vector4 overload apply the same formula.
 */
using System;

internal sealed class DifferenceBlend
	: MatrixTransformBase
{
	public override void __n7102807eefa71fabad004834(float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, out float red, out float green, out float blue, out float alpha)
	{
		float alphaB = backdropAlpha;
		float alphaS = sourceAlpha;
		// The arguments are already alpha-multiplied, and each side of Min is scaled by the other
		// layer's alpha. For example, with both alphas at 1, backdrop 1 and source 0.25 give 1 +
		// 0.25 - 2*0.25 = 0.75.
		Func<float, float, float> func = (float backdrop, float source) => backdrop + source - 2f * Math.Min(backdrop * alphaS, source * alphaB);
		red = func(backdropRed * alphaB, sourceRed * alphaS);
		green = func(backdropGreen * alphaB, sourceGreen * alphaS);
		blue = func(backdropBlue * alphaB, sourceBlue * alphaS);
		// Union of the two coverages, so 0.5 and 0.5 give 0.75, and an opaque layer always gives
		// 1.
		alpha = alphaB + alphaS - alphaB * alphaS;
	}

	public override Vector4 __n7102807eefa71fabad004834(Vector4 backdrop, Vector4 source)
	{
		float backdropAlpha = backdrop.W;
		float sourceAlpha = source.W;
		// Colour channels are multiplied by alpha here and are never divided back out.
		Vector3 backdropColor = new Vector3(backdrop.gzol, backdrop.Y, backdrop.gzon) * backdropAlpha;
		Vector3 sourceColor = new Vector3(source.gzol, source.Y, source.gzon) * sourceAlpha;
		Vector4 result = default(Vector4);
		// Each component uses the same formula as the scalar overload, applied per component.
		result.gzol = (backdropColor + sourceColor - Vector3.Min(backdropColor * sourceAlpha, sourceColor * backdropAlpha) * 2f).gzol;
		result.Y = (backdropColor + sourceColor - Vector3.Min(backdropColor * sourceAlpha, sourceColor * backdropAlpha) * 2f).Y;
		result.gzon = (backdropColor + sourceColor - Vector3.Min(backdropColor * sourceAlpha, sourceColor * backdropAlpha) * 2f).gzon;
		result.W = backdropAlpha + sourceAlpha - backdropAlpha * sourceAlpha;
		return result;
	}
}
