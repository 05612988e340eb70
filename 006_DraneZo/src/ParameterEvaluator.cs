/// <summary>
/// Evaluates a stored expression for a report element and puts the result in eqwe. The evaluation
/// starts from a decoded default key.
/// </summary>
internal sealed class ParameterEvaluator : ModelBase
{
    public ParameterEvaluator(string expression, ReportElement element)
    {
        eqwd = expression;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580706923);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    /// <summary>
    /// A decoded keyword reads property text from the target's context. A numeric expression is
    /// parsed as a length and stored as its decimal text. Anything else keeps the default key.
    /// </summary>
    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580679396));
            return;
        }
        if (MarkupLoader.IsNumeric(eqwd))
        {
            int length = UnitParser.ParseLength(StringDecoder2.GetString(1580679396), eqwd);
            eqwe = length.ToString();
        }
    }
}
