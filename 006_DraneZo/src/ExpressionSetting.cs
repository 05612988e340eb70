/*
 * An abstract setting that turns a raw string into a result string when Resolve runs, with each
 * subclass naming its value through ValueName. The raw text may first be replaced by the parent's
 * attribute of that name. A percentage-suffixed value then scales the offset width, and a numeric
 * value goes to Formatter.Evaluate.
 */
using System;

internal abstract class ExpressionSetting : NoOpVisitorBase
{
    protected abstract string ValueName();
    
    public ExpressionSetting(string rawValue, ActionBase3 context)
    {
        this.context = context;
        this.rawValue = rawValue;
        defaultValue = StringTable5.Lookup(-844755877);
        isResolved = false;
        isActive = true;
    }
    
    public override void Resolve()
    {
        result = this.defaultValue;
        if (rawValue.Equals(StringTable5.Lookup(-844740205)))
        {
            rawValue = DocumentLoader2.GetAttributeText(context.parent, ValueName());
        }
        if (StreamCopier.EndsWith(rawValue, StringTable5.Lookup(-844751658), true))
        {
            var value = DocumentLoader2.GetOffsetWidth(context);
            var value2 = System.Convert.ToInt32(rawValue.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
            // Decimal arithmetic with Math.Round's default to-even rounding applies. For example,
            // width 25 at 50 gives 12.5, which becomes "12".
            result = System.Convert.ToString(System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(value) * (System.Convert.ToDecimal(value2) / System.Convert.ToDecimal(100)))));
        }
        else if (DocumentLoader2.IsNumericValue(rawValue))
        {
            result = Formatter.Evaluate(ValueName(), rawValue).ToString();
        }
    }
}
