/*
 * Keyed code-table source with key list, per-key entries, all values and a default.
 */
using System.Collections.Generic;

internal interface IMetadataSource
{
	string[] GetKeys();

	IEnumerable<ICodeTable> GetTables();

	ICodeTable GetEntry(string key);

	aahb GetDefault();

	List<aahb> GetAllValues(string key);
}
