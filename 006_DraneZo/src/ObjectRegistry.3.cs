using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ObjectRegistry : IEnumerable<dgl>, IEnumerable
{
	public ObjectRegistry()
	{
		// The registry starts open. While it is closed, TryResolve returns null for every key.
		this.SetOpen(true);
	}

	internal bool IsOpen()
	{
		return this.isOpen;
	}

    internal void SetOpen(bool open)
	{
		this.isOpen = open;
	}

	internal int GetCount()
	{
		return this.entries.Count;
	}

	public void Register(dgl entry)
	{
		// Assigning through the indexer replaces an entry with an equal key instead of throwing.
		// Key equality comes from zil.
		this.entries[entry.bbaj()] = entry;
	}

	public bool Unregister(ahj key)
	{
		return this.entries.Remove(key);
	}

	public bool Contains(ahj key)
	{
		return this.entries.ContainsKey(key);
	}

	public void Clear()
	{
		this.entries.Clear();
	}

	internal dgl TryResolve(iob context, ahj key)
	{
		if (!this.IsOpen())
		{
			return null;
		}

		dgl entry;
		if (!this.entries.TryGetValue(key, out entry))
		{
			return null;
		}

		// An entry with a non-empty condition resolves only when that condition passes. nb or uiz
		// thrown during the check count as unresolved, and other exceptions propagate.
		if (!string.IsNullOrEmpty(entry.bbal()))
		{
			try
			{
				if (!bma.aqny(context.cmle(entry.bbal(), (ftk)null)))
				{
					return null;
				}
			}
			catch (Exception ex) when (ex is nb || ex is uiz)
			{
				return null;
			}
		}

		return entry;
	}

	public IEnumerator<dgl> GetEnumerator()
	{
		return this.entries.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

    private bool isOpen;

    private readonly Dictionary<ahj, dgl> entries = new Dictionary<ahj, dgl>(new zil());
}
