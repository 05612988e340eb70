/*
 * Reads names from a stream through an hrw reader. ReadLines returns the names as they are.
 * ReadEntries keeps only names that have a matching record in the reader's lookup, copying five
 * values and the length of one array (null when absent) into a der for each.
 */
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[Priority(PriorityLevel.High)]
[ComVisible(true)]
internal static class StreamParsers
{
	public static List<string> ReadLines(Stream stream)
	{
		if (stream == null)
		{
			throw new System.ArgumentNullException("stream");
		}
		hrw reader = new hrw(stream, null);
		return new List<string>(reader.cafr());
	}

	public static List<der> ReadEntries(Stream stream)
	{
		if (stream == null)
		{
			throw new System.ArgumentNullException("stream");
		}
		hrw reader = new hrw(stream, null);
		List<der> list = new List<der>();
		foreach (string item in reader.cafr())
		{
			// Names with no matching record are dropped without error.
			if (reader.cafq().TryGetValue(item, out var value))
			{
				der entry = new der();
				entry.barf(item);
				entry.barh(value.eifm);
				entry.barj(value.eifl);
				entry.barl(value.eifo);
				entry.barn(value.eifp);
				if (value.eifs != null)
				{
					entry.barp(new int?(value.eifs.Length));
				}
				else
				{
					entry.barp(null);
				}
				list.Add(entry);
			}
		}
		return list;
	}
}
