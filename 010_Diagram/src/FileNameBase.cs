/*
 * Holds a name checked against a fixed set of forbidden characters, plus a lock flag that blocks
 * renaming. The constructor and the internal SetName validate only when asked to, while the public
 * SetName always validates. A rename first rejects an empty name, then a locked entry, and returns
 * early when the name is unchanged.
 */
using System;

internal abstract class FileNameBase : NamedEntryBase
{
	private bool m_locked;
	private string m_name;

	protected FileNameBase(string name, string baseValue, bool validate) : base(baseValue)
	{
		// With validate false the given name is stored without any check.
		if (validate && !IsValidName(name))
			throw new ArgumentException(StringTable.GetString2(-231450598), string.Empty);
		m_name = name;
		m_locked = false;
	}

	/// <summary>
	/// The thirteen characters rejected by IsValidName.
	/// </summary>
	private static readonly char[] InvalidChars = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|', ';', ',', '=', '`' };

	public string GetName()
	{
		return m_name;
	}

	public void SetName(string name)
	{
		SetName(name, true);
	}

	internal bool IsLocked()
	{
		return m_locked;
	}

	internal void SetLocked(bool locked)
	{
		m_locked = locked;
	}

	public static char[] GetInvalidChars()
	{
		return InvalidChars;
	}

	public static bool IsValidName(string name)
	{
		// Null or empty names are invalid. For example, "a:b" fails because ':' is in the list,
		// and "ab" passes.
		if (string.IsNullOrEmpty(name))
			return false;
		return name.IndexOfAny(InvalidChars) == -1;
	}

	internal void SetName(string name, bool validate)
	{
		// The empty check comes before the lock check, so an empty name raises
		// ArgumentNullException even on a locked entry.
		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException(string.Empty);
		if (this.IsLocked())
			throw new ArgumentException(StringTable.GetString2(-231450380), string.Empty);
		// An unchanged name returns before validation, so setting the current name again never
		// throws for being invalid.
		if (m_name.Equals(name))
			return;
		if (validate && !IsValidName(name))
			throw new ArgumentException(StringTable.GetString2(-231450413), string.Empty);
		m_name = name;
	}

	public override string ToString()
	{
		return GetName();
	}
}
