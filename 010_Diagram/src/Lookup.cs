/*
 * Wraps a caller-supplied Hashtable and returns the ArrayList stored under key 1230, or null when
 * that key is absent.
 */
using System.Collections;

internal sealed class Lookup
{
	private Hashtable entries = new Hashtable();

	internal ArrayList GetEntries()
	{
		return (ArrayList)entries[1230];
	}

	internal Lookup(Hashtable entries)
	{
		this.entries = entries;
	}
}
