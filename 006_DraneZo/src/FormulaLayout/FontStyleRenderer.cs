/*
 * Handles font-switching commands such as \mathrm or \mathbb. The nested FontStyleEntry table maps
 * each command to a font name and FontStyle, and the braced argument after the command is parsed
 * in a new context with that font and style at the current size. The box factory's styled mode is
 * switched on only around that nested parse. endIndex is left on the group's last character.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using ns10;

namespace FormulaLayout
{
	internal sealed class FontStyleRenderer : DecoratorCommandBase
	{
		/// <summary>
		/// Immutable triple of command, font name and style; the only instances are the nine built
		/// in the static constructor.
		/// </summary>
		private sealed class FontStyleEntry
		{
			private static readonly FontStyleEntry normal;

			private static readonly FontStyleEntry roman;

			private static readonly FontStyleEntry italic;

			private static readonly FontStyleEntry bold;

			private static readonly FontStyleEntry sansSerif;

			private static readonly FontStyleEntry typewriter;

			private static readonly FontStyleEntry calligraphic;

			private static readonly FontStyleEntry fraktur;

			private static readonly FontStyleEntry blackboard;

			/// <summary>
			/// FindEntry walks this list in insertion order and takes the first entry whose name
			/// the command starts with.
			/// </summary>
			private static readonly IList entries;

			private readonly string commandName;

			private readonly string fontName;

			private readonly FontStyle style;

			static FontStyleEntry()
			{
				normal = new FontStyleEntry("\\mathnormal", "Latin Modern Roman", FontStyle.Italic);
				roman = new FontStyleEntry("\\mathrm", "Latin Modern Roman", FontStyle.Regular);
				italic = new FontStyleEntry("\\mathit", "Latin Modern Roman", FontStyle.Italic);
				bold = new FontStyleEntry("\\mathbf", "Latin Modern Roman", FontStyle.Bold);
				sansSerif = new FontStyleEntry("\\mathsf", "Computer Modern Sans Serif", FontStyle.Regular);
				typewriter = new FontStyleEntry("\\mathtt", "Computer Modern Typewriter", FontStyle.Regular);
				calligraphic = new FontStyleEntry("\\mathcal", "Computer Modern math symbols", FontStyle.Regular);
				fraktur = new FontStyleEntry("\\mathfrak", "Eufrak", FontStyle.Regular);
				blackboard = new FontStyleEntry("\\mathbb", "AMSb", FontStyle.Regular);
				entries = new ArrayList();
				entries.Add(normal);
				entries.Add(roman);
				entries.Add(italic);
				entries.Add(bold);
				entries.Add(sansSerif);
				entries.Add(typewriter);
				entries.Add(calligraphic);
				entries.Add(fraktur);
				entries.Add(blackboard);
			}

			private FontStyleEntry(string commandName, string fontName, FontStyle style)
			{
				this.commandName = commandName;
				this.fontName = fontName;
				this.style = style;
			}

			public string CommandName()
			{
				return commandName;
			}

			public string FontName()
			{
				return fontName;
			}

			public FontStyle Style()
			{
				return style;
			}

			public static IEnumerable GetAll()
			{
				return entries;
			}
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			string command = LatexTextUtils.ReadCommandName(remainder);
			FontStyleEntry entry = FindEntry(command);
			// index moves by the matched entry's name length, which can differ from the length of
			// the command that was read.
			index += entry.CommandName().Length;
			string argument = formula.Substring(index);
			StringBuilder group = new StringBuilder();
			// length is the character count the group takes in argument, used at 395 to land index
			// on its last character.
			int length = LatexTextUtils.ReadGroup(argument, group, false);
			string fontName = entry.FontName();
			FontStyle style = entry.Style();
			// The nested context keeps only the caller's font size; font name and style come from
			// the entry.
			ParseContext styledContext = new ParseContext(fontName, style, context.GetFontSize());
			// Styled mode is set only for this nested parse and is switched off again even if
			// Parse throws.
			boxFactory.SetStyledMode(true);
			IList result;
			try
			{
				result = boxFactory.Parse(group.ToString(), styledContext, position);
			}
			finally
			{
				boxFactory.SetStyledMode(false);
			}
			group.Remove(0, group.Length);
			index += length - 1;
			endIndex = index;
			return result;
		}

		/// <summary>
		/// Returns the first entry whose name is a prefix of command, so a command that only begins
		/// with an entry's name also matches. Returns null when none match, and that null is what
		/// MatchesCommand tests.
		/// </summary>
		private static FontStyleEntry FindEntry(string command)
		{
			FontStyleEntry result = null;
			IEnumerator enumerator = FontStyleEntry.GetAll().GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					FontStyleEntry entry = (FontStyleEntry)enumerator.Current;
					if (command.StartsWith(entry.CommandName()))
					{
						result = entry;
						break;
					}
				}
			}
			finally
			{
				// Disposes the enumerator only if it implements IDisposable, which is what a
				// foreach loop would do.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			return result;
		}

		public override bool MatchesCommand(string command)
		{
			return FindEntry(command) != null;
		}

		public override bool IsGrouped()
		{
			return false;
		}
	}
}
