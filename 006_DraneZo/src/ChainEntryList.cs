/*
 * Flattens the parent chain that starts at a DataValueBase into an indexed, read-only list of
 * NameResolver2 entries, ordered from the starting value out to the root. The constructor does all
 * the work, so the list never changes after construction. Each node adds zero, one or two entries
 * depending on its runtime type, and inactive values are dropped.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ChainEntryList : IReadOnlyList<NameResolver2>, IEnumerable<NameResolver2>, IEnumerable, IReadOnlyCollection<NameResolver2>
{
	private readonly List<NameResolver2> entries = new List<NameResolver2>();

	internal ChainEntryList(DataValueBase start)
	{
		Build(start);
	}

	public NameResolver2 this[int index]
	{
		get
		{
			return entries[index];
		}
	}

	public int Count
	{
		get
		{
			return entries.Count;
		}
	}

	/// <summary>
	/// Follows Parent links until null. Types not tested below add nothing, so Count can be smaller
	/// than the chain length.
	/// </summary>
	private void Build(DataValueBase current)
	{
		// Only the PatternBinder closest to the start is tagged InnerPattern; any further out are
		// tagged OuterPattern.
		bool isFirstPattern = true;
		for (; current != null; current = current.Parent)
		{
			DataValueBase value = current;
			ObservedItemSet observed = value as ObservedItemSet;
			if (observed != null)
			{
				// An ObservedItemSet adds two entries: its inner set, then a SymbolFilter built
				// over its host and the current Scope. The continue skips the type tests below.
				AddEntry(ScopeKind.ObservedSet, observed.innerSet, false);
				AddEntry(ScopeKind.HostSymbols, new SymbolFilter(current.Scope, observed.host, false, false), false);
				continue;
			}
			if (value is PatternBinder)
			{
				AddEntry(isFirstPattern ? ScopeKind.InnerPattern : ScopeKind.OuterPattern, value, false);
				isFirstPattern = false;
			}
			else if (value is SymbolFilter)
			{
				AddEntry(ScopeKind.Filter, value, false);
			}
			else if (value is BindingRegistry)
			{
				AddEntry(ScopeKind.Bindings, value, false);
			}
			else if (value is KeyedRegistry2)
			{
				if (((KeyedRegistry2)value).isLocal)
				{
					AddEntry(ScopeKind.LocalRegistry, value, false);
				}
				else
				{
					// A non-local registry whose direct parent is a PatternBinder gets its flag
					// set; every other entry is added with false.
					bool parentIsPattern = current.Parent is PatternBinder;
					AddEntry(ScopeKind.Registry, value, parentIsPattern);
				}
			}
		}
	}

	private void AddEntry(ScopeKind kind, DataValueBase value, bool flag)
	{
		// Inactive values are skipped here, so no caller needs to filter them.
		if (!value.IsActive())
		{
			return;
		}
		NameResolver2 item = new NameResolver2(kind, value, flag);
		entries.Add(item);
	}

	public IEnumerator<NameResolver2> GetEnumerator()
	{
		return entries.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return entries.GetEnumerator();
	}
}
