/*
 * Resolves an expression string to a result on Evaluate, starting from a decoded default value.
 * One decoded keyword is first replaced by the context attribute named by GetFormatName. An
 * expression containing a decoded marker is read as a percentage of the element's margin offset.
 * Otherwise, a numeric expression is parsed as a length for that format.
 */
using System;

internal abstract partial class ValueExpression : NoOpVisitor
{
    protected abstract string GetFormatName();

    public ValueExpression(string expression, ReportElement element)
    {
        this.expression = expression;
        context = element;
        defaultValue = StringDecoder2.GetString(1580706923);
        isResolved = false;
        allowEmpty = true;
    }

    public override void Evaluate()
    {
        result = defaultValue;
        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            expression = MarkupLoader.GetAttributeValue(context.context, GetFormatName());
        }
        if (UtilityHelpers.Contains(expression, StringDecoder2.GetString(1580711229), true))
        {
            int offset = MarkupLoader.GetMarginOffset(context);
            int percent = Convert.ToInt32(expression.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            // decimal Math.Round rounds halves to even; for example, offset 10 and percent 25 give
            // 2.5, which becomes "2", while offset 200 and percent 15 give "30".
            result = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(offset) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
            // The percentage result is final, so the numeric parse is skipped.
            return;
        }
        if (MarkupLoader.IsNumeric(expression))
        {
            result = UnitParser.ParseLength(GetFormatName(), expression).ToString();
        }
    }
}
