/*
 * Catalog that exposes archive entries sorted by name, plus their metadata.
 */
using System.Collections.Generic;

internal interface IEntryCatalog2
{
	SortedDictionary<string, Archive.ArchiveEntry> GetEntries();

	IEntryMetadata GetMetadata();
}
