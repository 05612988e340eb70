/*
 * Blends a source color over a backdrop. Each channel is source times backdrop, plus each color
 * weighted by the other's transparency. Alpha is 1-(1-a1)(1-a2), so 0.5 and 0.5 give 0.75. Both
 * overloads compute the same formula.
 */
using System.Numerics;

internal sealed class CompositeBlend : TransformBase
{
	public override void Transform(float r1, float g1, float b1, float a1, float r2, float g2, float b2, float a2, out float r, out float g, out float b, out float a)
	{
		r = r1 * r2 + (1f - a2) * r1 + (1f - a1) * r2;
		g = g1 * g2 + (1f - a2) * g1 + (1f - a1) * g2;
		b = b1 * b2 + (1f - a2) * b1 + (1f - a1) * b2;
		a = 1f - (1f - a1) * (1f - a2);
	}

	public override Vector4 Transform(Vector4 source, Vector4 backdrop)
	{
		float w = source.W;
		float w2 = backdrop.W;
		Vector3 vector = new Vector3(source.X, source.Y, source.Z);
		Vector3 vector2 = new Vector3(backdrop.X, backdrop.Y, backdrop.Z);
		return new Vector4(vector * vector2 + vector * (1f - w2) + vector2 * (1f - w), 1f - (1f - w) * (1f - w2));
	}
}
