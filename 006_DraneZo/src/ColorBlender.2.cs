/// <summary>
/// Blends a source color over a backdrop with the exclusion formula on premultiplied components, as
/// scalar channels or as Vector4 values. Each channel is first multiplied by its own alpha. The two
/// products are then combined as a times the other alpha, plus b times the first alpha, minus 2ab,
/// plus each product times one minus the other alpha. The result alpha is the union of the two
/// alphas, and the returned colors stay premultiplied.
/// </summary>
internal sealed class ColorBlender : MatrixTransformBase
{
	private sealed class BlendState
	{
		public float Alpha;

		public float BackdropAlpha;

		internal float Blend(float a, float b)
		{
			// Example with both colors opaque: white on white gives a = b = 1 and 1 + 1 - 2 + 0 +
			// 0 = 0. A 0.5 opaque backdrop under a fully transparent source gives 0 + 0 - 0 + 0.5
			// + 0 = 0.5.
			return a * Alpha + b * BackdropAlpha - 2f * a * b + a * (1f - Alpha) + b * (1f - BackdropAlpha);
		}
	}

	public override void Apply(float backRed, float backGreen, float backBlue, float backAlpha, float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, out float red, out float green, out float blue, out float alpha)
	{
		BlendState state = new BlendState();
		state.Alpha = sourceAlpha;
		state.BackdropAlpha = backAlpha;
		System.Func<float, float, float> blend = state.Blend;
		red = blend(backRed * state.BackdropAlpha, sourceRed * state.Alpha);
		green = blend(backGreen * state.BackdropAlpha, sourceGreen * state.Alpha);
		blue = blend(backBlue * state.BackdropAlpha, sourceBlue * state.Alpha);
		alpha = state.BackdropAlpha + state.Alpha - state.BackdropAlpha * state.Alpha;
	}

	public override Vector4 Apply(Vector4 a, Vector4 b)
	{
		float alphaA = a.W;
		float alphaB = b.W;
		Vector3 colorA = new Vector3(a.X, a.Y, a.Z) * alphaA;
		Vector3 colorB = new Vector3(b.X, b.Y, b.Z) * alphaB;
		// Uses the same formula as the scalar overload, with a as the first operand and b as the
		// second.
		return new Vector4(colorA * alphaB + colorB * alphaA - colorA * colorB * 2f + colorA * (1f - alphaB) + colorB * (1f - alphaA), alphaA + alphaB - alphaA * alphaB);
	}
}
