/*
 * A token that also carries a flag and an ordered list of NamedBinding entries, added and looked
 * up by name. Entries added with a position get an empty value, and those added with a value get
 * an empty position.
 */
using System;
using System.Collections.Generic;

internal sealed class ValueSpec : Token
{
	private bool flagged2;

	private List<NamedBinding> entries = new List<NamedBinding>();

	public ValueSpec(EntryKind2 kind, TextPosition position) : this(kind, position, string.Empty)
	{
	}

	public ValueSpec(EntryKind2 kind, TextPosition position, string text) : base(kind, position, text)
	{
	}

	public static ValueSpec CreateTypeOne(string text)
	{
		return new ValueSpec(EntryKind2.feb, TextPosition.Empty, text);
	}

	public static ValueSpec CreateTypeTwo(string text)
	{
		return new ValueSpec(EntryKind2.fec, TextPosition.Empty, text);
	}

	public bool IsFlagged2()
	{
		return this.flagged2;
	}

	public void SetFlagged2(bool value)
	{
		this.flagged2 = value;
	}

	public List<NamedBinding> GetEntries()
	{
		return this.entries;
	}

	public void AddEntry(string name, TextPosition position)
	{
		this.GetEntries().Add(new NamedBinding(position, name, string.Empty));
	}

	public void AddEntry(string name, string value)
	{
		this.GetEntries().Add(new NamedBinding(TextPosition.Empty, name, value));
	}

	public void ReplaceLastValue(string value)
	{
		// An empty list gives index -1 and ArgumentOutOfRangeException; otherwise the last entry
		// is rebuilt keeping its Owner and Label, with only the value changed.
		int lastIndex = this.GetEntries().Count - 1;
		NamedBinding last = this.GetEntries()[lastIndex];
		this.GetEntries()[lastIndex] = new NamedBinding(last.Owner(), last.Label(), value);
	}

	public string FindValue(string name)
	{
		// Exact, case-sensitive match where the first matching entry wins; string.Empty is
		// returned when none match.
		for (int i = 0; i != this.GetEntries().Count; i++)
		{
			NamedBinding current = this.GetEntries()[i];
			if (current.Label().Equals(name))
			{
				return current.Target();
			}
		}
		return string.Empty;
	}
}
