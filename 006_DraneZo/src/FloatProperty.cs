/// <summary>
/// Resolves an expression into a text value for a report element, falling back to a preset key: one
/// keyword copies the parent's property, a percentage scales the element's own numeric property,
/// and other numbers are parsed as a length.
/// </summary>
internal sealed class FloatProperty : ModelBase
{
    private string reservedValues = StringDecoder2.GetString(1580684391);
    public FloatProperty(string expression, ReportElement element)
    {
        this.expression = expression;
        target = element;
        key = StringDecoder2.GetString(1580722351);
        isActive = false;
        isEnabled = true;
    }

    public override void Resolve()
    {
        resolvedValue = key;
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            resolvedValue = MarkupLoader.GetPropertyText(target.Parent, StringDecoder2.GetString(1580671391));
            return;
        }

        if (UtilityHelpers.Contains(expression, StringDecoder2.GetString(1580711229), true))
        {
            // The marker is stripped and the rest must parse as a whole number, otherwise
            // Convert.ToInt32 throws.
            int percent = System.Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            string baseText = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580671391));
            if (UtilityHelpers.HasLength(baseText) && MarkupLoader.IsNumeric(baseText))
            {
                // Example: base 200 at 50 gives 200 × 0.5 = 100; Math.Round on a decimal rounds
                // halves to even, so 2.5 becomes 2.
                resolvedValue = System.Convert.ToString(System.Math.Round(System.Convert.ToDecimal(baseText) * (System.Convert.ToDecimal(percent) / System.Convert.ToDecimal(100))));
            }

            return;
        }

        // The expression is wrapped in the delimiter on both sides before the reserved list is
        // searched.
        if (!UtilityHelpers.Contains(reservedValues, StringDecoder2.GetString(1580709144) + expression + StringDecoder2.GetString(1580709144), true) && MarkupLoader.IsNumeric(expression))
        {
            resolvedValue = UnitParser.ParseLength(StringDecoder2.GetString(1580671391), expression).ToString();
        }
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
