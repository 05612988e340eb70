using System.Collections.Generic;

internal sealed class ResourceTable
{
	private FontCollection fontCollection;

	private List<FontHeader2> headers;

	/// Gets the item at the given position.
	/// <param name="index">Item position.</param>
	/// <returns>The item.</returns>
	public FontHeader2 GetItem(int index)
	{
		// An index outside the list throws ArgumentOutOfRangeException.
		return this.headers[index];
	}
}
