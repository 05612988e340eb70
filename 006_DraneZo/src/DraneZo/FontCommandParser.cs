/*
 * Handles lines starting with "MMName ". The rest of the line is split on braces into four parts:
 * the Resolver gets a localized lookup of the first two and a bold/italic FontStyle built from the
 * last two. The text after the fourth closing brace becomes the current name, and Load registers
 * the parser under the same prefix.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
	internal sealed class FontCommandParser : ParserBase2
	{
		public override bool CanParse(string line)
		{
			return line.StartsWith("MMName ");
		}

		public override CommandResult ParseCore(string line)
		{
			// Drops eight characters: the seven-character prefix and the one after it.
			line = line.Substring(8).Trim();
			char[] separators = new char[2];
			separators[0] = '{';
			separators[1] = '}';
			string[] parts = line.Split(separators);
			parts = TextUtils.RemoveEmptyStrings(parts);
			// At least four non-empty parts are needed; fewer throws IndexOutOfRangeException.
			string name = parts[0].Trim();
			string style = parts[1].Trim();
			string weight = parts[2].Trim();
			string stretch = parts[3].Trim();
			this.Resolver.__n5f422b4d8353c42f972328ed(TextUtils.LookupLocalized(style, name), true);
			System.Drawing.FontStyle fontStyle = TextUtils.ParseBold(weight) | TextUtils.ParseItalic(stretch);
			this.Resolver.__nb303152c72141c9d3f78b1f5(fontStyle, true);
			int index = TextUtils.FindNthClosingBracket(line, TextUtils.BracketPair.Braces, 4);
			this.SetCurrentName(TextUtils.TrimBeforeSuffix(line.Substring(index)));
			return null;
		}

		internal override void Load(Dictionary<string, ParserBase2> parsers)
		{
			// Dictionary.Add throws ArgumentException if this prefix is already registered.
			parsers.Add("MMName ", this);
		}
	}
}
