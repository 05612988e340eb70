/*
 * Keeps named entries in insertion order and finds one by key with a linear scan, returning the
 * first match or null.
 */
using System.Collections.Generic;

internal sealed class SharedState2
{
	private System.Collections.Generic.List<NamedEntry5> entries = new System.Collections.Generic.List<NamedEntry5>();

	public SharedState2()
	{
	}

	public void Add(NamedEntry5 entry)
	{
		entries.Add(entry);
	}

	[System.Runtime.CompilerServices.IndexerName("Entry")]
	public NamedEntry5 this[string key]
	{
		get
		{
			foreach (NamedEntry5 item in entries)
			{
				// String == compares text, and when keys are duplicated, later entries with that
				// key are never returned.
				if (item.GetKey() == key)
				{
					return item;
				}
			}
			return null;
		}
	}
}
