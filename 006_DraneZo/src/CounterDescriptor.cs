/*
 * Counter-style CSS rule holding a name, type, prefix, suffix, fallback and an ordered list of
 * parts. Its text comes from StyleSerializer and cannot be assigned. The parts list is exposed
 * live through GetParts so other code fills it, and GetSystem formats it.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class CounterDescriptor : CssRuleBase, ICssCounterStyleRule, ICssRule
{
	private string name;

	private string counterType;

	private string prefix;

	private string suffix;

	private string fallback;

	private List<string> parts = new List<string>();

	public override string CSSText
	{
		get
		{
			return StyleSerializer.Serialize((ICssRule)this);
		}
		set
		{
			// Assigning CSSText always throws NotSupportedException.
			throw new NotSupportedException();
		}
	}

	public string Name
	{
		get
		{
			return name;
		}
		internal set
		{
			name = value;
		}
	}

	public string CounterType
	{
		get
		{
			return counterType;
		}
		internal set
		{
			counterType = value;
		}
	}

	string ICssCounterStyleRule.GetSystem()
	{
		// An empty list yields an empty string; otherwise the first part uses one format string
		// and each later part another, so separators fall only between items.
		if (parts.Count == 0)
		{
			return string.Empty;
		}
		StringBuilder stringBuilder = new StringBuilder();
		List<string>.Enumerator enumerator = parts.GetEnumerator();
		enumerator.MoveNext();
		stringBuilder.AppendFormat(StringDecoder2.GetString(1580430159), enumerator.Current);
		while (enumerator.MoveNext())
		{
			stringBuilder.AppendFormat(StringDecoder2.GetString(1580430147), enumerator.Current);
		}
		return stringBuilder.ToString();
	}

	public string Prefix
	{
		get
		{
			return prefix;
		}
		internal set
		{
			prefix = value;
		}
	}

	public string Suffix
	{
		get
		{
			return suffix;
		}
		internal set
		{
			suffix = value;
		}
	}

	public string Fallback
	{
		get
		{
			return fallback;
		}
		internal set
		{
			fallback = value;
		}
	}

	public CounterDescriptor(CssParent owner, ICssRule parentRule)
		: base(owner, parentRule, 11)
	{
	}

	/// <summary>
	/// Returns the stored list itself, so a caller's additions change what GetSystem formats.
	/// </summary>
	internal List<string> GetParts()
	{
		return parts;
	}

	public override Type GetInterfaceType()
	{
		return typeof(ICssCounterStyleRule);
	}
}
