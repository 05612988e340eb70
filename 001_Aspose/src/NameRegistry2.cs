/*
 * Hands out ids for targets and keeps each entry in two sorted lists, one keyed by id and one by
 * resolved target, which Register updates together.
 */
using System.Collections;
using System.Diagnostics;
using Aspose.Cells;

internal sealed class NameRegistry2 : IEnumerable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly string prefix;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly SortedList2 byName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly SortedList2 byTarget;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextId = 1;

	public NameRegistry2(string prefix)
	{
		this.prefix = prefix;
		byName = new SortedList2(true);
		byTarget = new SortedList2(false);
	}

	public string ResolveName(string type, string target, bool isExternal)
	{
		string path = target;
		// External targets are rewritten only when bbxz accepts them, while internal ones are made
		// relative to prefix before lookup.
		if (isExternal)
		{
			if (PathValidator.bbxz(path))
			{
				path = StringTable.xjd(-301439085) + path;
				path = PathValidator.bbyd(path);
			}
		}
		else
		{
			path = PartResolver.MakeRelativePath(prefix, path);
		}
		// A target already present returns that entry's primary name without using a counter
		// value; otherwise ids are numbered from 1 upward via aped.
		NamedStringOptions existing = (NamedStringOptions)byTarget[path];
		if (existing != null)
		{
			return existing.GetPrimaryName();
		}
		string id = StringTable.xjd(-301383331) + NumberFormatter.aped(nextId);
		nextId++;
		Register(id, type, path, isExternal);
		return id;
	}

	public void Register(string id, string type, string target, bool isExternal)
	{
		NamedStringOptions entry = new NamedStringOptions(id, type, target, isExternal);
		byName[id] = entry;
		byTarget[target] = entry;
	}

	public NamedStringOptions Lookup(string id)
	{
		return (NamedStringOptions)byName[id];
	}

	public NamedStringOptions FindByValue(string value)
	{
		// This is a linear scan in id order that returns the first entry whose secondary name
		// matches, or null.
		foreach (NamedStringOptions entry in byName.GetValueList())
		{
			if (entry.GetSecondaryName() == value)
			{
				return entry;
			}
		}
		return null;
	}

	[MarkerAttribute2]
	IEnumerator IEnumerable.GetEnumerator()
	{
		return byName.GetValueList().GetEnumerator();
	}

	public int Count()
	{
		return byName.Count;
	}

	public string GetPrefix()
	{
		return prefix;
	}
}
