internal sealed class Diagnostics2
{
	/// Debugging hook that ignores the given string.
	/// <param name="text">The string to trace.</param>
	internal static void Trace(string text)
	{
	}
}
