/*
 * Empty sealed class with only a parameterless constructor; it holds no state.
 */
#pragma warning disable CS1591 // Suppress XML comment warnings for internal classes
#pragma warning disable CS0108 // Suppress new keyword warnings
#pragma warning disable CS0114 // Suppress virtual method hiding warnings

internal sealed class Placeholder9
{
	public Placeholder9()
	{
	}
}
#pragma warning restore CS1591
#pragma warning restore CS0108
#pragma warning restore CS0114
