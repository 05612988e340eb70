/*
 * Handles \color{name} by passing the text between the first pair of braces to the box factory's
 * colour setting. It returns no elements and only sets endIndex.
 */
using System.Collections;

namespace FormulaLayout
{
	internal class ColorRenderer : DecoratorCommandBase
	{
		public override bool MatchesCommand(string command)
		{
			return "\\color".Equals(command);
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			int start = remainder.IndexOf('{') + 1;
			int end = remainder.IndexOf('}', start);
			string color = remainder.Substring(start, end - start);
			boxFactory.SetColor(color);
			// endIndex lands on the closing '}' itself, as end is that brace's offset within
			// remainder.
			endIndex = index + end;
			return null;
		}

		public override bool IsGrouped()
		{
			return false;
		}
	}
}
