/*
 * Handles the spacing commands \, \: \; and \! by moving position.X by a fixed fraction of the
 * font size, backwards for \!. No elements are returned.
 */
using System;
using System.Collections;
using ns10;

namespace FormulaLayout
{
	internal sealed class SymbolSpaceRenderer : DecoratorCommandBase
	{
		public override bool IsGrouped()
		{
			return false;
		}

		public override bool MatchesCommand(string command)
		{
			if (!"\\,".Equals(command))
			{
				if (!"\\:".Equals(command))
				{
					if (!"\\;".Equals(command))
					{
						return "\\!".Equals(command);
					}
					return true;
				}
				return true;
			}
			return true;
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			string command = LatexTextUtils.ReadCommandName(remainder);
			// The character after the backslash picks the amount; at size 18, \, adds 3, \: adds
			// 4, \; adds 5 and \! subtracts 3. Any other character throws ArgumentException.
			switch (command[1])
			{
			case ':':
				position.X += 0.22222222f * context.GetFontSize();
				break;
			case ';':
				position.X += 0.2777778f * context.GetFontSize();
				break;
			case ',':
				position.X += 0.16666667f * context.GetFontSize();
				break;
			case '!':
				position.X -= 0.16666667f * context.GetFontSize();
				break;
			default:
				throw new ArgumentException("Specified symbol space is not maintained.");
			}
			// These commands are two characters long, so index + 1 is their last character.
			index++;
			endIndex = index;
			return null;
		}
	}
}
