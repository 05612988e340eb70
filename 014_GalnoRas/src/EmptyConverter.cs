/*
 * A sealed class that has only a public parameterless constructor and holds no state.
 */
#nullable enable

internal sealed class EmptyConverter
{
	public EmptyConverter()
	{
	}
}
