/*
 * Holds FontRequest2 entries keyed by their descriptor and compared with SymbolKeyComparer.
 * Resolve hands an entry out only while the registry is enabled (as it is from construction) and
 * the entry's alias, if set, evaluates as true.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ListenerRegistry2 : IEnumerable<FontRequest2>, IEnumerable
{
	private bool enabled;

	private readonly Dictionary<ResourceKey, FontRequest2> requests = new Dictionary<ResourceKey, FontRequest2>(new SymbolKeyComparer());

	public ListenerRegistry2()
	{
		SetEnabled(true);
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal int GetCount()
	{
		return requests.Count;
	}

	public void Register(FontRequest2 request)
	{
		// A request whose descriptor is already registered replaces the earlier one.
		requests[request.GetDescriptor()] = request;
	}

	public bool Unregister(ResourceKey key)
	{
		return requests.Remove(key);
	}

	public bool Contains(ResourceKey key)
	{
		return requests.ContainsKey(key);
	}

	public void Clear()
	{
		requests.Clear();
	}

	internal FontRequest2 Resolve(RequestDispatcher dispatcher, ResourceKey key)
	{
		if (!IsEnabled())
		{
			return null;
		}
		if (!requests.TryGetValue(key, out var value))
		{
			return null;
		}
		// The alias is run through the dispatcher as a condition; WrappedException2 and
		// ExecutionException count as false, and any other exception propagates.
		if (!string.IsNullOrEmpty(value.GetAlias()))
		{
			try
			{
				if (!Checks.IsTruthy(dispatcher.Execute(value.GetAlias(), null)))
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				if (!(ex is WrappedException2) && !(ex is ExecutionException))
				{
					throw;
				}
				return null;
			}
		}
		return value;
	}

	public IEnumerator<FontRequest2> GetEnumerator()
	{
		return requests.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
