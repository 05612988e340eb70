/*
 * Evaluates a style expression for a report element: it picks a result value and collects the
 * numeric pieces of a percent-separated expression into Pattern.
 */
using System.Collections;

internal sealed class ListArgumentEvaluator : ModelBase
{
    private string _knownValues = StringDecoder2.GetString(1580680643);
    public ArrayList Pattern = new ArrayList();

    public ListArgumentEvaluator(string style, ReportElement element)
    {
        expression = style;
        target = element;
        isActive = true;
    }

    public override void Evaluate()
    {
        // result starts as key, and each later test that matches overwrites it, so the last
        // matching rule wins.
        result = key;
        // The expression is wrapped in the same delimiter on both sides before the lookup in
        // _knownValues, so only a whole delimited entry matches.
        if (UtilityHelpers.Contains(_knownValues, StringDecoder2.GetString(1580709144) + expression + StringDecoder2.GetString(1580709144), true))
        {
            result = expression;
        }

        if (expression.Equals(StringDecoder2.GetString(1580722336)))
        {
            result = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580680586));
        }

        if (UtilityHelpers.Contains(expression, "%", true))
        {
            // Each piece is trimmed, and pieces that are empty or for which ParseIntegerRounded
            // returns int.MinValue are skipped.
            foreach (string strFullVal in UtilityHelpers.SplitWithDelimiters(expression, new char[] { '%' }))
            {
                if (strFullVal.Trim().Length > 0 && ValueConverter5.ParseIntegerRounded(strFullVal.Trim()) != int.MinValue)
                {
                    this.Pattern.Add(strFullVal.Trim());
                }
            }
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
}
