using System.Collections.Generic;

/// <summary>
/// Wraps a string-keyed dictionary of LocalizedParser entries; Entries returns that same mutable
/// instance.
/// </summary>
internal sealed class EntryStore
{
	private Dictionary<string, LocalizedParser> entries = new Dictionary<string, LocalizedParser>();

	public EntryStore()
	{
	}

	internal Dictionary<string, LocalizedParser> Entries()
	{
		return entries;
	}
}
