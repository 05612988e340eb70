/*
 * Registers providers into caller-supplied int-keyed dictionaries, one overload per provider type.
 */
using System.Collections.Generic;

internal interface IDictionaryRegistrar
{
	void Register(Dictionary<int, IPairProvider> providers);

	void Register(Dictionary<int, IIntArrayProvider> providers);
}
