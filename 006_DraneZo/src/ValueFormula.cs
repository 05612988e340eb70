/*
 * Computes a result string eqwe from the formula text eqwd and a target ReportElement, starting
 * from the fixed key value. One fixed formula copies a property from the target's context. A
 * formula with a certain suffix scales the target's numeric property by that percentage, and any
 * other numeric formula goes through UnitParser.ParseLength.
 */
#nullable disable
using System;

internal sealed class ValueFormula : ModelBase
{
    public ValueFormula(string a, ReportElement b)
    {
        eqwd = a;
        target = b;
        key = StringDecoder2.GetString(1580722351);
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        string text = MarkupLoader.GetPropertyText(target, StringDecoder2.GetString(1580655337));
        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
        {
            eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580655337));
            return;
        }
        if (eqwd.EndsWith(StringDecoder2.GetString(1580711229)))
        {
            // Non-numeric text before the suffix makes Convert.ToInt32 throw a FormatException.
            int percent = Convert.ToInt32(eqwd.Replace(StringDecoder2.GetString(1580711229), string.Empty).Trim());
            if (UtilityHelpers.HasLength(text) && MarkupLoader.IsNumeric(text))
            {
                // Math.Round on decimal rounds halves to even. Target text 200 with 25 gives 50,
                // and text 5 with 50 gives 2.5, which rounds to 2. When the target text is empty
                // or not numeric, eqwe keeps the key.
                eqwe = Convert.ToString(Convert.ToInt32(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(percent) / Convert.ToDecimal(100)))));
                return;
            }
        }
        else if (MarkupLoader.IsNumeric(eqwd))
        {
            eqwe = Convert.ToString(UnitParser.ParseLength(StringDecoder2.GetString(1580655337), eqwd));
        }
    }
}
