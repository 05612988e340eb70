/// <summary>
/// Computes a text result from an expression and a property read from the target's context, and
/// keeps the key set in the constructor when no branch matches.
/// </summary>
internal sealed class ValueEvaluator : ModelBase {
    public ValueEvaluator(string s, ReportElement imagePlacement) {
        base.expression = s;
        base.target = imagePlacement;
        base.isActive = false;
        base.key = StringDecoder2.GetString(1580722351);
    }
    public override void Compute() {
        base.result = base.key;
        string page = string.Empty;
        if (base.target != null) {
            page = MarkupLoader.GetPropertyText(base.target.context, StringDecoder2.GetString(1580680862));
        }
        if (base.expression.Equals(StringDecoder2.GetString(1580722336))) {
            base.result = MarkupLoader.GetPropertyText(base.target.context, StringDecoder2.GetString(1580680862));
        } else if (base.expression.EndsWith(StringDecoder2.GetString(1580711229))) {
            // Removes the suffix and parses the rest as an int, so a prefix that is not an integer
            // throws FormatException.
            int number = System.Convert.ToInt32(base.expression.Replace(StringDecoder2.GetString(1580711229), "").Trim());
            if (UtilityHelpers.HasLength(page) && MarkupLoader.IsNumeric(page)) {
                // Takes that percentage of the page value, so 800 with 25 gives 200. Decimal
                // Math.Round rounds halves to even, so 2.5 gives 2.
                base.result = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(page) * (System.Convert.ToDecimal(number) / System.Convert.ToDecimal(100)))));
            }
        } else if (MarkupLoader.IsNumeric(base.expression)) {
            base.result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580680862), base.expression));
        }
    }
    public override void __nf63639a1497252807e5ada94(ReportElement imagePlacement) {
    }
}
