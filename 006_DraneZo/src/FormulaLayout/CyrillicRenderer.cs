/*
 * Handles \cyr and \CYR by taking everything after the command name, up to the end of the formula,
 * and transliterating it letter by letter with a fixed table. The result is parsed in a new
 * context with a fixed font name that keeps the current style and size. endIndex is set to the
 * formula's length, so nothing after the command reaches other renderers.
 */
using System.Collections;
using System.Text;
using ns10;

namespace FormulaLayout
{
	internal sealed class CyrillicRenderer : DecoratorCommandBase
	{
		/// <summary>
		/// Rows are {Latin letter, replacement}. Some Latin letters share a replacement ('v' and
		/// 'w', 'h' and 'x', 'i' and 'y'), so the mapping cannot be reversed.
		/// </summary>
		private static readonly char[][] cyrillicMap;

		static CyrillicRenderer()
		{
			cyrillicMap = new char[52][]
			{
				new char[2] { 'a', 'а' },
				new char[2] { 'A', 'А' },
				new char[2] { 'b', 'б' },
				new char[2] { 'B', 'Б' },
				new char[2] { 'c', 'ц' },
				new char[2] { 'C', 'Ц' },
				new char[2] { 'd', 'д' },
				new char[2] { 'D', 'Д' },
				new char[2] { 'e', 'е' },
				new char[2] { 'E', 'Е' },
				new char[2] { 'f', 'ф' },
				new char[2] { 'F', 'Ф' },
				new char[2] { 'g', 'г' },
				new char[2] { 'G', 'Г' },
				new char[2] { 'h', 'х' },
				new char[2] { 'H', 'Х' },
				new char[2] { 'i', 'и' },
				new char[2] { 'I', 'И' },
				new char[2] { 'j', 'ж' },
				new char[2] { 'J', 'Ж' },
				new char[2] { 'k', 'к' },
				new char[2] { 'K', 'К' },
				new char[2] { 'l', 'л' },
				new char[2] { 'L', 'Л' },
				new char[2] { 'm', 'м' },
				new char[2] { 'M', 'М' },
				new char[2] { 'n', 'н' },
				new char[2] { 'N', 'Н' },
				new char[2] { 'o', 'о' },
				new char[2] { 'O', 'О' },
				new char[2] { 'p', 'п' },
				new char[2] { 'P', 'П' },
				new char[2] { 'q', 'к' },
				new char[2] { 'Q', 'К' },
				new char[2] { 'r', 'р' },
				new char[2] { 'R', 'Р' },
				new char[2] { 's', 'с' },
				new char[2] { 'S', 'С' },
				new char[2] { 't', 'т' },
				new char[2] { 'T', 'Т' },
				new char[2] { 'u', 'ю' },
				new char[2] { 'U', 'Ю' },
				new char[2] { 'v', 'в' },
				new char[2] { 'V', 'В' },
				new char[2] { 'w', 'в' },
				new char[2] { 'W', 'В' },
				new char[2] { 'x', 'х' },
				new char[2] { 'X', 'Х' },
				new char[2] { 'y', 'и' },
				new char[2] { 'Y', 'И' },
				new char[2] { 'z', 'з' },
				new char[2] { 'Z', 'З' }
			};
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			string command = LatexTextUtils.ReadCommandName(remainder);
			index += command.Length;
			remainder = formula.Substring(index);
			// remainder runs to the end of the formula, so index now equals formula.Length.
			index += remainder.Length;
			remainder = TransliterateCyrillic(remainder);
			ParseContext cyrillicContext = new ParseContext("Times New Roman", context.GetFontStyle(), context.GetFontSize());
			// The caller's position is passed directly, so the nested parse can advance it.
			IList result = boxFactory.Parse(remainder, cyrillicContext, position);
			endIndex = index;
			return result;
		}

		/// <summary>
		/// Each character is checked against the table rows in order, and the first match is
		/// appended. Characters with no row, such as digits, spaces, braces and backslashes, pass
		/// through unchanged, e.g. "ab1" becomes "аб1". Empty input gives an empty string.
		/// </summary>
		public static string TransliterateCyrillic(string text)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				bool replaced = false;
				int entry = 0;
				while (entry < cyrillicMap.Length)
				{
					if (c == cyrillicMap[entry][0])
					{
						builder.Append(cyrillicMap[entry][1]);
						replaced = true;
						break;
					}
					entry++;
				}
				if (!replaced)
				{
					builder.Append(c);
				}
			}
			return builder.ToString();
		}

		public override bool MatchesCommand(string command)
		{
			// Only these two exact spellings match; a longer name that merely starts with \cyr
			// does not.
			if (!"\\cyr".Equals(command))
			{
				return "\\CYR".Equals(command);
			}
			return true;
		}

		public override bool IsGrouped()
		{
			return false;
		}
	}
}
