/*
 * Resolves from a jir and two string-keyed dictionaries of vkb; the method carries
 * ThreadSafe(true).
 */
using System.Collections.Generic;

internal interface IPairResolver
{
	[ThreadSafe(true)]
	void Resolve(jir p0, IDictionary<string, vkb> p1, IDictionary<string, vkb> p2);
}
