/*
 * Turns a space-separated size spec into ResolvedWidth and ResolvedHeight, both parsed from
 * strings that start at the same default. The element-bound method scales against the element's
 * painter. A part carrying a marker string is read as a share of the painter height (n * Height /
 * 100), and named keywords select the default, half or full painter size. Evaluate needs no
 * painter and converts only parts that match a pattern through UnitParser.ParseLength; any other
 * part keeps the default.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class DimensionSpec : ModelBase
{
	public int ResolvedWidth;

	public int ResolvedHeight;

	public DimensionSpec(string spec, ReportElement owner)
	{
		value = spec;
		target = owner;
		// A new spec starts inactive.
		isActive = false;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
		string[] parts = UtilityHelpers.SplitWithDelimiters(value, new char[] { ' ' });
		string first = StringDecoder2.DecodeString(1580706923);
		string second = StringDecoder2.DecodeString(1580706923);
		// Without a painter, or with a painter size of zero or less, the resolved values keep
		// whatever they held before.
		if (element.context.Painter == null)
		{
			return;
		}
		if (element.context.Painter.Height > 0 && element.context.Painter.Width > 0)
		{
			string keyword;
			if (parts.Length == 2)
			{
				if (UtilityHelpers.Contains(parts[0].Trim(), StringDecoder2.DecodeString(1580711229), true))
				{
					// The marker is removed and the rest must parse as an integer: 25 with a
					// painter height of 400 gives 100. Any other text makes Convert.ToInt32 throw.
					first = Convert.ToString(Convert.ToInt32(parts[0].Trim().Replace(StringDecoder2.DecodeString(1580711229), string.Empty)) * element.context.Painter.Height / 100);
				}
				if (UtilityHelpers.Contains(parts[1].Trim(), StringDecoder2.DecodeString(1580711229), true))
				{
					second = Convert.ToString(Convert.ToInt32(parts[1].Trim().Replace(StringDecoder2.DecodeString(1580711229), string.Empty)) * element.context.Painter.Height / 100);
				}
				keyword = parts[0].Trim();
				if (keyword == StringDecoder2.DecodeString(1580725851))
				{
					first = StringDecoder2.DecodeString(1580706923);
				}
				else if (keyword == StringDecoder2.DecodeString(1580718322))
				{
					first = Convert.ToString(element.context.Painter.Height / 2);
				}
				else if (keyword == StringDecoder2.DecodeString(1580719903))
				{
					first = Convert.ToString(element.context.Painter.Height);
				}
				keyword = parts[1].Trim();
				if (keyword == StringDecoder2.DecodeString(1580697898))
				{
					first = StringDecoder2.DecodeString(1580706923);
				}
				else if (keyword == StringDecoder2.DecodeString(1580718322))
				{
					first = Convert.ToString(element.context.Painter.Width / 2);
				}
				else if (keyword == StringDecoder2.DecodeString(1580719880))
				{
					first = Convert.ToString(element.context.Painter.Width);
				}
			}
			if (parts.Length == 1)
			{
				if (Regex.Match(parts[0].Trim(), StringDecoder2.DecodeString(1580680969)).Success)
				{
					first = Convert.ToString(UnitParser.ParseLength(StringDecoder2.DecodeString(1580680368), parts[0].Trim()));
				}
				if (UtilityHelpers.Contains(parts[0].Trim(), StringDecoder2.DecodeString(1580711229), true))
				{
					first = Convert.ToString(Convert.ToInt32(parts[0].Trim().Replace(StringDecoder2.DecodeString(1580711229), string.Empty)) * element.context.Painter.Height / 100);
				}
				keyword = parts[0].Trim();
				if (keyword == StringDecoder2.DecodeString(1580725851))
				{
					first = StringDecoder2.DecodeString(1580706923);
				}
				else if (keyword == StringDecoder2.DecodeString(1580718322))
				{
					first = Convert.ToString(element.context.Painter.Width / 2);
				}
				else if (keyword == StringDecoder2.DecodeString(1580719903))
				{
					first = Convert.ToString(element.context.Painter.Width);
				}
				// With a single part, the height is half the painter width, whatever the part
				// says.
				second = Convert.ToString(element.context.Painter.Width / 2);
			}
			ResolvedWidth = Convert.ToInt32(first);
			ResolvedHeight = Convert.ToInt32(second);
		}
	}

	public override void Evaluate()
	{
		string[] parts = UtilityHelpers.SplitWithDelimiters(value, new char[] { ' ' });
		string first = StringDecoder2.DecodeString(1580706923);
		string second = StringDecoder2.DecodeString(1580706923);
		// Each part is converted only if it matches the pattern; a part that does not match keeps
		// the default and is not reported.
		if (parts.Length == 2)
		{
			if (Regex.Match(parts[0].Trim(), StringDecoder2.DecodeString(1580680969)).Success)
			{
				first = Convert.ToString(UnitParser.ParseLength(StringDecoder2.DecodeString(1580680368), parts[0].Trim()));
			}
			if (Regex.Match(parts[1].Trim(), StringDecoder2.DecodeString(1580680969)).Success)
			{
				second = Convert.ToString(UnitParser.ParseLength(StringDecoder2.DecodeString(1580680368), parts[1].Trim()));
			}
		}
		// A single matching part sets only the width, and the height stays at the default.
		if (parts.Length == 1 && Regex.Match(parts[0].Trim(), StringDecoder2.DecodeString(1580680969)).Success)
		{
			first = Convert.ToString(UnitParser.ParseLength(StringDecoder2.DecodeString(1580680368), parts[0].Trim()));
		}
		ResolvedWidth = Convert.ToInt32(first);
		ResolvedHeight = Convert.ToInt32(second);
	}

	/// <summary>
	/// Returns false whatever spec it is given.
	/// </summary>
	public static bool ValidateSpec(string spec)
	{
		return false;
	}
}
