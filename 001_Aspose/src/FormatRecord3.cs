/*
 * Reads a number-format record from a token stream into fields, then turns them into a format
 * string held in FormatText. ReadFrom stores each known token's value and skips the rest. On token
 * kind 0 it calls BuildFormatText, which prefers a non-empty formatOverride run through
 * ConvertPattern. Otherwise it builds the text from FormatCode with BuildNumberFormat,
 * BuildFractionFormat, ConvertPattern or a fixed string. ComposeSections, called separately,
 * prefixes FormatText with the conditional sections in Sections.
 */
using System;
using System.Text;
using System.Collections.Generic;

internal sealed class FormatRecord3
{
	internal FormatRecord3(ParseContext context)
	{
		this.context = context;
		// These values act as defaults. Decimals above 30 make BuildNumberFormat write 17 '#'
		// digits, or build nothing for plain code 256. FormatCode 270 builds nothing, which leaves
		// FormatText as formatOverride.
		this.decimalPlaces = 253;
		this.integerDigits = 1;
		this.FormatCode = 270;
	}

	/// <summary>
	/// Writes each section as an optional bracketed condition followed by its bofj.FormatText, with
	/// ';' between sections. A condition value of exactly 0 writes no bracket. When any bracket was
	/// written, the current FormatText is appended as a last section. At index 4 the loop ends
	/// after that section's bracket, without its text, and the tail is dropped. Example: (bofh 100,
	/// bofg 3, text A) and (no condition, text B) with FormatText F give "[&gt;" + apeg(100) +
	/// "]A;B;F".
	/// </summary>
	internal void ComposeSections()
	{
		if (this.Sections == null || this.Sections.Count == 0)
		{
			return;
		}
		StringBuilder stringBuilder = new StringBuilder();
		bool flag = false;
		for (int i = 0; i < this.Sections.Count; i++)
		{
			SectionItem section = this.Sections[i];
			// The condition value is taken from bofh when it is set, otherwise from bofi.
			double num = (section.bofh != 0.0) ? section.bofh : section.bofi;
			if (num != 0.0)
			{
				flag = true;
				stringBuilder.Append('[');
				// bofg picks the comparison: 0 gives '=', 1 gives '<', 3 gives '>', and 2 and 4
				// give fixed strings; other values write no operator.
				int bofg = section.bofg;
				if (bofg != 0)
				{
					if (bofg != 1)
					{
						if (bofg != 2)
						{
							if (bofg != 3)
							{
								if (bofg == 4)
								{
									stringBuilder.Append(StringTable.xjd(-301450344));
								}
							}
							else
							{
								stringBuilder.Append('>');
							}
						}
						else
						{
							stringBuilder.Append(StringTable.xjd(-301450335));
						}
					}
					else
					{
						stringBuilder.Append('<');
					}
				}
				else
				{
					stringBuilder.Append('=');
				}
				stringBuilder.Append(NumberFormatter.apeg(num));
				stringBuilder.Append(']');
			}
			if (i == 4)
			{
				flag = false;
				break;
			}
			stringBuilder.Append(section.bofj.FormatText);
			if (i == this.Sections.Count - 1)
			{
				break;
			}
			stringBuilder.Append(';');
		}
		if (flag)
		{
			stringBuilder.Append(';');
			stringBuilder.Append(this.FormatText);
		}
		this.FormatText = stringBuilder.ToString();
	}

