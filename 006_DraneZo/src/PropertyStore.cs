/*
 * Wraps a single public Hashtable of entries.
 */
using System.Collections;

internal sealed class PropertyStore
{
	public Hashtable Entries;
}
