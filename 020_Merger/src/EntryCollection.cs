using System.Collections.Generic;

/// <summary>
/// EntryCollection
/// </summary>
internal sealed class EntryCollection
{
	private List<StreamResult> attEntries;

	/// <summary>
	/// constructor
	/// </summary>
	public EntryCollection()
	{
		// A new collection starts with an empty list, not null. SetEntries replaces the reference
		// without copying it.
		this.SetEntries(new List<StreamResult>());
	}

	/// <summary>
	/// Method GetEntries
	/// </summary>
	public List<StreamResult> GetEntries()
	{
		return this.attEntries;
	}

	/// <summary>
	/// Method SetEntries
	/// </summary>
	public void SetEntries(List<StreamResult> value)
	{
		// The caller's list is stored as given, so later changes made through either reference are
		// visible to both.
		this.attEntries = value;
	}
}
