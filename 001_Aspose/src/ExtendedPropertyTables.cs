/*
 * Holds two Hashtables, KeyTable and ValueTable, both created empty by the constructor.
 */
using System.Collections;

internal sealed class ExtendedPropertyTables
{
	internal Hashtable KeyTable;

	internal Hashtable ValueTable;

	internal ExtendedPropertyTables()
	{
		KeyTable = new Hashtable();
		ValueTable = new Hashtable();
	}
}
