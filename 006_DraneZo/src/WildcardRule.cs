/// <summary>
/// A rule created inactive and disabled. It sets its result to the expression only when the
/// expression, with a delimiter string added on both sides, is found in a fixed string of allowed
/// values.
/// </summary>
internal sealed class WildcardRule : ModelBase
{
    private string allowedValues = StringDecoder2.GetString(1580633970);
    public WildcardRule(string a, ReportElement b)
    {
        expression = a;
        target = b;
        key = StringDecoder2.GetString(1580717535);
        isActive = false;
        isEnabled = false;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement a) { }
    public override void Evaluate()
    {
        // When the lookup fails, result is left as it was.
        if (UtilityHelpers.Contains(allowedValues, StringDecoder2.GetString(1580709144) + expression + StringDecoder2.GetString(1580709144), true))
        {
            result = expression;
        }
    }
}
