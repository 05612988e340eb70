/*
 * Loads a List of IShapeStyle entries from an aazp source.
 */
using System.Collections.Generic;

internal interface IEntryLoader
{
	List<IShapeStyle> LoadEntries(aazp source);
}
