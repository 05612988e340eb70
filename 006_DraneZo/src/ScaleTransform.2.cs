using System.Numerics;

internal sealed class ScaleTransform : ColorMath
{
	/// <summary>
	/// Scales the source color by both alphas and ignores the backdrop color. For example, alpha
	/// 0.5, backdrop alpha 0.8 and red 1 give red 0.4 and alpha 0.4.
	/// </summary>
	public override void ComputeBounds(float red, float green, float blue, float alpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float resultRed, out float resultGreen, out float resultBlue, out float resultAlpha)
	{
		resultRed = backdropAlpha * alpha * red;
		resultGreen = backdropAlpha * alpha * green;
		resultBlue = backdropAlpha * alpha * blue;
		resultAlpha = alpha * backdropAlpha;
	}

	/// <summary>
	/// Vector form of ComputeBounds with the same result.
	/// </summary>
	public override Vector4 Blend(Vector4 source, Vector4 backdrop)
	{
		float alpha = source.W * backdrop.W;
		return new Vector4(new Vector3(source.X, source.Y, source.Z) * alpha, alpha);
	}
}
