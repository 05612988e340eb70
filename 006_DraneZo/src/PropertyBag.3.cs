/*
 * Sealed wrapper around one public Hashtable of values.
 */
using System.Collections;

internal sealed class PropertyBag
{
	public Hashtable Values;
}
