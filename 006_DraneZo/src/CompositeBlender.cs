/*
 * Composites a source colour over a destination: colour channels are premultiplied by their own
 * alpha and combined by a piecewise per-channel formula, while alpha is the union sa + da - sa*da.
 * The scalar and Vector4 overloads behave the same way. Each builds a small context holding both
 * alphas and binds its BlendChannel as the delegate used for all three channels.
 */
using System;

internal sealed class CompositeBlender : MatrixTransformBase
{
	public override void __n7102807eefa71fabad004834(float srcRed, float srcGreen, float srcBlue, float srcAlpha, float destRed, float destGreen, float destBlue, float destAlpha, out float red, out float green, out float blue, out float alpha)
	{
		AlphaContext context = new AlphaContext
		{
			DestAlpha = destAlpha,
			SrcAlpha = srcAlpha
		};
		Func<float, float, float> blend = new Func<float, float, float>(context.BlendChannel);
		// Channels are premultiplied before blending, and the result is never divided back by the
		// output alpha.
		red = blend.Invoke(srcRed * context.SrcAlpha, destRed * context.DestAlpha);
		green = blend.Invoke(srcGreen * context.SrcAlpha, destGreen * context.DestAlpha);
		blue = blend.Invoke(srcBlue * context.SrcAlpha, destBlue * context.DestAlpha);
		// With sa 0.5 and da 0.5 the output alpha is 0.5 + 0.5 - 0.25 = 0.75.
		alpha = context.SrcAlpha + context.DestAlpha - context.SrcAlpha * context.DestAlpha;
	}

	public override Vector4 __n7102807eefa71fabad004834(Vector4 source, Vector4 destination)
	{
		AlphaPairContext context = new AlphaPairContext
		{
			SrcAlpha = source.W,
			DestAlpha = destination.W
		};
		Func<float, float, float> blend = new Func<float, float, float>(context.BlendChannel);
		// Premultiplies source and destination as in the scalar overload; the fourth component of
		// the result is the same union alpha.
		Vector3 premultipliedSource = new Vector3(source.gzol, source.Y, source.gzon) * context.SrcAlpha;
		Vector3 premultipliedDestination = new Vector3(destination.gzol, destination.Y, destination.gzon) * context.DestAlpha;
		float first = blend.Invoke(premultipliedSource.X, premultipliedDestination.X);
		float second = blend.Invoke(premultipliedSource.Y, premultipliedDestination.Y);
		float third = blend.Invoke(premultipliedSource.blpu, premultipliedDestination.blpu);
		return new Vector4(first, second, third, context.SrcAlpha + context.DestAlpha - context.SrcAlpha * context.DestAlpha);
	}

	/// <summary>
	/// Carries both alphas so BlendChannel can be bound as a two-argument delegate.
	/// </summary>
	private sealed class AlphaPairContext
	{
		public float DestAlpha;

		public float SrcAlpha;

		internal float BlendChannel(float source, float destination)
		{
			// This case reduces to DestAlpha, because sa*da + da*(1 - sa) = da.
			if (source == 0f && destination == DestAlpha)
			{
				return SrcAlpha * DestAlpha + destination * (1f - SrcAlpha);
			}
			if (source == 0f)
			{
				// With no source contribution, the destination is only attenuated by the source's
				// coverage.
				return destination * (1f - SrcAlpha);
			}
			if (source > 0f)
			{
				// The Min caps the ratio at 1, which drops the first term to zero. With sa = da =
				// 1 and source = destination = 0.5: (1 - 0.5)*1/0.5 = 1, so the first term is 0,
				// the other two are 0, and the result is 0.
				return SrcAlpha * DestAlpha * (1f - Math.Min(1f, (1f - destination / DestAlpha) * SrcAlpha / source)) + source * (1f - DestAlpha) + destination * (1f - SrcAlpha);
			}
			// Negative source values fall through to a fixed 1.
			return 1f;
		}
	}

	/// <summary>
	/// Has the same fields and formula as AlphaPairContext and serves the scalar overload.
	/// </summary>
	private sealed class AlphaContext
	{
		public float DestAlpha;

		public float SrcAlpha;

		internal float BlendChannel(float source, float destination)
		{
			if (source == 0f && destination == DestAlpha)
			{
				return SrcAlpha * DestAlpha + destination * (1f - SrcAlpha);
			}
			if (source == 0f)
			{
				return destination * (1f - SrcAlpha);
			}
			if (source > 0f)
			{
				return SrcAlpha * DestAlpha * (1f - Math.Min(1f, (1f - destination / DestAlpha) * SrcAlpha / source)) + source * (1f - DestAlpha) + destination * (1f - SrcAlpha);
			}
			return 1f;
		}
	}
}
