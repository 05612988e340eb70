/*
 * Holds an array of tlo entries and a dictionary from names to ints.
 */
using System.Collections.Generic;
internal sealed class TableIndex
{
	public tlo[] Entries;
	public Dictionary<string, int> NameIndex;
}
