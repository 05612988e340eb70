/*
 * Combines source and backdrop so that each keeps only the part the other does not cover, the
 * Porter-Duff XOR rule, leaving colors premultiplied by alpha; the float and vector overloads
 * compute the same values.
 */
using System.Numerics;

internal sealed class TableContentHandler : TransformBase
{
	public override void Transform(float sourceRed, float sourceGreen, float sourceBlue, float sourceAlpha, float backdropRed, float backdropGreen, float backdropBlue, float backdropAlpha, out float red, out float green, out float blue, out float alpha)
	{
		red = sourceAlpha * sourceRed * (1f - backdropAlpha) + backdropAlpha * backdropRed * (1f - sourceAlpha);
		green = sourceAlpha * sourceGreen * (1f - backdropAlpha) + backdropAlpha * backdropGreen * (1f - sourceAlpha);
		blue = sourceAlpha * sourceBlue * (1f - backdropAlpha) + backdropAlpha * backdropBlue * (1f - sourceAlpha);
		// With both alphas at 1 the result alpha is 0; with both at 0.5 it is 0.25 + 0.25 = 0.5.
		alpha = sourceAlpha * (1f - backdropAlpha) + backdropAlpha * (1f - sourceAlpha);
	}

	public override Vector4 Transform(Vector4 source, Vector4 backdrop)
	{
		float sourceAlpha = source.W;
		float backdropAlpha = backdrop.W;
		Vector3 sourceColor = new Vector3(source.X, source.Y, source.Z);
		Vector3 backdropColor = new Vector3(backdrop.X, backdrop.Y, backdrop.Z);
		return new Vector4(sourceColor * (sourceAlpha * (1f - backdropAlpha)) + backdropColor * (backdropAlpha * (1f - sourceAlpha)), sourceAlpha * (1f - backdropAlpha) + backdropAlpha * (1f - sourceAlpha));
	}
}
