/*
 * Mutable record of key, label, priority and kind, which ToRecord turns into a ListEntry.
 */
using System;

internal sealed class ConfigEntry3
{
	public ConfigEntry3(string key, string label, int priority, EncryptionMethod kind)
	{
		this.key = key;
		this.label = label;
		this.priority = priority;
		this.kind = kind;
	}

	public string GetKey()
	{
		return this.key;
	}

	public void SetKey(string s)
	{
		this.key = s;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string s)
	{
		this.label = s;
	}

	public int GetPriority()
	{
		return this.priority;
	}

	public void SetPriority(int i)
	{
		this.priority = i;
	}

	public EncryptionMethod GetKind()
	{
		return this.kind;
	}

	public void SetKind(EncryptionMethod value)
	{
		this.kind = value;
	}

	internal ListEntry ToRecord()
	{
		// The kind is mapped to Account by member name, not by numeric value. Enum.Parse throws
		// when Account has no member with that name. When the kind is undefined, GetName yields
		// null and Parse throws too.
		return new ListEntry(this.key, this.label, this.priority, (Account)Enum.Parse(typeof(Account), Enum.GetName(typeof(EncryptionMethod), this.kind)));
	}

	private int priority;

	private EncryptionMethod kind;

	private string key;

	private string label;
}
