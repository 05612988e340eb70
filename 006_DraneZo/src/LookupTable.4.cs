using System.Collections.Generic;

/// <summary>
/// Pairs an entry array with a dictionary that maps names to integer indices.
/// </summary>
internal sealed class LookupTable
{
	public iee[] Entries;

	public Dictionary<string, int> IndexByName;
}
