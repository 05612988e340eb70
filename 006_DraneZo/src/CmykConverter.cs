/*
 * Blends a source colour so that it survives only where the destination is transparent. The result
 * alpha is the source alpha times one minus the destination alpha, and the colour channels are
 * premultiplied by that alpha. For example, source alpha 1 over destination alpha 0.25 gives alpha
 * 0.75 and colour scaled by 0.75.
 */
using System.Numerics;

internal sealed class CmykConverter : TransformBase
{
	public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float destinationRed, float destinationGreen, float destinationBlue, float destinationAlpha, out float red, out float green, out float blue, out float alpha)
	{
		red = (1f - destinationAlpha) * sourceAlpha * sourceRed;
		green = (1f - destinationAlpha) * sourceAlpha * sourceGreen;
		blue = (1f - destinationAlpha) * sourceAlpha * sourceBlue;
		alpha = sourceAlpha * (1f - destinationAlpha);
	}

	public override Vector4 Transform(Vector4 source, Vector4 destination)
	{
		float alpha = source.W * (1f - destination.W);
		return new Vector4(new Vector3(source.X, source.Y, source.Z) * alpha, alpha);
	}
}
