/*
 * Plain ordered collection of Metadata items with no extra behavior.
 */
using System.Collections.ObjectModel;

internal sealed class ItemCollection : Collection<Metadata>
{
	public ItemCollection()
	{
	}
}
