/*
 * Finds a header pattern in text, turns the first match into a LinkRun holding a number and a
 * name, and removes every match from the text. MatchHeader and ParseVersion share one static regex
 * that is built once, and Accept hands the run to a visitor.
 */
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class LinkRun : TextStyle2
{
	internal int GetNumber()
	{
		return this.number;
	}

	internal void SetNumber(int value)
	{
		this.number = value;
	}

	internal short GetLevel()
	{
		return this.level;
	}

	internal void SetLevel(short value)
	{
		this.level = value;
	}

	internal string GetName()
	{
		return this.name;
	}

	internal void SetName(string value)
	{
		this.name = value;
	}

	internal static Match MatchHeader(string text)
	{
		return LinkRun.pattern.Match(text);
	}

	/// <summary>
	/// Returns null and leaves text unchanged when nothing matches. If the second group has no
	/// captures, the number is the first group's capture with its trailing dots trimmed, so "12."
	/// gives 12. Otherwise the number is the last second-group capture. The name then joins the
	/// first capture, the earlier second-group captures and a '\0', so "A" with "1","2","7" gives 7
	/// and "A12\0". int.Parse throws on a capture that has non-digits or overflows.
	/// </summary>
	internal static LinkRun ParseVersion(ref string text)
	{
		Match match = LinkRun.MatchHeader(text);
		bool success = match.Success;
		LinkRun result;
		if (success)
		{
			CaptureCollection captures = match.Groups[StringTable5.Lookup(-844736165)].Captures;
			CaptureCollection captures2 = match.Groups[StringTable5.Lookup(-844736145)].Captures;
			LinkRun linkRun = new LinkRun();
			bool flag = captures2.Count == 0;
			if (flag)
			{
				linkRun.SetNumber(int.Parse(captures[0].Value.TrimEnd(new char[]
				{
					'.'
				}), CultureInfo.InvariantCulture));
				linkRun.SetName(StringTable5.Lookup(-844736140));
			}
			else
			{
				linkRun.SetNumber(int.Parse(captures2[captures2.Count - 1].Value, CultureInfo.InvariantCulture));
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append(captures[0].Value);
				for (int i = 0; i < captures2.Count - 1; i++)
				{
					stringBuilder.Append(captures2[i].Value);
				}
				stringBuilder.Append('\0');
				bool flag2 = captures2[captures2.Count - 1].Value.LastIndexOf(StringTable5.Lookup(-844757322)) != -1;
				if (flag2)
				{
					stringBuilder.Append('.');
				}
				linkRun.SetName(stringBuilder.ToString());
			}
			// Replace removes all matches, not only the one parsed, and the shortened text goes
			// back to the caller through ref.
			text = LinkRun.pattern.Replace(text, string.Empty);
			result = linkRun;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public override void Accept(IShapeVisitor visitor)
	{
		visitor.Visit(this);
	}

	private string name;

	private short level;

	private int number;

	private static Regex pattern = new Regex(StringTable5.Lookup(-844736334), RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
}
