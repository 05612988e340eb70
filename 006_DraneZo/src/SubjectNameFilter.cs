/*
 * Keeps only the comma-separated parts of a subject name string that start with the prefix of a
 * requested element, and joins those parts with a decoded separator.
 */
using System;
using System.Collections.Generic;
using DraneZo.Forms;

internal static class SubjectNameFilter
{
	private static readonly Dictionary<SubjectNameElements, string> s_prefixes = new Dictionary<SubjectNameElements, string>
	{
		{ SubjectNameElements.CN, StringDecoder2.GetString(1581027355) },
		{ SubjectNameElements.O, StringDecoder2.GetString(1581027373) },
		{ SubjectNameElements.L, StringDecoder2.GetString(1581027364) },
		{ SubjectNameElements.OU, StringDecoder2.GetString(1581027391) },
		{ SubjectNameElements.S, StringDecoder2.GetString(1581027377) },
		{ SubjectNameElements.C, StringDecoder2.GetString(1581027528) },
		{ SubjectNameElements.E, StringDecoder2.GetString(1581027523) }
	};

	internal static string FilterElements(string subject, SubjectNameElements[] elements)
	{
		List<string> matches = new List<string>();
		string[] parts = subject.Split(',', StringSplitOptions.None);
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = parts[i].Trim();
		}
		// Output follows the order of elements, then the order of parts. A repeated element
		// repeats its matches, and an element with no entry in s_prefixes throws
		// KeyNotFoundException.
		foreach (SubjectNameElements element in elements)
		{
			foreach (string part in parts)
			{
				// StartsWith(string) with no comparison argument compares in a culture-sensitive
				// way.
				if (part.StartsWith(s_prefixes[element]))
				{
					matches.Add(part);
				}
			}
		}
		return string.Join(StringDecoder2.GetString(1580704150), matches.ToArray());
	}
}
