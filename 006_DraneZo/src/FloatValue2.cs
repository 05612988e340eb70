/// <summary>
/// Wraps a float whose == and != compare values within an epsilon via CommonHelpers rather than
/// exactly.
/// </summary>
internal sealed class FloatValue2 : AlignmentBase
{
	public float Value;

	public FloatValue2(float a)
	{
		Value = a;
	}

	public static bool operator ==(FloatValue2 a, FloatValue2 b)
	{
		return CommonHelpers.IsWithinEpsilon(a.Value, b.Value);
	}

	public static bool operator !=(FloatValue2 a, FloatValue2 b)
	{
		return !(a == b);
	}
}
