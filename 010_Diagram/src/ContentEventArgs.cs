/*
 * Mutable event data for a named piece of content, with its owning document, position, source and
 * a long offset range, plus a completion flag that can only be switched on.
 */
using System;
using System.Diagnostics;

internal class ContentEventArgs : EventArgs
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int index;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isComplete;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ContentSource source;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Document2 owner;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string name;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long startOffset;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long endOffset;

	internal ContentEventArgs()
	{
	}

	/// <summary>
	/// Sets only the name and owner; index and offsets start at 0, source at null and the
	/// completion flag at false.
	/// </summary>
	internal ContentEventArgs(string name, Document2 owner)
	{
		this.name = name;
		this.owner = owner;
	}

	public int GetIndex()
	{
		return this.index;
	}

	public void SetIndex(int value)
	{
		this.index = value;
	}

	public ContentSource GetSource()
	{
		return this.source;
	}

	public void SetSource(ContentSource value)
	{
		this.source = value;
	}

	public bool GetIsComplete()
	{
		return this.isComplete;
	}

	public void SetIsComplete(bool value)
	{
		// OR-assignment makes the flag sticky: once it is true, passing false leaves it true, and
		// only a new instance starts at false again.
		this.isComplete |= value;
	}

	public Document2 GetOwner()
	{
		return this.owner;
	}

	public void SetOwner(Document2 value)
	{
		this.owner = value;
	}

	public string GetName()
	{
		return this.name;
	}

	public void SetName(string value)
	{
		this.name = value;
	}

	public long GetStartOffset()
	{
		return this.startOffset;
	}

	public void SetStartOffset(long value)
	{
		this.startOffset = value;
	}

	public long GetEndOffset()
	{
		return this.endOffset;
	}

	public void SetEndOffset(long value)
	{
		this.endOffset = value;
	}
}
