/*
 * TransformBase implementation that ignores every input and yields zeros: all four out values
 * become 0, and the vector overload returns Vector4.Zero.
 */
using System.Numerics;

internal sealed class ZeroGeometry : TransformBase
{
	public override void Transform(float value1, float value2, float value3, float value4, float value5, float value6, float value7, float value8, out float result1, out float result2, out float result3, out float result4)
	{
		result1 = 0;
		result2 = 0;
		result3 = 0;
		result4 = 0;
	}
	public override Vector4 Transform(Vector4 value, Vector4 other)
	{
		return Vector4.Zero;
	}
}
