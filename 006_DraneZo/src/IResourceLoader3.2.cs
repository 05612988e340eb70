/*
 * Loads resources from integer-keyed dictionaries of either pair sources or indexables.
 */
using System.Collections.Generic;

internal interface IResourceLoader3
{
	void LoadResources(Dictionary<int, IPairSource> resources);

	void LoadResources(Dictionary<int, IIndexable> resources);
}
