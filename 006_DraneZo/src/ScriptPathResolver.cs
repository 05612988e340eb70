/*
 * Holds a name and a report element, starts inactive and disabled, and on resolve may set the
 * resolved value from markup property text or, for names in a reserved list, to the name itself.
 */
using System;

#nullable enable
internal sealed class ScriptPathResolver : ModelBase
{
    private string reservedNames = StringDecoder2.GetString(1580609435);
    public ScriptPathResolver(string name, ReportElement element)
    {
        base.eqwd = name;
        base.target = element;
        base.key = StringDecoder2.GetString(1580609096);
        base.isActive = false;
        base.isEnabled = false;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void __nb8defe3c7382b964bf469f5e()
    {
        if (base.eqwd.Equals(StringDecoder2.GetString(1580722336), StringComparison.Ordinal))
        {
            base.eqwe = MarkupLoader.GetPropertyText(base.target.context, StringDecoder2.GetString(1580724516));
        }
        // This check runs last, so a reserved name overrides the property text.
        if (UtilityHelpers.Contains(this.reservedNames, StringDecoder2.GetString(1580709144) + base.eqwd + StringDecoder2.GetString(1580709144), true))
        {
            base.eqwe = base.eqwd;
        }
    }
}
