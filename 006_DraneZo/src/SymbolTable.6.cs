/*
 * Embedded resource array paired with a dictionary from names to integers.
 */
using System.Collections.Generic;

internal sealed class SymbolTable
{
	public EmbeddedResource[] Entries;

	public Dictionary<string, int> IndexByName;
}
