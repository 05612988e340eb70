/*
 * Builds CMap rule set objects and keeps one shared loader plus a name-keyed cache of loaded
 * ChartHost instances. Every Create overload first calls CreateInstance to pick the concrete type.
 * It then either sets the description, active flag and source descriptor directly, or hands the
 * object to the shared loader to fill from a stream or a named resource. Instance() creates the
 * single ResourceLoader4 on first use, and GetCachedCMap answers repeated lookups by name from the
 * cache. Both guard their static state with the same syncRoot lock.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
internal static class CMapFactory
{
	/// <summary>
	/// Set once by Instance(). The stream-and-name Create overload reads this field directly, so it
	/// depends on Instance() having run first.
	/// </summary>
	private static ResourceLoader4 loader;

	/// <summary>
	/// Created on the first GetCachedCMap call. It only receives names that the loader reported as
	/// existing.
	/// </summary>
	private static Dictionary<string, ChartHost> cache;

	private static readonly object syncRoot = new object();

	public static NameIndex Instance()
	{
		// Double-checked creation: the unlocked test skips locking once the loader exists. The
		// second test inside the lock keeps two threads that both saw null from each building a
		// loader.
		if (loader == null)
		{
			object lockObject = syncRoot;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(lockObject, ref lockTaken);
				if (loader == null)
				{
					loader = new ResourceLoader4();
				}
			}
			finally
			{
				// Exit only when Enter really took the lock, so an exception thrown during Enter
				// never releases a lock this thread does not hold.
				if (lockTaken)
				{
					Monitor.Exit(lockObject);
				}
			}
		}
		return loader;
	}

	public static RuleSetBase Create(RuleSetBase.Builder2 kind)
	{
		RuleSetBase ruleSet = CreateInstance(kind);
		// The default overload fills the description and the source registry and ordering from
		// fixed encoded strings, with supplement 0, and marks the set active.
		ruleSet.SetDescription(StringDecoder2.GetString(1581184872));
		ruleSet.SetIsActive(true);
		ruleSet.SetSource(new FontDescriptor6(StringDecoder2.GetString(1580293240), StringDecoder2.GetString(1581184890), 0));
		return ruleSet;
	}

	public static RuleSetBase Create(RuleSetBase.Builder2 kind, string description, bool isActive, string registry, string ordering, int supplement)
	{
		RuleSetBase ruleSet = CreateInstance(kind);
		ruleSet.SetDescription(description);
		ruleSet.SetIsActive(isActive);
		ruleSet.SetSource(new FontDescriptor6(registry, ordering, supplement));
		return ruleSet;
	}

	public static RuleSetBase Create(RuleSetBase.Builder2 kind, string description, bool isActive)
	{
		RuleSetBase ruleSet = CreateInstance(kind);
		ruleSet.SetDescription(description);
		ruleSet.SetIsActive(isActive);
		return ruleSet;
	}

	public static RuleSetBase Create(RuleSetBase.Builder2 kind, Stream stream)
	{
		RuleSetBase ruleSet = CreateInstance(kind);
		// A stream that ends before loading finishes is not an error here: EndOfStreamException is
		// swallowed and the rule set is returned as it stands.
		try
		{
			ruleSet.SetIsActive(true);
			((IStreamWriter2)Instance()).Load(ruleSet, stream);
		}
		catch (EndOfStreamException)
		{
		}
		return ruleSet;
	}

	public static RuleSetBase Create(RuleSetBase.Builder2 kind, string name)
	{
		RuleSetBase ruleSet = CreateInstance(kind);
		((IStreamWriter2)Instance()).Load(ruleSet, name);
		return ruleSet;
	}

	public static RuleSetBase Create(RuleSetBase.Builder2 kind, Stream stream, string name)
	{
		RuleSetBase ruleSet = CreateInstance(kind);
		((IStreamWriter2)Instance()).Load(ruleSet, name);
		// The field is certain to be set because Instance() ran on the line before. The named
		// resource is loaded first, then the stream is loaded into the same object.
		loader.Load(ruleSet, stream);
		return ruleSet;
	}

	private static RuleSetBase CreateInstance(RuleSetBase.Builder2 kind)
	{
		// An Invalid kind is rejected with IncorrectCMapUsageException before any object is built.
		if (kind == RuleSetBase.Builder2.Invalid)
		{
			throw new DraneZo.IncorrectCMapUsageException(StringDecoder2.GetString(1581184780));
		}
		// Simple yields a FontBase and every other kind yields a ChartHost; the ChartHost casts in
		// GetCachedCMap rely on this.
		RuleSetBase result = (kind != RuleSetBase.Builder2.Simple) ? ((RuleSetBase)new ChartHost()) : ((RuleSetBase)new FontBase());
		return result;
	}

	private static void Initialize(RuleSetBase ruleSet, string description, bool isActive, string registry, string ordering, int supplement)
	{
		ruleSet.SetDescription(description);
		ruleSet.SetIsActive(isActive);
		ruleSet.SetSource(new FontDescriptor6(registry, ordering, supplement));
	}

	internal static ChartHost GetCachedCMap(string name)
	{
		object lockObject = syncRoot;
		bool lockTaken = false;
		try
		{
			// The whole lookup runs under syncRoot, so creating the cache, checking it and
			// inserting into it happen as one step. Instance() below takes the same lock again,
			// which Monitor allows on the owning thread.
			Monitor.Enter(lockObject, ref lockTaken);
			if (cache == null)
			{
				cache = new Dictionary<string, ChartHost>();
			}
			// A hit returns the instance stored earlier, so every caller asking for that name
			// shares one object. A null name makes the dictionary throw ArgumentNullException.
			if (cache.ContainsKey(name))
			{
				return cache[name];
			}
			ChartHost cMap;
			if (Instance().Exists(name))
			{
				cMap = (ChartHost)Create(RuleSetBase.Builder2.Standard, name);
				if (!cache.ContainsKey(name))
				{
					cache.Add(name, cMap);
				}
			}
			else
			{
				// Unknown names get a fresh default rule set from the one-argument Create. It is
				// not cached, so each such call builds a new object.
				cMap = (ChartHost)Create(RuleSetBase.Builder2.Standard);
			}
			return cMap;
		}
		finally
		{
			if (lockTaken)
			{
				Monitor.Exit(lockObject);
			}
		}
	}
}
