/*
 * Sealed type with only a public parameterless constructor and no state.
 */
using Aspose.Diagram;

internal sealed class PlaceholderType
{
	public PlaceholderType()
	{
	}
}
