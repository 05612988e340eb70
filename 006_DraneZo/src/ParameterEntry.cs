/*
 * Wraps one key of a shared NameValueCollection. Reads and writes go through that collection, so
 * entries sharing it see each other's changes. Static helpers join entry lists into text and find
 * an entry by key.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Serialization;

[ComVisible(true)]
[PriorityAttribute(PriorityLevel.cuhc)]
internal class ParameterEntry
{
	private global::System.Collections.Specialized.NameValueCollection values;

	private string key;

	internal ParameterEntry(string name, global::System.Collections.Specialized.NameValueCollection collection)
	{
		values = collection;
		SetKey(name);
	}

	public string GetKey()
	{
		return key;
	}

	private void SetKey(string name)
	{
		key = name;
	}

	public string GetValue()
	{
		return values[GetKey()];
	}

	public void SetValue(string value)
	{
		values.Set(GetKey(), value);
	}

	/// <summary>
	/// With an empty or null value only the key is returned. Otherwise the key, a looked-up
	/// separator and the value are concatenated.
	/// </summary>
	public override string ToString()
	{
		if (!string.IsNullOrEmpty(GetValue()))
		{
			return GetKey() + StringTable5.Lookup(-844677469) + GetValue();
		}
		return GetKey();
	}

	/// <summary>
	/// A separator and a space precede each entry, except the first when the builder is empty and
	/// leadingSeparator is false. With ',' on an empty builder, entries A and B append "A, B". A
	/// null or empty list appends nothing.
	/// </summary>
	internal static void JoinEntries(global::System.Collections.Generic.List<ParameterEntry> entries, char separator, bool leadingSeparator, global::System.Text.StringBuilder builder)
	{
		if (entries == null || entries.Count == 0)
		{
			return;
		}
		foreach (ParameterEntry item in entries)
		{
			if (leadingSeparator || builder.Length > 0)
			{
				builder.Append(separator);
				builder.Append(' ');
			}
			builder.Append(item);
		}
	}

	/// <summary>
	/// Matching ignores case ordinally and returns the first hit, so later entries with the same
	/// key are never found.
	/// </summary>
	internal static ParameterEntry FindEntry(global::System.Collections.Generic.List<ParameterEntry> entries, string name)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		foreach (ParameterEntry item in entries)
		{
			if (string.Equals(item.GetKey(), name, global::System.StringComparison.OrdinalIgnoreCase))
			{
				return item;
			}
		}
		return null;
	}
}
