/*
 * Resolves a list-indent value from markup. A raw value containing "LI" is read as a percentage of
 * the inherited /LIST-NUMBERING value, or of MarkupLoader.PercentScale when that value is missing
 * or not numeric. Any other raw value goes through UnitParser.ParseLength.
 */
using System;

internal class PercentageCalculatedField : AutoNumberedName
{
    public PercentageCalculatedField(string name, ReportElement element) : base(name, element)
    {
        key = "LIST-NUMBERING";
    }

    protected override string GetDefaultName()
    {
        return "LIST-INDENT";
    }

    public override void Evaluate()
    {
        string baseValue = string.Empty;

        if (target != null)
        {
            baseValue = MarkupLoader.GetPropertyText(target.context, "/LIST-NUMBERING");
        }

        resultValue = key;

        if (rawValue.Equals("/LIST-INDENT"))
        {
            rawValue = MarkupLoader.GetAttributeValue(target.context, GetDefaultName());
        }

        if (UtilityHelpers.Contains(rawValue, "LI", true))
        {
            int percent = Convert.ToInt32(rawValue.Replace("LI", string.Empty).Trim());

            if (UtilityHelpers.HasLength(baseValue) && MarkupLoader.IsNumeric(baseValue))
            {
                // For raw "50LI" and base "25", the product is 25 × 0.5 = 12.5. Math.Round on a
                // decimal rounds half to even, so the result is "12".
                resultValue = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(baseValue) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
            }
            else
            {
                resultValue = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(MarkupLoader.PercentScale) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
            }

            // isEnabled is set only on this percentage path.
            isEnabled = true;
            return;
        }

        resultValue = UnitParser.ParseLength(this).ToString();
    }
}
