/*
 * Handles \quad and \qquad by moving position.X right by one or two font sizes, e.g. 12 or 24 at
 * size 12. No elements are returned.
 */
using System.Collections;
using ns10;

namespace FormulaLayout
{
	internal sealed class QuadSpaceRenderer : DecoratorCommandBase
	{
		public override bool IsGrouped()
		{
			return false;
		}

		public override bool MatchesCommand(string command)
		{
			if (!"\\quad".Equals(command))
			{
				return "\\qquad".Equals(command);
			}
			return true;
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			string command = LatexTextUtils.ReadCommandName(remainder);
			if ("\\quad".Equals(command))
			{
				position.X += context.GetFontSize();
			}
			else if ("\\qquad".Equals(command))
			{
				position.X += 2f * context.GetFontSize();
			}
			// endIndex lands on the command's last character.
			index += command.Length - 1;
			endIndex = index;
			return null;
		}
	}
}
