/// <summary>
/// Resolves a text expression against a report element into a result string. The constructor stores
/// both and a decoded default; the override then applies one rule: copy a property of the element,
/// take a whole-number percentage of that property read from the element's context, or parse a
/// plain number as a length.
/// </summary>
internal sealed class DiscountResolver : ModelBase
{
    public DiscountResolver(string text, ReportElement element)
    {
        expression = text;
        target = element;
        isActive = false;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        // The default stays the result when no rule matches, or when the base amount is empty or
        // non-numeric.
        result = key;
        string baseAmount = string.Empty;
        if (target != null)
        {
            baseAmount = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580679530));
        }
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580679530));
            return;
        }
        if (expression.EndsWith(StringDecoder2.GetString(1580711229)))
        {
            int percent = System.Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            if (UtilityHelpers.HasLength(baseAmount) && MarkupLoader.IsNumeric(baseAmount))
            {
                // Decimal Math.Round rounds halves to even, so a base of 45 at 10 gives 4.5,
                // stored as 4.
                result = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(baseAmount) * (System.Convert.ToDecimal(percent) / System.Convert.ToDecimal(100)))));
                return;
            }
        }
        else if (MarkupLoader.IsNumeric(expression))
        {
            result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580679530), expression));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
