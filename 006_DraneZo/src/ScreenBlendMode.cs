/*
 * Both overloads premultiply each color by its own alpha and combine the channels as s + d −
 * 2·min(s·αd, d·αs). The output alpha is αs + αd − αs·αd. With both alphas at 1, r1 0.8 and r2 0.3
 * give 0.8 + 0.3 − 2·0.3 = 0.5, and alphas of 0.5 and 0.5 give 0.75.
 */
using System;
using System.Numerics;

internal sealed class ScreenBlendMode : TransformBase
{
	public override void Transform(float r1, float g1, float b1, float alpha1, float r2, float g2, float b2, float alpha2, out float r, out float g, out float b, out float alpha)
	{
		// ScaledScreen carries both alphas so that Combine can weigh each premultiplied channel by
		// the other layer's alpha.
		var screen = new ScaledScreen();
		screen.secondScale = alpha2;
		screen.firstScale = alpha1;
		Func<float, float, float> combine = screen.Combine;
		r = combine(r1 * screen.firstScale, r2 * screen.secondScale);
		g = combine(g1 * screen.firstScale, g2 * screen.secondScale);
		b = combine(b1 * screen.firstScale, b2 * screen.secondScale);
		alpha = screen.firstScale + screen.secondScale - screen.firstScale * screen.secondScale;
	}

	/// <summary>
	/// This overload gives the same result as the scalar overload, computed on vectors, with W
	/// holding alpha.
	/// </summary>
	public override Vector4 Transform(Vector4 source, Vector4 backdrop)
	{
		var sourceAlpha = source.W;
		var backdropAlpha = backdrop.W;
		var sourceColor = new Vector3(source.X, source.Y, source.Z) * sourceAlpha;
		var backdropColor = new Vector3(backdrop.X, backdrop.Y, backdrop.Z) * backdropAlpha;
		return new Vector4(sourceColor + backdropColor - Vector3.Min(sourceColor * backdropAlpha, backdropColor * sourceAlpha) * 2f, sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha);
	}

	private sealed class ScaledScreen
	{
		public float secondScale;

		public float firstScale;

        internal float Combine(float first, float second)
		{
            var result = first + second - 2f * Math.Min(first * secondScale, second * firstScale);
			return result;
		}
	}
}
