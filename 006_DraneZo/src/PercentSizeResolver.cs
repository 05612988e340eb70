/*
 * Turns a size string of one or two space-separated tokens, stored in bssi, into integer Width and
 * Height. ApplyPercentSize resolves tokens against the context's cbxp and cbxo, either as
 * percentages or as keywords for a preset, half or full size. ParseDimensions reads only number
 * tokens that match a pattern. A token that is not recognized leaves the StringTable2 default in
 * place.
 */
using System;
using System.Text.RegularExpressions;

internal sealed class PercentSizeResolver : BaseHandler
{
	public int Width;

	public int Height;

	public PercentSizeResolver(string value, ConfigContext context)
	{
		bssi = value;
		bssg = context;
		bssl = false;
	}

	public override void ApplyPercentSize(ConfigContext context)
	{
		string[] array = StringMatcher.akfs(bssi, new char[1] { ' ' });
		string text2 = StringTable2.ezih(936671024);
		string text3 = StringTable2.ezih(936671024);
		// Without dekg, or when either cbxp or cbxo is not positive, Width and Height keep their
		// earlier values.
		if (context.bfjp.dekg == null)
		{
			return;
		}
		if (context.bfjp.dekg.cbxp > 0 && context.bfjp.dekg.cbxo > 0)
		{
			if (array.Length == 2)
			{
				// A percentage token scales with integer arithmetic, which truncates: 50 against a
				// cbxp of 801 gives 50 * 801 / 100 = 400. A token that still fails to convert
				// after the marker is stripped throws.
				if (StringMatcher.akgy(array[0].Trim(), StringTable2.ezih(936667323), true))
				{
					text2 = Convert.ToString(Convert.ToInt32(array[0].Trim().Replace(StringTable2.ezih(936667323), string.Empty)) * context.bfjp.dekg.cbxp / 100);
				}
				if (StringMatcher.akgy(array[1].Trim(), StringTable2.ezih(936667323), true))
				{
					text3 = Convert.ToString(Convert.ToInt32(array[1].Trim().Replace(StringTable2.ezih(936667323), string.Empty)) * context.bfjp.dekg.cbxo / 100);
				}
				// The keyword checks run after the percentage step, so a matching keyword
				// overrides it. The half keyword also truncates, so 801 gives 400.
				string s = array[0].Trim();
				if (s == StringTable2.ezih(936649239))
				{
					text2 = StringTable2.ezih(936671024);
				}
				else if (s == StringTable2.ezih(936643918))
				{
					text2 = Convert.ToString(context.bfjp.dekg.cbxp / 2);
				}
				else if (s == StringTable2.ezih(936643283))
				{
					text2 = Convert.ToString(context.bfjp.dekg.cbxp);
				}
				s = array[1].Trim();
				if (s == StringTable2.ezih(936664294))
				{
					text3 = StringTable2.ezih(936671024);
				}
				else if (s == StringTable2.ezih(936643918))
				{
					text3 = Convert.ToString(context.bfjp.dekg.cbxo / 2);
				}
				else if (s == StringTable2.ezih(936643264))
				{
					text3 = Convert.ToString(context.bfjp.dekg.cbxo);
				}
			}
			// With a single token, a pattern-matching number, a percentage or a keyword sets only
			// the width, and each later step overrides an earlier one.
			if (array.Length == 1)
			{
				Match match = Regex.Match(array[0].Trim(), StringTable2.ezih(936684981));
				if (match.Success)
				{
					text2 = Convert.ToString(NumberParser.dncb(StringTable2.ezih(936685052), array[0].Trim()));
				}
				if (StringMatcher.akgy(array[0].Trim(), StringTable2.ezih(936667323), true))
				{
					text2 = Convert.ToString(Convert.ToInt32(array[0].Trim().Replace(StringTable2.ezih(936667323), string.Empty)) * context.bfjp.dekg.cbxp / 100);
				}
				string s = array[0].Trim();
				if (s == StringTable2.ezih(936649239))
				{
					text2 = StringTable2.ezih(936671024);
				}
				else if (s == StringTable2.ezih(936643918))
				{
					text2 = Convert.ToString(context.bfjp.dekg.cbxp / 2);
				}
				else if (s == StringTable2.ezih(936643283))
				{
					text2 = Convert.ToString(context.bfjp.dekg.cbxp);
				}
				// In the single-token case the height is always half of cbxo, for example 600
				// gives 300, whatever the token says.
				text3 = Convert.ToString(context.bfjp.dekg.cbxo / 2);
			}
			Width = Convert.ToInt32(text2);
			Height = Convert.ToInt32(text3);
		}
	}

	/// <summary>
	/// A token is parsed by NumberParser.dncb only when it matches the pattern. With zero tokens or
	/// more than two, both sizes stay at the default.
	/// </summary>
	public override void ParseDimensions()
	{
		string[] array = StringMatcher.akfs(bssi, new char[1] { ' ' });
		Match match;
		string text = StringTable2.ezih(936671024);
		string text2 = StringTable2.ezih(936671024);
		if (array.Length == 2)
		{
			match = Regex.Match(array[0].Trim(), StringTable2.ezih(936684981));
			if (match.Success)
			{
				text = Convert.ToString(NumberParser.dncb(StringTable2.ezih(936685052), array[0].Trim()));
			}
			match = Regex.Match(array[1].Trim(), StringTable2.ezih(936684981));
			if (match.Success)
			{
				text2 = Convert.ToString(NumberParser.dncb(StringTable2.ezih(936685052), array[1].Trim()));
			}
		}
		if (array.Length == 1)
		{
			match = Regex.Match(array[0].Trim(), StringTable2.ezih(936684981));
			if (match.Success)
			{
				text = Convert.ToString(NumberParser.dncb(StringTable2.ezih(936685052), array[0].Trim()));
			}
		}
		Width = Convert.ToInt32(text);
		Height = Convert.ToInt32(text2);
	}

	/// <summary>
	/// Ignores its argument and always returns false.
	/// </summary>
	public static bool IsSpecified(string value)
	{
		return false;
	}
}
