/*
 * Merge takes an etb and two non-generic IDictionary instances.
 */
using System.Collections;

internal interface ResourceMerger
{
	void Merge(etb p0, IDictionary p1, IDictionary p2);
}
