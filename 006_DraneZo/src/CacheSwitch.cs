/*
 * Keeps a per-thread enable flag and lazily creates three caches and a resolver per instance.
 * SelectCache picks a cache by the element's runtime type and throws for any other type.
 */
using System;

internal sealed class CacheSwitch
{
	[ThreadStatic]
	private static bool enabled;

	private NodeCache2 nodeCache;

	private TextCache textCache;

	private NumberCache numberCache;

	private TextLengthLimiter resolver;

	public void Enable()
	{
		enabled = true;
	}

	private NodeCache2 GetNodeCache()
	{
		return nodeCache ?? (nodeCache = new NodeCache2());
	}

	private TextCache GetTextCache()
	{
		return textCache ?? (textCache = new TextCache());
	}

	private NumberCache GetNumberCache()
	{
		return numberCache ?? (numberCache = new NumberCache());
	}

	public bool IsEnabled()
	{
		if (enabled)
		{
			return true;
		}
		// Either external setting reporting Enabled latches the thread-static flag to true, so
		// later calls on this thread skip these checks until Disable clears it.
		if (RuntimeInfo2.LoadDefaults() == ThreadMode.Enabled || HostInfo.GetMode() == HostMode.Enabled)
		{
			enabled = true;
			return true;
		}
		return false;
	}

	public void Disable()
	{
		enabled = false;
	}

	public IVisualizer SelectCache(ElementBase5 element)
	{
		if (element is FontFile2)
		{
			return GetNodeCache();
		}
		if (element is ActiveItem)
		{
			return GetNumberCache();
		}
		if (element is DataBlock)
		{
			return GetTextCache();
		}
		throw new ArgumentException(StringTable5.Lookup(-844874018));
	}

	public IFilter2 GetResolver()
	{
		return resolver ?? (resolver = new TextLengthLimiter(this));
	}
}
