/*
 * Represents a colour in polar form as lightness, chroma and hue in degrees, either taken directly
 * or derived from a Cartesian triple. ToRgb converts back to Cartesian and defers to
 * CartesianFunction.
 */
using global::System;
internal sealed class PolarPoint : ParametricFunction {
	public PolarPoint(float[] values, float weight) : base(weight) {
		// Atan2 yields −180 to 180 degrees, and negatives are shifted by 360 so hue lies in [0,
		// 360). For example, (0, −1) gives chroma 1 and hue 270.
		double angle = Math.Atan2(values[2], values[1]) * 180 / Math.PI;
		SetCoefficients(new float[3] { values[0], (float)Math.Sqrt(Math.Pow(values[1], 2) + Math.Pow(values[2], 2)), (float)(angle >= 0 ? angle : angle + 360) });
	}
	public PolarPoint(float lightness, float chroma, float hue, float weight) : base(weight) {
		SetCoefficients(new float[3] { lightness, chroma, hue });
	}
	public override RgbColor3 ToRgb() {
		float[] cartesian = ToCartesian(GetCoefficients());
		return new CartesianFunction(cartesian[0], cartesian[1], cartesian[2], GetWeight()).ToRgb();
	}
	protected override string GetOperatorName() {
		return StringTable5.Lookup(-844912674);
	}
	protected override float GetScaleFactor(int index) {
		// Index 0 scales by 0.01, index 1 by 0.004, and every other index by 1.
		switch (index) {
		case 0:
			return 0.01f;
		case 1:
			return 0.004f;
		default:
			return 1;
		}
	}
	protected override ColorSpace3 CreateEvaluator() {
		return ColorSpace3.Lch;
	}
	/// <summary>
	/// Inverse of the constructor's conversion: a = C·cos h and b = C·sin h, with h in degrees.
	/// </summary>
	private static float[] ToCartesian(float[] polar) {
		float[] result = new float[3];
		result[0] = polar[0];
		result[1] = (float)(polar[1] * Math.Cos(polar[2] * Math.PI / 180));
		result[2] = (float)(polar[1] * Math.Sin(polar[2] * Math.PI / 180));
		return result;
	}
}
