/*
 * Loads named text from an IFontSource as UTF-8 and caches each result by name. A cache hit skips
 * the source entirely, even when a different source is passed.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class TextResourceCache
{
	private readonly Dictionary<string, string> cache = new Dictionary<string, string>();

	public string LoadText(string name, IFontSource source)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		if (cache.ContainsKey(name))
		{
			return cache[name];
		}
		using Stream stream = source.OpenStream(name);
		// A missing stream returns null without caching anything, so a later call asks the source
		// again.
		if (stream == null)
		{
			return null;
		}
		using StreamReader streamReader = new StreamReader(stream, Encoding.UTF8);
		string text = streamReader.ReadToEnd();
		cache.Add(name, text);
		return text;
	}
}
