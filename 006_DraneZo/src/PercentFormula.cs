/*
 * Turns a size expression into an integer result, relative to a base size parsed from one of the
 * target's attributes. The result starts as the key and keeps it when no branch applies. A
 * trailing marker, which is also the last entry in unitSuffixes, means a percentage of the base. A
 * bare number multiplies the base. A number that carries a unit goes to UnitParser. One exact
 * expression instead reads property text from the target's context.
 */
using System;

internal sealed class PercentFormula : ModelBase {
    private string[] unitSuffixes = new string[]{StringDecoder2.GetString(1580709982), StringDecoder2.GetString(1580723008), StringDecoder2.GetString(1580723068), StringDecoder2.GetString(1580723035), StringDecoder2.GetString(1580723026), StringDecoder2.GetString(1580723045), StringDecoder2.GetString(1580722358), StringDecoder2.GetString(1580711229)};
    public PercentFormula(string expression, ReportElement target) {
        this.expression = expression;
        this.target = target;
        key = StringDecoder2.GetString(1580671978);
        isActive = true;
        isEnabled = true;
    }
    public override void Evaluate() {
        result = key;
        int baseSize = UnitParser.ParseLength(StringDecoder2.GetString(1580726158), target.Attributes[StringDecoder2.GetString(1580726158)] as string);
        // An expression is unitless when it contains none of the suffixes. Because the marker is
        // among them, a percentage is never unitless.
        bool unitless = true;
        foreach (string suffix in unitSuffixes) {
            if (UtilityHelpers.Contains(expression, suffix, true)) {
                unitless = false;
                break;
            }
        }
        if (expression.Equals(StringDecoder2.GetString(1580722336))) {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580725868));
            return;
        }
        if (expression.EndsWith(StringDecoder2.GetString(1580711229))) {
            if (target.Attributes.ContainsKey(StringDecoder2.GetString(1580726158))) {
                string number = expression.Trim().Replace(StringDecoder2.GetString(1580711229), string.Empty);
                if (MarkupLoader.IsNumeric(number)) {
                    // Example: a base of 200 and "25" give 200 × 0.25 = 50. Math.Round on a
                    // decimal rounds halves to even.
                    result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(baseSize) * (Convert.ToDecimal(number) / Convert.ToDecimal(100)))));
                    return;
                }
            }
        } else {
            if (unitless && MarkupLoader.IsNumeric(expression)) {
                // Example: "1.5" with a base of 12 gives 18.
                result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(expression) * Convert.ToDecimal(baseSize))));
                return;
            }
            if (MarkupLoader.IsNumeric(expression)) {
                result = Convert.ToString(UnitParser.ParseLength(this));
            }
        }
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element) {
    }
}
