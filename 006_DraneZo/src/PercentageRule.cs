/*
 * Resolves a rule expression into a result string for the target report element. Evaluate starts
 * from the fallback key and applies the first case that matches. One fixed expression copies a
 * property from the target's context. An expression containing a marker scales a numeric property
 * of the target by that percentage. A listed keyword is kept as written. A plain number is parsed
 * as a length.
 */
using System;

internal sealed class PercentageRule : ModelBase
{
    private string keywords = StringDecoder2.GetString(1580681004);

    public PercentageRule(string expression, ReportElement element)
    {
        this.expression = expression;
        target = element;
        isActive = false;
        key = StringDecoder2.GetString(1580681014);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
        result = key;
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580681161));
        }
        else if (UtilityHelpers.Contains(expression, StringDecoder2.GetString(1580711229), true))
        {
            // Throws FormatException if the text left after removing the marker is not an integer.
            int percent = Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            string baseValue = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580681161));
            // If the base property is empty or not numeric, result keeps the fallback key.
            if (UtilityHelpers.HasLength(baseValue) && MarkupLoader.IsNumeric(baseValue))
            {
                // Uses decimal arithmetic, and Math.Round rounds halves to even. Example: base 5
                // at 50 percent gives 2.5, which rounds to 2.
                result = Convert.ToString(Math.Round(Convert.ToDecimal(baseValue) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100))));
            }
        }
        else if (UtilityHelpers.Contains(keywords, string.Format(StringDecoder2.GetString(1580691177), expression), true))
        {
            // The expression is first wrapped by a format string and then searched for in
            // keywords.
            result = expression;
        }
        else if (MarkupLoader.IsNumeric(expression))
        {
            result = UnitParser.ParseLength(StringDecoder2.GetString(1580681161), expression).ToString();
        }
    }
}
