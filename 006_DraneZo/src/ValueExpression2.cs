using System;

/// <summary>
/// Builds a value from a font-metric expression against the target element's properties; the result
/// always starts as the key string.
/// </summary>
internal sealed class ValueExpression2 : ModelBase
{
    public ValueExpression2(string expression, ReportElement element)
    {
        this.expression = expression;
        target = element;
        key = StringDecoder2.GetString(1580608685);
        isActive = true;
        isEnabled = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
        value = key;
        if (expression.Equals("x_height"))
        {
            value = MarkupLoader.GetPropertyText(target.context, "units-per-em");

            return;
        }

        // A percentage such as "50%" with units-per-em 1000 gives 1000 * 0.5 = 500, rounded to the
        // nearest integer.
        if (expression.EndsWith("%"))
        {
            // Non-numeric text before the percent sign throws a FormatException from Convert.
            int p = Convert.ToInt32(expression.Replace("%", string.Empty).Trim());
            string s = MarkupLoader.GetPropertyText(target, "units-per-em");

            if (UtilityHelpers.HasLength(s) && MarkupLoader.IsNumeric(s))
            {
                value = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(s) * (Convert.ToDecimal(p) / 100m))));
                return;
            }

            return;
        }

        if (expression.Equals(StringDecoder2.GetString(1580608685)))
        {
            string s = MarkupLoader.GetPropertyText(target, "stemv");
            if (UtilityHelpers.HasLength(s))
            {
                value = s;
                return;
            }

            value = Convert.ToString(MarkupLoader.DefaultStemV);

            return;
        }

        // Any other expression is parsed as a length relative to units-per-em.
        value = Convert.ToString(UnitParser.ParseLength("units-per-em", expression));
    }
}
