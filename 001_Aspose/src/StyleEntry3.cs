/*
 * Pairs a name with an Aspose.Cells Style in a plain holder.
 */
using Aspose.Cells;

internal sealed class StyleEntry3
{
	public StyleEntry3()
	{
	}

	internal string Name;

	internal Style Style;
}
