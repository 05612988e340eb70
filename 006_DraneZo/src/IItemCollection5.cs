/*
 * Enumerable collection of profile infos with a count, a positional indexer and lookup by name.
 */
#pragma warning disable 1591
internal interface IItemCollection5 : System.Collections.Generic.IEnumerable<IProfileInfo>, System.Collections.IEnumerable
{
	int GetCount();

	IProfileInfo this[int index] { get; }

	IProfileInfo GetByName(string name);
}