	/// <summary>
	/// Builds left to right: an optional grouping prefix padded with '#' up to three integer
	/// places, integerDigits zeros, '.' and the decimals, an exponent part with one '0' for code
	/// 259, and '%' for 258, then currency and negative parts. Example: code 258, decimalPlaces 2,
	/// integerDigits 1, with no grouping, currency or negative style, gives "0.00%".
	/// </summary>
	private void BuildNumberFormat()
	{
		int num = this.decimalPlaces;
		// More than 30 decimals with no negative style, grouping or accounting ends here for every
		// code except 257, 258 and 259, leaving FormatText as it was.
		if (this.decimalPlaces > 30 && this.negativeStyle == 0 && !this.useGrouping && !this.isAccounting)
		{
			if (this.FormatCode == 259)
			{
				this.FormatText = StringTable.xjd(-301319420);
			}
			if (this.FormatCode != 257 && this.FormatCode != 258 && this.FormatCode != 259)
			{
				return;
			}
		}
		int num2 = -1;
		if (this.FormatCode == 259)
		{
			num2 = 1;
		}
		StringBuilder stringBuilder = new StringBuilder();
		if (this.useGrouping)
		{
			stringBuilder.Append(StringTable.xjd(-301416251));
			if (this.integerDigits < 3)
			{
				for (int i = 0; i < 3 - this.integerDigits; i++)
				{
					stringBuilder.Append('#');
				}
			}
		}
		if (this.integerDigits == 0)
		{
			if (!this.useGrouping)
			{
				stringBuilder.Append('#');
			}
		}
		else
		{
			for (int j = 0; j < this.integerDigits; j++)
			{
				stringBuilder.Append('0');
			}
			// Code 256 still at the default of 253 decimals stops after the integer zeros.
			if (this.FormatCode == 256 && num == 253)
			{
				this.FormatText = stringBuilder.ToString();
				return;
			}
		}
		if (num != 0)
		{
			if (!this.useGrouping && this.integerDigits == -1)
			{
				stringBuilder.Append('0');
			}
			stringBuilder.Append('.');
			// Above 30 the decimals become 17 '#' digits. Otherwise zeros are written, capped at
			// 15, so 20 decimal places give 15 zeros.
			if (num > 30)
			{
				for (int k = 0; k < 17; k++)
				{
					stringBuilder.Append('#');
				}
			}
			else
			{
				for (int l = 0; l < num; l++)
				{
					if (l >= 15)
					{
						break;
					}
					stringBuilder.Append('0');
				}
			}
		}
		if (num2 != -1)
		{
			stringBuilder.Append(StringTable.xjd(-301415959));
			for (int m = 0; m < num2; m++)
			{
				stringBuilder.Append('0');
			}
		}
		if (this.FormatCode == 258)
		{
			stringBuilder.Append('%');
		}
		string text = stringBuilder.ToString();
		// Accounting builds two sections from the same digits: prefix text3 plus the digits, then
		// ';', text3 and the digits in parentheses.
		if (this.isAccounting)
		{
			string text2 = CellFormatHelper2.NormalizeCode(this.currencyCode);
			string text3 = string.IsNullOrEmpty(text2) ? StringTable.xjd(-301319330) : (text2 + StringTable.xjd(-301319321));
			stringBuilder.Insert(0, text3);
			stringBuilder.Append(';');
			stringBuilder.Append(text3);
			stringBuilder.Append('(');
			stringBuilder.Append(text);
			stringBuilder.Append(')');
		}
		else
		{
			string value = null;
			if (!string.IsNullOrEmpty(this.currencyCode))
			{
				value = CellFormatHelper2.NormalizeCode(this.currencyCode);
			}
			else if (this.FormatCode == 257)
			{
				value = StringTable.xjd(-301351161);
			}
			if (!string.IsNullOrEmpty(value))
			{
				stringBuilder.Insert(0, value);
			}
			text = stringBuilder.ToString();
			// negativeStyle 1 appends a fixed string and the prefixed text; 2 and 3 do the same
			// with their own strings and close with ')'. Any other value adds nothing.
			int num3 = this.negativeStyle;
			if (num3 != 1)
			{
				if (num3 != 2)
				{
					if (num3 == 3)
					{
						stringBuilder.Append(StringTable.xjd(-301320004));
						stringBuilder.Append(text);
						stringBuilder.Append(')');
					}
				}
				else
				{
					stringBuilder.Append(StringTable.xjd(-301319353));
					stringBuilder.Append(text);
					stringBuilder.Append(')');
				}
			}
			else
			{
				stringBuilder.Append(StringTable.xjd(-301319340));
				stringBuilder.Append(text);
			}
		}
		this.FormatText = stringBuilder.ToString();
	}

