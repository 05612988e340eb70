/// <summary>
/// Evaluate starts with result set to the preset key and reads a property text from the target's
/// context. When the expression equals one fixed string, result becomes the same property read from
/// the target itself. When the expression ends with a suffix, the rest is parsed as an integer,
/// which throws if it is not one. If the context text is non-empty and numeric, result is text ×
/// value / 100 rounded with decimal Math.Round, which rounds halves to even, so 10 and 25 give 2. A
/// numeric expression is instead passed to UnitParser.ParseLength. The other override is empty.
/// </summary>
internal sealed class PercentExpression : ModelBase
{
    public PercentExpression(string expression, ReportElement target)
    {
        this.expression = expression;
        this.target = target;
        isActive = false;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void Evaluate()
    {
        result = key;
        string text = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580693855));
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580693855));
        }
        else if (expression.EndsWith(StringDecoder2.GetString(1580711229)))
        {
            int value = System.Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            if (UtilityHelpers.HasLength(text) && MarkupLoader.IsNumeric(text))
            {
                result = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(text) * (System.Convert.ToDecimal(value) / System.Convert.ToDecimal(100)))));
            }
        }
        else if (MarkupLoader.IsNumeric(expression))
        {
            result = System.Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580693855), expression));
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
