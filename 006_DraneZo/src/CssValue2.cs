/*
 * Base for CSS values that must be resolved against an evaluation context, with helpers that
 * resolve any value and parse a tagged measurement into an expression.
 */
#region Using directives
#endregion

internal abstract class CssValue2 : NotSupportedWriter
{
    public abstract CssValue2 Resolve(EvaluationContext context, EvaluationOptions stack);

    /// <summary>
    /// Values that are not CssValue2, null included, come back unchanged.
    /// </summary>
    public static CssValue3 ResolveValue(CssValue3 v, EvaluationContext context, EvaluationOptions stack)
    {
        CssValue2 value = null;
        if (v is CssValue2 p)
        {
            value = p;
        }

        if (value != null)
        {
            return value.Resolve(context, stack);
        }

        return v;
    }

    internal static CssValue3 ParseValue(IMeasurement cs)
    {
        // Any tag other than 66 yields null instead of an error.
        if (cs.GetInt16() != 66)
        {
            return null;
        }

        var parser = new ExpressionParser3(cs);

        return parser.ParseExpression();
    }
}
