/*
 * Picks the section of a semicolon-separated number format that applies to a value, and may
 * replace the caller's value with its absolute value. Formats with conditions are tested section
 * by section with FilterCompare. Otherwise the sign of the value chooses the section.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class ConditionalNumberFormatter
{
	internal static Regex conditionPattern = new Regex(StringTable2.fmp(1901520930));

	internal static Regex conditionSectionPattern = new Regex(StringTable2.fmp(1901500374));

	public ConditionalNumberFormatter()
	{
	}

	public static string FormatValue(ref double value, string format)
	{
		string formatText = format;
		string[] sections = formatText.Split(new char[] { ';' });
		if (sections.Length == 1)
		{
			return format;
		}
		bool hasConditions = ConditionalNumberFormatter.conditionPattern.IsMatch(format);
		if (hasConditions)
		{
			for (int index = 0; index < sections.Length; index++)
			{
				Match match = ConditionalNumberFormatter.conditionSectionPattern.Match(sections[index]);
				if (match.Success)
				{
					string condition = match.Groups[2].Value;
					string section = match.Groups[1].Value + match.Groups[3].Value;
					// The condition loses its first and last characters before ParseOperator
					// splits it into an operator and an operand. A section whose operand is
					// neither a number nor a DateTime is skipped.
					object[] parsed = FilterCompare.ParseOperator(condition.Substring(1, condition.Length - 2));
					double threshold = 0.0;
					if (parsed[1] is double)
					{
						threshold = ((double)parsed[1]);
					}
					else
					{
						if (!(parsed[1] is DateTime))
						{
							continue;
						}
						threshold = DateConverter.ewy((DateTime)parsed[1], false);
					}
					if (FilterCompare.Compare(value, threshold, (string)parsed[0]))
					{
						// With a negative threshold the value is passed back positive: threshold
						// -10 and value -20 return this section and set value to 20.
						if (threshold < 0.0)
						{
							value = Math.Abs(value);
						}
						return section;
					}
				}
				else
				{
					if (sections[index].Equals(string.Empty))
					{
						return StringTable2.fmp(1901500406);
					}
					return sections[index];
				}
			}
		}
		// This is reached with no conditions, or when no conditional section matched. At least two
		// sections exist here. With "0;(0);-": 5 gives "0", -5 becomes 5 and gives "(0)", and 0
		// gives "-". A two-section format uses the first section for zero.
		if (value > 0.0)
		{
			return sections[0];
		}
		if (value < 0.0)
		{
			value = Math.Abs(value);
			return sections[1];
		}
		if (sections.Length < 3)
		{
			return sections[0];
		}
		return sections[2];
	}
}
