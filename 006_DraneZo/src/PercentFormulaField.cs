/*
 * Computes a style value from a formula. One special formula copies the parent's value for a
 * looked-up style key. A formula ending in a looked-up suffix takes that percentage of the owner's
 * own value, and a plain number is formatted.
 */
using System;

internal sealed class PercentFormulaField : ResourceBase
{
    public PercentFormulaField(string formula, ActionBase3 owner)
    {
        Formula = formula;
        Owner = owner;
        DefaultValue = StringTable5.Lookup(-844740210);
    }

    public override void Bind(ActionBase3 action)
    {
    }

    public override void Evaluate()
    {
        Value = DefaultValue;
        string baseValue = DocumentLoader2.GetStyleValue(Owner, StringTable5.Lookup(-844675437));

        if (Formula.Equals(StringTable5.Lookup(-844740205)))
        {
            Value = DocumentLoader2.GetStyleValue(Owner.Parent, StringTable5.Lookup(-844675437));
            return;
        }

        if (Formula.EndsWith(StringTable5.Lookup(-844751658)))
        {
            // The text left after removing the suffix must be a whole number, or Convert.ToInt32
            // throws a FormatException.
            int percent = Convert.ToInt32(Formula.Replace(StringTable5.Lookup(-844751658), string.Empty).Trim());
            // If the owner's value is empty or not numeric, Value stays the default.
            if (StreamCopier.IsNotEmpty(baseValue) && DocumentLoader2.IsNumericValue(baseValue))
            {
                // For a base of 200 and 25 percent, the share is 200 × 0.25 = 50; Math.Round on
                // decimal rounds halves to even, so 2.5 becomes 2.
                decimal share = Convert.ToDecimal(baseValue) * (Convert.ToDecimal(percent) / 100m);
                Value = Convert.ToString(Convert.ToInt32(Math.Round(share)));
                return;
            }
        }
        else if (DocumentLoader2.IsNumericValue(Formula))
        {
            Value = Convert.ToString(Formatter.Format(StringTable5.Lookup(-844675437), Formula));
        }
    }
}
