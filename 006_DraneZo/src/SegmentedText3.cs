using System.Collections.Generic;
using System.Text;

internal class SegmentedText3 : PolicyBase
{
	/// <summary>
	/// List of strings to compare with
	/// </summary>
	protected List<string> prefixes;

	/// <summary>
	/// Result of joining the strings list.
	/// If NULL, result is not cached yet.
	/// </summary>
	protected string joinedPrefixes;

	/// <summary>
	/// The joined text is built once and cached. Changing the prefix list afterwards does not
	/// update it until the cache is set back to null.
	/// </summary>
	protected virtual string JoinSegments()
	{
		if (joinedPrefixes == null)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < prefixes.Count; i++)
			{
				builder.Append(prefixes[i]);

				if (i != prefixes.Count - 1)
				{
					builder.Append(StringDecoder2.GetString(1580704150));
				}
			}

			joinedPrefixes = builder.ToString();
		}

		return joinedPrefixes;
	}

	public override void Render(PdfElement element)
	{
		WriteText(element, element.Author());
	}

	protected void WriteText(PdfElement element, string text)
	{
	}

	/// <summary>
	/// Null or empty text never matches. Matching is ordinal by the first prefix found, and an
	/// empty prefix matches any non-empty text.
	/// </summary>
	protected virtual bool StartsWithAnyPrefix(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return false;
		}

		foreach (string prefix in prefixes)
		{
			if (!text.StartsWith(prefix))
			{
				continue;
			}

			return true;
		}

		return false;
	}
}
