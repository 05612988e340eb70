/*
 * Keeps a list of text prefixes; it offers a cached, separator-joined form of that list and a test
 * for whether a string starts with any of them.
 */
using System;
using System.Collections.Generic;

internal class PrefixFilter : PermissionChecker
{
	protected System.Collections.Generic.List<string> prefixes;

	protected string joined;

	/// <summary>
	/// Built once and cached, so later changes to prefixes are not reflected. For prefixes a and b
	/// the result is a§b.
	/// </summary>
	protected virtual string JoinItems()
	{
		if (joined == null)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			for (int i = 0; i < prefixes.Count; i++)
			{
				stringBuilder.Append(prefixes[i]);
				if (i != prefixes.Count - 1)
				{
					stringBuilder.Append("§");
				}
			}
			joined = stringBuilder.ToString();
		}
		return joined;
	}
	public override void Apply(ElementBase5 element)
	{
		ApplyTo(element, element.GetDescription());
	}
	protected void ApplyTo(ElementBase5 element, string description)
	{
	}
	protected virtual bool StartsWithPrefix(string text)
	{
		// Null or empty text never matches; otherwise the first matching prefix ends the scan.
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}
		foreach (var pattern in prefixes)
		{
			if (!text.StartsWith(pattern))
			{
				continue;
			}
			return true;
		}
		return false;
	}
}
