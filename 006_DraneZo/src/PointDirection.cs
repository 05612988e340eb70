/// <summary>
/// A light source at a fixed position. ComputeDirection writes into the caller's three-element
/// array the unit vector from a given point toward that position. IsDirectional returns false
/// because the direction changes with the point.
/// </summary>
internal sealed class PointDirection : LightSource
{
	private float positionX;

	private float positionY;

	private float positionZ;

	public PointDirection(float cycleMaxLengthPixel, float cycleInertiaPixel, float cycleAbsorptionPixel, System.Drawing.Color fieldColor)
		: base(fieldColor)
	{
		positionX = cycleMaxLengthPixel;
		positionY = cycleInertiaPixel;
		positionZ = cycleAbsorptionPixel;
	}

	internal override void ComputeDirection(float x, float y, float z, float[] direction)
	{
		float num = positionX - x;
		float num2 = positionY - y;
		float num3 = positionZ - z;
		float num4 = (float)System.Math.Sqrt(num * num + num2 * num2 + num3 * num3);
		// For example, with the light at (3,4,0) and the point at the origin, the length is 5 and
		// the result is (0.6,0.8,0). If the point sits on the light, the zero vector is written
		// unnormalized.
		if (num4 > 0f)
		{
			float num5 = 1f / num4;
			num *= num5;
			num2 *= num5;
			num3 *= num5;
		}
		direction[0] = num;
		direction[1] = num2;
		direction[2] = num3;
	}

	internal override bool IsDirectional()
	{
		return false;
	}
}
