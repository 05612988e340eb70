/*
 * Loads int-keyed dictionaries of either endpoint pairs or int-array providers.
 */
using System.Collections.Generic;

internal interface IDictionaryLoader
{
	void Load(Dictionary<int, IEndpointPair> items);

	void Load(Dictionary<int, IIntArrayProvider> items);
}