	/// <summary>
	/// Numerator width is -fractionDigits '?' when negative, one '?' when zero, and
	/// ceil(log10(fractionDigits)) otherwise, so 1 gives none and 16 gives two. The denominator is
	/// the same count of '?' when negative, one '?' when zero, and aped(fractionDigits) otherwise.
	/// For example, -2 gives "??/??" after the prefix.
	/// </summary>
	private void BuildFractionFormat()
	{
		StringBuilder stringBuilder = new StringBuilder(StringTable.xjd(-301284824));
		int num = this.fractionDigits;
		int num2 = this.fractionDigits;
		if (num < 0)
		{
			num = -num2;
		}
		else if (num == 0)
		{
			num = 1;
		}
		else
		{
			num = (int)global::System.Math.Ceiling(global::System.Math.Log10((double)num));
		}
		for (int i = 0; i < num; i++)
		{
			stringBuilder.Append('?');
		}
		stringBuilder.Append('/');
		if (num2 < 0)
		{
			num2 = -num2;
			for (int j = 0; j < num2; j++)
			{
				stringBuilder.Append('?');
			}
		}
		else if (num2 == 0)
		{
			stringBuilder.Append('?');
		}
		else
		{
			string text = NumberFormatter.aped(num2);
			stringBuilder.Append(text);
		}
		this.FormatText = stringBuilder.ToString();
	}

	/// <summary>
	/// Codes in the break group, and codes outside the switch, leave FormatText equal to
	/// formatOverride, which is null or empty at that point.
	/// </summary>
	private void BuildFormatText()
	{
		this.FormatText = this.formatOverride;
		if (!string.IsNullOrEmpty(this.FormatText))
		{
			this.FormatText = this.ConvertPattern(this.FormatText);
			return;
		}
		switch (this.FormatCode)
		{
		case 256:
		case 257:
		case 258:
		case 259:
			this.BuildNumberFormat();
			return;
		case 260:
			this.FormatText = StringTable.xjd(-301409993);
			return;
		case 261:
			// sourcePattern must be non-null here, since ConvertPattern calls ToCharArray on it.
			this.FormatText = this.ConvertPattern(this.sourcePattern);
			return;
		case 262:
			this.BuildFractionFormat();
			return;
		case 263:
		case 264:
		case 265:
		case 266:
		case 267:
		case 269:
		case 270:
		case 271:
		case 273:
			break;
		case 268:
			this.FormatText = string.Empty;
			return;
		case 272:
			this.FormatText = this.ConvertPattern(StringTable.xjd(-301320020));
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Each kind-42 token reads a RecordReader5 section with a running section number, and
	/// ColorSpec keeps only the last one. Kind 0 ends the record.
	/// </summary>
	internal void ReadFrom(RecordReader4 reader)
	{
		reader.bqzm();
		int num = 0;
		for (;;)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				this.BuildFormatText();
				return;
			case 1:
				this.FormatCode = reader.bqyx();
				continue;
			case 2:
				this.decimalPlaces = reader.bqyx();
				continue;
			case 3:
				this.currencyCode = reader.bqzb();
				continue;
			case 4:
				this.negativeStyle = reader.bqyx();
				continue;
			case 5:
				this.useGrouping = reader.bqza();
				continue;
			case 6:
				this.isAccounting = reader.bqza();
				continue;
			case 7:
				this.Reserved = reader.bqzd();
				continue;
			case 11:
				this.fractionDigits = reader.bqyx();
				continue;
			case 14:
				this.sourcePattern = reader.bqzb();
				continue;
			case 15:
				this.ExtensionIdA = reader.bqzd();
				continue;
			case 16:
				this.ExtensionIdB = reader.bqzd();
				continue;
			case 18:
				this.formatOverride = reader.bqzb();
				continue;
			case 40:
				this.IsSuppressed = reader.bqza();
				continue;
			case 41:
				this.ConditionSet = CellRef.awwp(reader);
				continue;
			case 42:
			{
				RecordReader5 colorReader = new RecordReader5(this.context);
				colorReader.ReadSection(reader, num);
				this.ColorSpec = colorReader;
				num++;
				continue;
			}
			}
			// Kinds without a case land here and are skipped by their payload.
			reader.bqyq(token.Payload);
		}
	}

