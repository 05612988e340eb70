/*
 * Maps strings to shared name objects so each distinct name text has one instance. The static
 * constructor seeds a built-in table from the configured scheme list. Intern looks there first,
 * then trims and lowercases the text and falls back to a locked table of custom names that grows
 * on demand. Because the normalized built-in lookup comes before the custom table, a built-in name
 * never gets a second, custom instance.
 */
using System;
using System.Collections.Generic;

internal sealed class InternedName : IEquatable<InternedName>
{
	private static readonly Dictionary<string, InternedName> items = new Dictionary<string, InternedName>();

	private static readonly Dictionary<string, InternedName> customItems = new Dictionary<string, InternedName>();

	private static readonly object syncRoot = new object();

	private string text;

	private bool builtIn;

	static InternedName()
	{
		foreach (string name in Config2.Protocols.SchemeNames.SchemeList)
		{
			GetOrAdd(name).SetBuiltIn(true);
		}
	}

	private InternedName(string value)
	{
		SetValue(value);
	}

	internal string GetValue()
	{
		return text;
	}

	private void SetValue(string value)
	{
		text = value;
	}

	internal bool IsBuiltIn()
	{
		return builtIn;
	}

	private void SetBuiltIn(bool value)
	{
		builtIn = value;
	}

	/// <summary>
	/// Called only from the static constructor, so it takes no lock; a name repeated in the scheme
	/// list returns the existing instance, which is then flagged again.
	/// </summary>
	private static InternedName GetOrAdd(string text)
	{
		if (items.ContainsKey(text))
		{
			return items[text];
		}
		InternedName internedName = new InternedName(text);
		{
			items.Add(internedName.GetValue(), internedName);
			return internedName;
		}
	}

	internal static InternedName Intern(string value)
	{
		ArgumentGuard.ThrowIfNull(value, StringDecoder2.GetString(1580254886));
		if (items.ContainsKey(value))
		{
			return items[value];
		}
		// The raw text is tried first, so a built-in stored with capitals or spaces still matches
		// exactly; otherwise, for example, " Foo " becomes "foo" before the second lookup.
		value = value.Trim().ToLowerInvariant();
		if (items.ContainsKey(value))
		{
			return items[value];
		}
		// Checked and read inside the lock so two threads adding the same name create only one
		// instance.
		lock (syncRoot)
		{
			if (!customItems.ContainsKey(value))
			{
				InternedName internedName = new InternedName(value);
				customItems.Add(value, internedName);
				return internedName;
			}
			return customItems[value];
		}
	}

	public static implicit operator string(InternedName name)
	{
		return name.GetValue();
	}

	public static explicit operator InternedName(string value)
	{
		return Intern(value);
	}

	public bool Equals(InternedName other)
	{
		return this == other;
	}

	public override bool Equals(object obj)
	{
		return Equals(obj as InternedName);
	}

	public override int GetHashCode()
	{
		// Mixes the built-in flag into the text hash: a built-in name hashes to 31 times the
		// string hash plus 1, and a custom one to 31 times it, wrapping on overflow.
		int num = GetValue().GetHashCode();
		num = 31 * num + (IsBuiltIn() ? 1 : 0);
		return num;
	}

	public override string ToString()
	{
		return GetValue();
	}
}
