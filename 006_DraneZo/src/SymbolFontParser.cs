/*
 * Parses a formula command that switches to a symbol font. The command word is matched by prefix
 * against a table of nine entries, and the group that follows is read as its argument. That
 * argument is parsed as formula segments in the entry's font and style at the current size, and
 * currentIndex records where scanning resumes. Nesting is not supported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
internal sealed class SymbolFontParser : BaseRenderer
{
	/// <summary>
	/// Each entry pairs a command prefix with a font name and a style; the first four share one
	/// font-name lookup and differ only in style.
	/// </summary>
	private sealed class SymbolFontEntry
	{
		private readonly string prefix;

		private readonly string fontName;

		private readonly FontStyle style;

		private SymbolFontEntry(string prefix, string fontName, FontStyle style)
		{
			this.prefix = prefix;
			this.fontName = fontName;
			this.style = style;
		}

		private static readonly SymbolFontEntry Entry1 = new SymbolFontEntry(StringTable5.Lookup(-843787830), StringTable5.Lookup(-843788496), FontStyle.Italic);

		private static readonly SymbolFontEntry Entry2 = new SymbolFontEntry(StringTable5.Lookup(-843787816), StringTable5.Lookup(-843788496), FontStyle.Regular);

		private static readonly SymbolFontEntry Entry3 = new SymbolFontEntry(StringTable5.Lookup(-843787798), StringTable5.Lookup(-843788496), FontStyle.Italic);

		private static readonly SymbolFontEntry Entry4 = new SymbolFontEntry(StringTable5.Lookup(-843787780), StringTable5.Lookup(-843788496), FontStyle.Bold);

		private static readonly SymbolFontEntry Entry5 = new SymbolFontEntry(StringTable5.Lookup(-843787890), StringTable5.Lookup(-843787888), FontStyle.Regular);

		private static readonly SymbolFontEntry Entry6 = new SymbolFontEntry(StringTable5.Lookup(-843787841), StringTable5.Lookup(-843787711), FontStyle.Regular);

		private static readonly SymbolFontEntry Entry7 = new SymbolFontEntry(StringTable5.Lookup(-843787680), StringTable5.Lookup(-843787663), FontStyle.Regular);

		private static readonly SymbolFontEntry Entry8 = new SymbolFontEntry(StringTable5.Lookup(-843787746), StringTable5.Lookup(-843787730), FontStyle.Regular);

		private static readonly SymbolFontEntry Entry9 = new SymbolFontEntry(StringTable5.Lookup(-843787727), StringTable5.Lookup(-843787581), FontStyle.Regular);

		/// <summary>
		/// Order matters, because lookup takes the first entry whose prefix matches.
		/// </summary>
		private static readonly SymbolFontEntry[] entries = new SymbolFontEntry[9] { Entry1, Entry2, Entry3, Entry4, Entry5, Entry6, Entry7, Entry8, Entry9 };

		public string GetPrefix()
		{
			return prefix;
		}

		public string GetFontName()
		{
			return fontName;
		}

		public FontStyle GetStyle()
		{
			return style;
		}

		public static IEnumerable<SymbolFontEntry> GetEntries()
		{
			return entries;
		}
	}

	public override List<CommandResult> ParseRuns(string text, FontSpec2 font, FormulaParser.PenPosition position, int index)
	{
		string remaining = text.Substring(index);
		string command = TextScanner.ReadWord(remaining);
		// With no matching entry this is null, and the next line throws NullReferenceException;
		// CanParse reports whether a match exists.
		SymbolFontEntry entry = FindEntry(command);
		// The index moves past the matched prefix only, not the whole word read, so the group is
		// read from just after the prefix.
		index += entry.GetPrefix().Length;
		string argument = text.Substring(index);
		StringBuilder stringBuilder = new StringBuilder();
		int consumed = TextScanner.ReadGroup(argument, stringBuilder, false);
		FontSpec2 symbolFont = new FontSpec2(entry.GetFontName(), entry.GetStyle(), font.GetSize());
		List<CommandResult> result = formulaParser.ParseSegments(stringBuilder.ToString(), symbolFont, position, true);
		stringBuilder.Remove(0, stringBuilder.Length);
		// The index moves past the group less one, which leaves it on the last character the group
		// read consumed.
		index += consumed - 1;
		currentIndex = index;
		return result;
	}

	private static SymbolFontEntry FindEntry(string text)
	{
		SymbolFontEntry result = null;
		foreach (SymbolFontEntry entry in SymbolFontEntry.GetEntries())
		{
			if (text.StartsWith(entry.GetPrefix()))
			{
				result = entry;
				break;
			}
		}
		return result;
	}

	public override bool CanParse(string text)
	{
		// This matches the prefix against the raw text, not against a word read from it.
		bool result = FindEntry(text) != null;
		return result;
	}

	public override bool SupportsNesting()
	{
		return false;
	}
}
