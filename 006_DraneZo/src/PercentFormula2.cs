/*
 * Computes a result string for a report element from a raw value, with a default key as the
 * fallback. A placeholder value is first replaced by the context's attribute named by the subclass
 * key. A value containing a marker is then scaled against the element's numeric property, and a
 * plain number is parsed as a length.
 */
using System;

internal abstract class PercentFormula2 : NoOpVisitor
{

    protected abstract string GetFormatKey();

    public PercentFormula2(string value, ReportElement element)
    {
        rawValue = value;
        target = element;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void Evaluate()
    {
        result = key;
        if (rawValue.Equals(StringDecoder2.GetString(1580722336)))
        {
            rawValue = MarkupLoader.GetAttributeValue(target.context, GetFormatKey());
        }
        if (UtilityHelpers.Contains(rawValue, StringDecoder2.GetString(1580711229), true))
        {
            int pvUserSpacePercentage = Convert.ToInt32(rawValue.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            string width = MarkupLoader.GetPropertyText(target, GetFormatKey());
            // With a property of 200 and a figure of 25, the result is 200 × (25 / 100) = 50,
            // rounded. A missing or non-numeric property keeps the default key.
            if (UtilityHelpers.HasLength(width) && MarkupLoader.IsNumeric(width))
                result = Convert.ToString(Math.Round(Convert.ToDecimal(width) * (Convert.ToDecimal(pvUserSpacePercentage) / Convert.ToDecimal(100))));
        }
        else if (MarkupLoader.IsNumeric(rawValue))
        {
            result = UnitParser.ParseLength(GetFormatKey(), rawValue).ToString();
        }
    }
}
