using System;

/// <summary>
/// Computes a result string from an expression against the target element's property text, falling
/// back to a decoded default key.
/// </summary>
internal sealed class PercentageRule2 : ModelBase
{
    public PercentageRule2(string expression, ReportElement element)
    {
        this.expression = expression;
        this.target = element;
        this.key = StringDecoder2.GetString(1580722351);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void Evaluate()
    {
        result = key;

        string current = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580655156));

        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580655156));

            return;
        }

        // For a suffixed expression the suffix is removed and the rest is parsed as an int, which
        // throws on non-integer text; the product uses Math.Round's round-to-even default, so a
        // current value of 250 at 15 gives 37.5 and then 38.
        if (expression.EndsWith(StringDecoder2.GetString(1580711229)))
        {
            int percent = Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());

            if (UtilityHelpers.HasLength(current) && MarkupLoader.IsNumeric(current))
            {
                result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(current) *
                    (Convert.ToDecimal(percent) / 100))));
                return;
            }
        }
        else
        {
            // Other numeric expressions go through UnitParser.ParseLength; a non-numeric
            // expression, or a non-numeric current value above, leaves the default key.
            if (MarkupLoader.IsNumeric(expression))
                result = Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580655156), expression));
        }
    }
}
