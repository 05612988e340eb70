/// <summary>
/// Forwards to double.GetHashCode and returns its result unchanged.
/// </summary>
internal static class DoubleHashHelper
{
	public static int HashOf(double value)
	{
		return value.GetHashCode();
	}
}
