/*
 * Computes gncz from the expression stored by the constructor, using ValueAccessor2.bwdu when
 * TextHelper.dxah accepts it, otherwise, when clmx matches a fixed marker, taking a rounded
 * percentage of a value read from the change event.
 */
using System;

internal sealed class PercentValueRule : NamedStepBase
{
    public PercentValueRule(string expression, ChangeEvent changeEvent)
    {
        gncy = expression;
        gncw = changeEvent;
    }

    public override void Attach(ChangeEvent changeEvent)
    {
    }

    public override void Recalculate()
    {
        if (TextHelper.dxah(gncy))
        {
            int num = ValueAccessor2.bwdu(StringTable2.GetString2(2122293990), gncy);
            gncz = num.ToString();
        }
        else
        {
            if (!StringMatcher.clmx(gncy, StringTable2.GetString2(2122301760), true))
            {
                // Other expressions leave gncz unchanged.
                return;
            }
            int percent = Convert.ToInt32(gncy.Replace(StringTable2.GetString2(2122301760), string.Empty).Trim());
            string text = TextHelper.dwza(gncw, StringTable2.GetString2(2122293990));
            if (StringMatcher.clml(text) && TextHelper.dxah(text))
            {
                // Example: text 250 and percent 10 give 25; decimal Math.Round rounds halves to
                // even, so 2.5 becomes 2.
                gncz = Convert.ToString(Math.Round(Convert.ToDecimal(text) * (Convert.ToDecimal(percent) / 100m)));
            }
        }
    }
}
