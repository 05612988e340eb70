/*
 * Model that starts eqwe at a default key and switches it to its own name when that name appears
 * in a fixed decoded list.
 */
using System;

sealed class TargetResolver : ModelBase
{
    string knownValues = StringDecoder2.GetString(1580578938);
    
    public TargetResolver(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
        isActive = true;
        key = StringDecoder2.GetString(1580578991);
        isEnabled = false;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        // The name is wrapped in the same decoded delimiter on both sides before searching, so it
        // matches only a whole delimited entry, not part of a longer one.
        if (UtilityHelpers.Contains(knownValues, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
        {
            eqwe = eqwd;
        }
    }
}
