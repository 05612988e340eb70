/*
 * Blends a source color over a backdrop color channel by channel, using a dodge-style formula on
 * premultiplied values. One overload takes separate float channels and writes out parameters; the
 * other takes Vector4 values whose W is alpha. Both premultiply each color by its alpha, run the
 * same per-channel lambda, and return the union alpha Sa + Ab − Sa·Ab. For example, alphas 0.5 and
 * 0.5 give 0.75.
 */
using System;
using System.Linq;

internal sealed class ColorBlender3 : MatrixTransformBase
{
	public override void __n7102807eefa71fabad004834(float red1, float green1, float blue1, float alpha1, float red2, float green2, float blue2, float alpha2, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
	{
		float sourceAlpha = alpha1;
		float backdropAlpha = alpha2;
		// Here s and d are premultiplied. A full channel (s == Sa) over a zero backdrop keeps
		// s·(1−Ab). A full channel over any other backdrop uses a factor of 1. Any s above Sa
		// returns 1. Otherwise the factor is min(1, (d/Ab)·Sa/(Sa−s)), and Ab of 0 makes d/Ab
		// count as 0 rather than divide. Example with Sa=Ab=1, s=0.5, d=0.25: min(1, 0.25·1/0.5) =
		// 0.5, so the channel is 0.5.
		global::System.Func<float, float, float> blend = (float source, float backdrop) => (source == sourceAlpha && backdrop == 0f) ? (source * (1f - backdropAlpha)) : ((source == sourceAlpha) ? (sourceAlpha * backdropAlpha + source * (1f - backdropAlpha) + backdrop * (1f - sourceAlpha)) : ((!(source < sourceAlpha)) ? 1f : (sourceAlpha * backdropAlpha * global::System.Math.Min(1f, (backdropAlpha == 0f ? 0f : backdrop / backdropAlpha) * sourceAlpha / (sourceAlpha - source)) + source * (1f - backdropAlpha) + backdrop * (1f - sourceAlpha))));
		resultRed = blend(red1 * sourceAlpha, red2 * backdropAlpha);
		resultGreen = blend(green1 * sourceAlpha, green2 * backdropAlpha);
		resultBlue = blend(blue1 * sourceAlpha, blue2 * backdropAlpha);
		resultAlpha = sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha;
	}

	public override Vector4 __n7102807eefa71fabad004834(Vector4 source, Vector4 backdrop)
	{
		float sourceAlpha = source.W;
		float backdropAlpha = backdrop.W;
		// Same lambda as the float overload, so the two overloads give matching results for
		// matching inputs.
		global::System.Func<float, float, float> blend = (float s, float d) => (s == sourceAlpha && d == 0f) ? (s * (1f - backdropAlpha)) : ((s == sourceAlpha) ? (sourceAlpha * backdropAlpha + s * (1f - backdropAlpha) + d * (1f - sourceAlpha)) : ((!(s < sourceAlpha)) ? 1f : (sourceAlpha * backdropAlpha * global::System.Math.Min(1f, (backdropAlpha == 0f ? 0f : d / backdropAlpha) * sourceAlpha / (sourceAlpha - s)) + s * (1f - backdropAlpha) + d * (1f - sourceAlpha))));
		Vector3 sourceColor = new Vector3(source.gzol, source.Y, source.gzon) * sourceAlpha;
		Vector3 backdropColor = new Vector3(backdrop.gzol, backdrop.Y, backdrop.gzon) * backdropAlpha;
		float red = blend(sourceColor.X, backdropColor.X);
		float green = blend(sourceColor.Y, backdropColor.Y);
		float blue = blend(sourceColor.blpu, backdropColor.blpu);
		return new Vector4(red, green, blue, sourceAlpha + backdropAlpha - sourceAlpha * backdropAlpha);
	}
}
