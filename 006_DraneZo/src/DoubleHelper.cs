/// <summary>
/// Returns the double's own hash code, so equal doubles hash alike.
/// </summary>
internal static class DoubleHelper
{
	public static int GetDoubleHash(double value)
	{
		return value.GetHashCode();
	}
}
