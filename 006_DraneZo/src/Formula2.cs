internal sealed class Formula2
{
    private readonly string expression;

    /// <summary>
    /// A number is stored as its text form and parsed again on evaluation.
    /// </summary>
    internal Formula2(double value)
    {
        expression = ValueConverter5.FormatDoubleGeneral(value);
    }

    internal Formula2(string value)
    {
        // Input with no length is replaced by a decoded default expression.
        if (!UtilityHelpers.HasLength(value))
        {
            expression = StringDecoder2.GetString(1580706923);
            return;
        }
        expression = value;
    }

    internal double Evaluate(ILocaleNumberParser parser)
    {
        return NumberParser3.ParseDouble(expression, parser);
    }

    internal string GetExpression()
    {
        return expression;
    }
}
