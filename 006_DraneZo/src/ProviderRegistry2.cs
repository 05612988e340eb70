/*
 * Resolves a name to a ChartHost through CMapFactory and caches the result per name, null included
 * for names the factory check rejects, so each name is checked once per instance.
 */
using System.Collections.Generic;

internal sealed class ProviderRegistry2 : IResourceLocator
{
	private readonly Dictionary<string, ChartHost> cache = new Dictionary<string, ChartHost>();

	public ChartHost Resolve(string originalName)
	{
		if (!cache.ContainsKey(originalName))
		{
			if (!CMapFactory.Instance().__nf97f1da4b5a9bcf465dbae42(originalName))
			{
				cache.Add(originalName, null);
				return null;
			}
			cache.Add(originalName, (ChartHost)(object)CMapFactory.Create(RuleSetBase.Builder2.SystemFont, originalName));
		}
		return cache[originalName];
	}
}
