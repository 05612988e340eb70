/*
 * Hands out a named handle for each distinct key right away and runs that key's callback later,
 * once, against the current writer. Register creates an entry, which reserves a handle from the
 * writer under a name built from a counter shared by all registries. InvokePending then calls each
 * pending callback in registration order. SetContext swaps the writer used by later callbacks and
 * new entries, and Reset clears both collections and restarts the counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
internal sealed class CallbackRegistry
{
	private PdfDocumentWriter writer;

	private IDictionary<object, RegistrationEntry> entriesByKey;

	private IList<RegistrationEntry> entries;

	/// <summary>
	/// Static, so every registry draws from the same numbering; Reset on any one instance restarts
	/// it at 1 for all.
	/// </summary>
	private static int nextId = 1;

	public CallbackRegistry(PdfDocumentWriter writer)
	{
		this.writer = writer;
		entriesByKey = new Dictionary<object, RegistrationEntry>();
		entries = new List<RegistrationEntry>();
	}

	public void SetContext(PdfDocumentWriter writer)
	{
		this.writer = writer;
	}

	/// <summary>
	/// A key that is already registered returns its existing handle, and the new tag and callback
	/// are dropped.
	/// </summary>
	public NamedRange Register(object key, object tag, IRegistrationCallback callback)
	{
		object existing = entriesByKey.ContainsKey(key) ? entriesByKey[key] : null;
		if (existing != null)
		{
			return ((RegistrationEntry)existing).handle;
		}
		RegistrationEntry entry = new RegistrationEntry(this, key, tag, callback);
		entriesByKey[key] = entry;
		entries.Add(entry);
		return entry.handle;
	}

	public NamedRange Register(object key, IRegistrationCallback callback)
	{
		NamedRange handle = Register(key, null, callback);
		return handle;
	}

	/// <summary>
	/// An entry whose callback throws IOException stays unapplied, so it is tried again on the next
	/// call; entries already applied are skipped.
	/// </summary>
	public void InvokePending()
	{
		IEnumerator<RegistrationEntry> enumerator = entries.GetEnumerator();
		while (enumerator.MoveNext())
		{
			RegistrationEntry entry = enumerator.Current;
			if (!entry.applied)
			{
				try
				{
					entry.callback.Apply(entry.key, entry.handle, writer);
					entry.applied = true;
				}
				catch (IOException)
				{
				}
			}
		}
	}

	/// <summary>
	/// tag must not be null, since Equals is called on it; matching keys come back in registration
	/// order.
	/// </summary>
	public IList<object> FindKeysByTag(object tag)
	{
		IList<object> keys = new List<object>();
		IEnumerator<RegistrationEntry> enumerator = entries.GetEnumerator();
		while (enumerator.MoveNext())
		{
			RegistrationEntry entry = enumerator.Current;
			if (tag.Equals(entry.tag))
			{
				keys.Add(entry.key);
			}
		}
		IList<object> result = keys;
		return result;
	}

	public void Reset()
	{
		if (entriesByKey != null)
		{
			entriesByKey.Clear();
		}
		if (entries != null)
		{
			entries.Clear();
		}
		nextId = 1;
	}

	sealed class RegistrationEntry
	{
		internal object key;

		internal IRegistrationCallback callback;

		internal bool applied;

		internal NamedRange handle;

		internal object tag;

		internal RegistrationEntry(CallbackRegistry owner, object key, object tag, IRegistrationCallback callback)
		{
			this.owner = owner;
			this.key = key;
			this.tag = tag;
			this.callback = callback;
			applied = false;
			// Each entry uses up one counter value, e.g. the third registration after Reset asks
			// the writer for the fixed prefix followed by 3.
			handle = owner.writer.GetOrAddEntry(StringDecoder2.GetString(1580232491) + CallbackRegistry.nextId++);
		}

		private readonly CallbackRegistry owner;
	}

	internal interface IRegistrationCallback
	{
		void Apply(object key, NamedRange handle, PdfDocumentWriter writer);
	}
}
