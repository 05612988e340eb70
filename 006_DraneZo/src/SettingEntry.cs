/*
 * A mutable record of a key, a value, an owning StreamSourceBase and an active flag. The
 * constructor sets only the key and value, so the owner stays null and the flag false until their
 * setters are called.
 */
using System;

internal sealed class SettingEntry
{
    private String key;
    private String value;
    private StreamSourceBase owner;
    private bool active = false;

	internal SettingEntry(String entryKey, String entryValue)
	{
		key = entryKey;
		value = entryValue;
	}

	public string GetKey()
	{
		return key;
	}

	public void SetKey(string newKey)
	{
		key = newKey;
	}

	public string GetValue()
	{
		return value;
	}

	public void SetValue(string newValue)
	{
		value = newValue;
	}

	public StreamSourceBase GetOwner()
	{
		return owner;
	}

	public void SetOwner(StreamSourceBase newOwner)
	{
		owner = newOwner;
	}

	public bool IsActive()
	{
		return active;
	}

	public void SetActive(bool isActive)
	{
		active = isActive;
	}
}
