/// <summary>
/// Turns an expression string into a result value for a report element. Evaluate starts from the
/// key as a default, then reads a property from the target's context for one exact expression, or
/// takes a marker-bearing expression as a percentage of the target's own property. Otherwise it
/// keeps an expression found in the allowed list, or parses any other numeric expression as a
/// length.
/// </summary>
internal sealed class PercentageCell : ModelBase {
    private string allowedValues = StringDecoder2.GetString(1580579163);

    public PercentageCell(string text, ReportElement element) {
        expression = text;
        target = element;
        key = StringDecoder2.GetString(1580696434);
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }

    public override void Evaluate() {
        result = key;
        if (expression.Equals(StringDecoder2.GetString(1580722336))) {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580724734));
            return;
        }

        if (UtilityHelpers.Contains(expression, StringDecoder2.GetString(1580711229), true)) {
            // Convert.ToInt32 throws FormatException if the text left after removing the marker is
            // not an integer.
            int value = System.Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            string parentValue = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580724734));
            if (UtilityHelpers.HasLength(parentValue) && MarkupLoader.IsNumeric(parentValue)) {
                // Rounds to a whole number with midpoint-to-even: a parent of 50 and a value of 25
                // give 12.5, stored as "12". If the parent is empty or not numeric, result stays
                // the key.
                result = System.Convert.ToString(System.Math.Round(System.Convert.ToDecimal(parentValue) * (System.Convert.ToDecimal(value) / System.Convert.ToDecimal(100)), System.MidpointRounding.ToEven));
                return;
            }
        }
        else {
            if (UtilityHelpers.Contains(allowedValues, string.Format(StringDecoder2.GetString(1580691177), (object)expression), true)) {
                result = expression;
                return;
            }

            if (MarkupLoader.IsNumeric(expression)) {
                result = UnitParser.ParseLength(StringDecoder2.GetString(1580724734), expression).ToString();
            }
        }
    }
}
