/*
 * Caches font programs by path: each is loaded from the file store once, and misses are
 * remembered.
 */
using System.Collections.Generic;

internal sealed class SharedResourceCache : IResourceLocator
{
	private readonly Dictionary<string, FontProgramHolder> cache;

	public SharedResourceCache()
	{
		cache = new Dictionary<string, FontProgramHolder>();
	}

	public FontProgramHolder Locate(string a)
	{
		if (cache.ContainsKey(a))
		{
			return cache[a];
		}
		if (ImageReader.GetFileStore().Exists(a))
		{
			cache.Add(a, (FontProgramHolder)(object)ImageReader.Load(CharClassMatcher.LoadOptions2.FromPath, a));
			return cache[a];
		}
		// Misses are stored as null, so a later call for the same path returns null without asking
		// the file store again.
		cache.Add(a, null);
		return null;
	}
}
