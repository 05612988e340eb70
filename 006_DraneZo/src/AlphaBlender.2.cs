/// <summary>
/// Blends a source color over a destination color using source-over compositing, giving color
/// channels weighted by alpha. Both overloads use the same formula; the vector one reads alpha from
/// W. For example, source red 1 at alpha 0.5 over opaque black gives red 0.5 and alpha 1.
/// </summary>
internal sealed class AlphaBlender : MatrixTransformBase
{
	public override void Blend(float srcRed, float srcGreen, float srcBlue, float srcAlpha, float dstRed, float dstGreen, float dstBlue, float dstAlpha, out float red, out float green, out float blue, out float alpha)
	{
		red = srcAlpha * srcRed + dstAlpha * dstRed * (1f - srcAlpha);
		green = srcAlpha * srcGreen + dstAlpha * dstGreen * (1f - srcAlpha);
		blue = srcAlpha * srcBlue + dstAlpha * dstBlue * (1f - srcAlpha);
		alpha = srcAlpha + dstAlpha * (1f - srcAlpha);
	}

	public override Vector4 Blend(Vector4 source, Vector4 destination)
	{
		float sourceAlpha = source.W;
		float destinationAlpha = destination.W;
		Vector3 sourceColor = new Vector3(source.X, source.Y, source.Z);
		Vector3 destinationColor = new Vector3(destination.X, destination.Y, destination.Z);
		return new Vector4(sourceColor * sourceAlpha + destinationColor * (destinationAlpha * (1f - sourceAlpha)), sourceAlpha + destinationAlpha * (1f - sourceAlpha));
	}
}
