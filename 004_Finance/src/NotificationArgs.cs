/*
 * Event data carrying an index, a FileEntry source, a ConditionKind context, a message, an offset
 * and a length, each with a plain getter and setter, plus a raised flag.
 */
using System;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal class NotificationArgs : EventArgs
{
	internal NotificationArgs()
	{
	}

	/// <summary>
	/// Sets only message and context; index, offset and length stay 0, source stays null and raised
	/// stays false.
	/// </summary>
	internal NotificationArgs(string message, ConditionKind context)
	{
		this.message = message;
		this.context = context;
	}

	public int GetIndex()
	{
		return this.index;
	}

	public void SetIndex(int value)
	{
		this.index = value;
	}

	public FileEntry GetSource()
	{
		return this.source;
	}

	public void SetSource(FileEntry value)
	{
		this.source = value;
	}

	public bool IsRaised()
	{
		return this.raised;
	}

	/// <summary>
	/// Raised is sticky: once true, SetRaised(false) leaves it true because the new value is ORed
	/// with the old one.
	/// </summary>
	public void SetRaised(bool value)
	{
		this.raised = (this.raised || value);
	}

	public ConditionKind GetContext()
	{
		return this.context;
	}

	public void SetContext(ConditionKind value)
	{
		this.context = value;
	}

	public string GetMessage()
	{
		return this.message;
	}

	public void SetMessage(string value)
	{
		this.message = value;
	}

	public long GetOffset()
	{
		return this.offset;
	}

	public void SetOffset(long value)
	{
		this.offset = value;
	}

	public long GetLength()
	{
		return this.length;
	}

	public void SetLength(long value)
	{
		this.length = value;
	}

	private int index;

	private bool raised;

	private FileEntry source;

	private ConditionKind context;

	private string message;

	private long offset;

	private long length;
}