	/// <summary>
	/// Turns quoted literals into escapes: one quoted character becomes a backslash escape, ''''
	/// becomes \', and other runs become double-quoted text with doubled quotes collapsed. U+00A4
	/// becomes the normalized currency code, plus '*' for accounting. 'a' becomes a fixed string
	/// for codes 261 and 272. U+E421 writes '@"', which is closed at the end. Examples: 'x' gives
	/// \x, 'abc' gives "abc", and 'it''s' gives "it's".
	/// </summary>
	private string ConvertPattern(string pattern)
	{
		char[] array = pattern.ToCharArray();
		StringBuilder stringBuilder = new StringBuilder(array.Length);
		bool flag = false;
		int num = 0;
		while (num < array.Length)
		{
			if (array[num] == '\'')
			{
				bool flag2 = false;
				int num2 = num + 1;
				// An unclosed quote treats the rest of the pattern as quoted.
				while (num2 < array.Length)
				{
					if (array[num2] == '\'')
					{
						if (num2 + 1 >= array.Length)
						{
							break;
						}
						if (array[num2 + 1] != '\'')
						{
							break;
						}
						flag2 = true;
						num2++;
					}
					num2++;
				}
				if (flag2)
				{
					if (num2 == num + 3)
					{
						stringBuilder.Append('\\');
						stringBuilder.Append('\'');
					}
					else
					{
						stringBuilder.Append('"');
						for (int i = num + 1; i < num2; i++)
						{
							stringBuilder.Append(array[i]);
							if (array[i] == '\'')
							{
								i++;
							}
						}
						stringBuilder.Append('"');
					}
				}
				else if (num2 == num + 2)
				{
					stringBuilder.Append('\\');
					stringBuilder.Append(array[num + 1]);
				}
				else
				{
					stringBuilder.Append('"');
					stringBuilder.Append(array, num + 1, num2 - (num + 1));
					stringBuilder.Append('"');
				}
				num = num2;
			}
			else if (array[num] == '\u00A4')
			{
				string text = CellFormatHelper2.NormalizeCode(this.currencyCode);
				if (!string.IsNullOrEmpty(text))
				{
					stringBuilder.Append(text);
				}
				if (this.isAccounting)
				{
					stringBuilder.Append('*');
				}
			}
			else if (array[num] == 'a' && (this.FormatCode == 272 || this.FormatCode == 261))
			{
				stringBuilder.Append(StringTable.xjd(-301320035));
			}
			else if (array[num] == '\uE421')
			{
				stringBuilder.Append('@');
				stringBuilder.Append('"');
				flag = true;
			}
			else
			{
				stringBuilder.Append(array[num]);
			}
			num++;
		}
		if (flag)
		{
			stringBuilder.Append('"');
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Selects the builder in BuildFormatText; 256 to 259 go to BuildNumberFormat.
	/// </summary>
	internal int FormatCode;

	private int decimalPlaces;

	private string currencyCode;

	private int negativeStyle;

	private bool useGrouping;

	private bool isAccounting;

	internal uint Reserved;

	private int fractionDigits;

	private string sourcePattern;

	internal uint ExtensionIdA;

	internal uint ExtensionIdB;

	private string formatOverride;

	internal bool IsSuppressed;

	internal CellRef ConditionSet;

	internal RecordReader5 ColorSpec;

	[FieldFlag]
	private ParseContext context;

	/// <summary>
	/// Set to 1 by the constructor; BuildNumberFormat has separate branches for 0 and -1.
	/// </summary>
	private int integerDigits;

	internal List<SectionItem> Sections;

	/// <summary>
	/// Output of the builders; ComposeSections also reads it as the trailing section.
	/// </summary>
	internal string FormatText;
}
