/*
 * Base for objects that find a handler among those of one static registry, either by node or by
 * name. Each instance owns an ImagePartCache built with a reference back to it.
 */
using System.Collections.Generic;
using System.Globalization;

internal class ItemSource
{
	private IList<HttpMessageHandler> handlers;
	
	private ImagePartCache cache;
	
	public readonly CultureInfo Culture = new CultureInfo(StringDecoder2.GetString(1580696624));
	
	protected ItemSource()
	{
		cache = new ImagePartCache(this);
	}
	
	private static readonly ControlRegistry registry = ControlRegistry.Create();
	
	/// <summary>
	/// Fetched on first use and kept for the instance. All instances draw from the same static
	/// registry.
	/// </summary>
	private IList<HttpMessageHandler> GetHandlers()
	{
		if (handlers == null)
		{
			handlers = registry.GetItems();
		}
		return handlers;
	}
	
	public ImagePartCache GetContext()
	{
		return cache;
	}
	
	/// <summary>
	/// Returns the first handler in list order that accepts the node, or null when none does.
	/// </summary>
	public HttpMessageHandler FindItem(Node5 className)
	{
		foreach (HttpMessageHandler plugin in GetHandlers())
		{
			if (plugin.CanHandle(className))
			{
				return plugin;
			}
		}
		return null;
	}
	
	public HttpMessageHandler FindItemByName(string name)
	{
		foreach (HttpMessageHandler plugin in GetHandlers())
		{
			if (plugin.MatchesName(name))
			{
				return plugin;
			}
		}
		return null;
	}
}
