/*
 * Draws operator names such as \sin as upright text. FindOperator matches the command against a
 * fixed list and returns the name without its backslash. That name is placed at the current
 * position in the box factory's operator font, centred, and position.X advances by its width.
 */
using System.Collections;
using System.Drawing;
using ns0;
using ns10;

namespace FormulaLayout
{
	internal sealed class OperatorNameRenderer : DecoratorCommandBase
	{
		private static readonly string[] operatorNames;

		static OperatorNameRenderer()
		{
			// A match must be followed by a non-letter or the end of the command, so "\cosh" is
			// never read as "\cos" whatever the list order.
			operatorNames = new string[32]
			{
				"\\arg", "\\cosh", "\\cos", "\\coth", "\\cot", "\\csc", "\\det", "\\dim", "\\exp", "\\deg",
				"\\gcd", "\\hom", "\\inf", "\\ker", "\\liminf", "\\limsup", "\\lim", "\\lg", "\\ln", "\\log",
				"\\max", "\\min", "\\Pr", "\\sec", "\\sinh", "\\sin", "\\sup", "\\tanh", "\\tan", "\\arccos",
				"\\arcsin", "\\arctan"
			};
		}

		public override bool IsGrouped()
		{
			return true;
		}

		public override bool MatchesCommand(string command)
		{
			return FindOperator(command) != null;
		}

		public override IList Render(string formula, ParseContext context, BoxFactory.Position position, int index)
		{
			string remainder = formula.Substring(index);
			string command = LatexTextUtils.ReadCommandName(remainder);
			string name = FindOperator(command);
			IList elements = new ArrayList();
			FormulaElement value = formulaFactory.CreateText(name, boxFactory.GetFont(), position.X, position.Y, boxFactory.GetOperatorFontName(), FontStyle.Regular, context.GetFontSize(), GlyphKinds.AlignmentMode.Center);
			elements.Add(value);
			position.X += BoxMeasure.GetWidth(elements);
			// index advances by the name length without the backslash, so for "\sin" at index 0
			// endIndex is 3, the 'n'.
			index += name.Length;
			endIndex = index;
			return elements;
		}

		private static string FindOperator(string command)
		{
			foreach (string operatorName in operatorNames)
			{
				if (command.StartsWith(operatorName) && (command.Length == operatorName.Length || !char.IsLetter(command[operatorName.Length])))
				{
					string name = operatorName.Substring(1);
					return name;
				}
			}
			return null;
		}
	}
}
