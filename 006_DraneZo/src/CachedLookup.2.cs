/*
 * Wraps a NamedDictionary and keeps a one-entry cache of the attribute last stored or found. Get
 * and TryGet check that cache first: it hits only when the cached attribute's GetUniqueName equals
 * the requested key. On a miss they fall back to the dictionary and cache any result. Remove also
 * clears the cache when the names match. Count, values and enumeration pass straight through to
 * the dictionary.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class CachedLookup : INamedCollection2, IEnumerable<KeyValuePair<string, ConfigurableBase>>, IEnumerable
{
	private INamedCollection2 inner = new NamedDictionary();

	private ConfigurableBase lastHit;

	public ConfigurableBase Set(string attributeFullName, ConfigurableBase attribute)
	{
		inner.Set(attributeFullName, attribute);
		// Set always caches, but the cache only answers later lookups if the attribute's unique
		// name matches the key it was stored under.
		ConfigurableBase result = (lastHit = attribute);
		return result;
	}

	public void Remove(string attributeFullName)
	{
		inner.Remove(attributeFullName);
		// Without this reset, Get and TryGet would keep returning the removed attribute from the
		// cache.
		if (lastHit != null && lastHit.GetUniqueName() == attributeFullName)
		{
			lastHit = null;
		}
	}

	public ConfigurableBase Get(string attributeFullName)
	{
		if (lastHit != null && lastHit.GetUniqueName() == attributeFullName)
		{
			return lastHit;
		}
		ConfigurableBase attribute = inner.Get(attributeFullName);
		if (attribute != null)
		{
			lastHit = attribute;
		}
		return attribute;
	}

	public bool TryGet(string attributeFullName, out ConfigurableBase value)
	{
		if (lastHit != null && lastHit.GetUniqueName() == attributeFullName)
		{
			value = lastHit;
			return true;
		}
		bool found = inner.TryGet(attributeFullName, out value);
		if (found)
		{
			lastHit = value;
		}
		return found;
	}

	public int GetCount()
	{
		return inner.GetCount();
	}

	public IEnumerable<ConfigurableBase> GetValues()
	{
		return inner.GetValues();
	}

	public IEnumerator<KeyValuePair<string, ConfigurableBase>> GetEnumerator()
	{
		return inner.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
