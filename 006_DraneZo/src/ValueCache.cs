/*
 * Keeps one process-wide map from fonts to FontMetricsCache objects, created lazily. Repeated
 * requests for the same font, by its equality, return the same cached object.
 */
using System.Collections.Generic;

internal sealed class ValueCache
{
	private static ValueCache instance;

	private Dictionary<OpenTypeFont, FontMetricsCache> cache = new Dictionary<OpenTypeFont, FontMetricsCache>();

	private ValueCache()
	{
	}

	/// <summary>
	/// The instance is created on the first call and reused on later calls.
	/// </summary>
	internal static ValueCache GetInstance()
	{
		if (instance == null)
		{
			instance = new ValueCache();
		}
		return instance;
	}

	internal FontMetricsCache GetOrCreate(OpenTypeFont p1)
	{
		if (!cache.ContainsKey(p1))
		{
			cache.Add(p1, new FontMetricsCache(p1));
		}
		return cache[p1];
	}
}
