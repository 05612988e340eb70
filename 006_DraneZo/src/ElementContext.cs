/*
 * Side storage for one owner element: a lazily built attribute map, a list of DomAttribute
 * bindings and a string-keyed property bag. Each collection is allocated only on its first write,
 * so reads on an untouched context return null without allocating. SetTarget moves every binding
 * to another document, and Release disposes the bindings and any disposable property values.
 */
using System;
using System.Collections.Generic;
internal sealed class ElementContext : ResourceHolder3
{
	private readonly Element6 owner;

	private AttributeNodeMap completionSource;

	private List<DomAttribute> timers;

	private Dictionary<string, object> kvs;

	public ElementContext(Element6 host)
	{
		owner = host;
	}

	public AttributeNodeMap GetContext()
	{
		if (completionSource == null)
		{
			completionSource = new AttributeNodeMap(owner);
		}
		return completionSource;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public DomAttribute FindBinding(QualifiedName id)
	{
		// A null list means no binding was ever added.
		if (timers == null)
		{
			return null;
		}
		int count = timers.Count;
		for (int i = 0; i < count; i++)
		{
			DomAttribute abj = timers[i];
			// Matches by comparing GetOwnerNode with the name and returns the first hit, so a
			// later binding with an equal name is never found here.
			if (abj.GetOwnerNode().Equals(id))
			{
				return abj;
			}
		}
		return null;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public DomAttribute AddBinding(QualifiedName id)
	{
		if (timers == null)
		{
			timers = new List<DomAttribute>();
		}
		// The new attribute starts in the owner's current document; later moves to another
		// document go through SetTarget.
		DomAttribute abj = new DomAttribute(id, owner.OwnerDocument);
		timers.Add(abj);
		return abj;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public DomAttribute AddBinding(DomAttribute t)
	{
		if (timers == null)
		{
			timers = new List<DomAttribute>();
		}
		timers.Add(t);
		return t;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public void RemoveBinding(DomAttribute t)
	{
		if (timers == null)
		{
			return;
		}
		int count = timers.Count;
		for (int i = 0; i < count; i++)
		{
			// Uses reference identity rather than FindBinding's name match, so an equal but
			// distinct attribute is not removed.
			if (ReferenceEquals(timers[i], t))
			{
				timers.RemoveAt(i);
				break;
			}
		}
	}

	public void SetTarget(DomDocument newMan)
	{
		if (timers != null)
		{
			int count = timers.Count;
			for (int i = 0; i < count; i++)
			{
				timers[i].OwnerDocument = newMan;
			}
		}
	}

	public void SetProperty(string key, object obj)
	{
		if (kvs == null)
		{
			kvs = new Dictionary<string, object>();
		}
		kvs[key] = obj;
	}

	public object GetProperty(string key)
	{
		if (kvs == null)
		{
			return null;
		}
		// A missing key and a stored null both come back as null.
		if (kvs.ContainsKey(key))
		{
			return kvs[key];
		}
		return null;
	}

	protected override void Release(bool disposing)
	{
		if (disposing)
		{
			if (timers != null)
			{
				int count = timers.Count;
				for (int i = 0; i < count; i++)
				{
					timers[i].Dispose();
				}
				timers.Clear();
			}
			if (kvs != null)
			{
				foreach (object value in kvs.Values)
				{
					if (value is IDisposable disposable)
					{
						disposable.Dispose();
					}
				}
				// The bag is dropped rather than cleared, so a later SetProperty call starts a
				// fresh dictionary.
				kvs = null;
			}
		}
		base.Release(disposing);
	}
}
