/*
 * Evaluates a text expression against a report element's TotalFill property, and keeps the key "$"
 * as the value when no case applies.
 */
using System;

internal sealed class PercentExpression2 : ModelBase
{
	private string reservedNames = "IgnoreCase";

	public PercentExpression2(string text, ReportElement element)
	{
		expression = text;
		target = element;
		key = "$";
		isActive = false;
		isEnabled = true;
	}

	public override void Evaluate()
	{
		value = key;

		if (expression.Equals("Fill"))
		{
			value = MarkupLoader.GetPropertyText(target.context, "TotalFill");
			return;
		}

		if (UtilityHelpers.Contains(expression, "Move", true))
		{
			// Whatever remains after removing "Move" must parse as an integer. "Move 25" with
			// TotalFill "200" gives 200 × 25/100 = "50", and since Math.Round on decimal rounds
			// halves to even, 2.5 becomes "2".
			int percent = Convert.ToInt32(expression.Replace("Move", string.Empty).Trim());

			string total = MarkupLoader.GetPropertyText(target, "TotalFill");

			if (UtilityHelpers.HasLength(total) && MarkupLoader.IsNumeric(total))
			{
				value = Convert.ToString(Math.Round(Convert.ToDecimal(total) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
				return;
			}
		}
		else if (!UtilityHelpers.Contains(reservedNames, "Other(\"" + expression + "\")", true) && MarkupLoader.IsNumeric(expression))
		{
			value = UnitParser.ParseLength("TotalFill", expression).ToString();
		}
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}
}
