/*
 * Turns an expression into a string result, relative to the target's "/Default" property text.
 * "Default" copies the context's property, "<n>Content" takes n percent of a numeric default and
 * rounds it, and a numeric expression is parsed as a length. Any other case leaves the empty key
 * as the result.
 */
using System;

internal sealed class PercentValueEvaluator : ModelBase
{
    public PercentValueEvaluator(string text, ReportElement element)
    {
        expression = text;
        target = element;
        key = string.Empty;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void Evaluate()
    {
        result = key;
        var text = MarkupLoader.GetPropertyText(target, "/Default");
        if (expression.Equals("Default"))
        {
            result = MarkupLoader.GetPropertyText(target.context, "/Default");
            return;
        }

        if (expression.EndsWith("Content"))
        {
            // The prefix is converted before the default is checked, so a non-numeric prefix
            // throws FormatException even when the default is empty.
            int num = Convert.ToInt32(expression.Replace("Content", string.Empty).Trim());
            if (UtilityHelpers.HasLength(text) && MarkupLoader.IsNumeric(text))
            {
                // For example a default of "200" with "25Content" gives "50". Decimal rounding
                // goes to even, so 2.5 gives 2.
                result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(num) / Convert.ToDecimal(100)))));
                return;
            }

            return;
        }

        if (MarkupLoader.IsNumeric(expression))
        {
            result = Convert.ToString(UnitParser.ParseLength("/Default", expression));
        }
    }
}
