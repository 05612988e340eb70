/*
 * A model value whose text eqwe starts as the fixed key. It switches to the value's own name when
 * that name, wrapped in delimiters, occurs in the name list, or to a property of the target's
 * context for one specific name.
 */
using System;

// ReSharper disable once CheckNamespace
internal sealed class TemplateValue : ModelBase
{
    private string names = StringDecoder2.GetString(1580609058);

    public TemplateValue(string name, ReportElement element)
    {
        eqwd = name;
        target = element;
        key = StringDecoder2.GetString(1580722351);
        isActive = true;
        isEnabled = false;
    }

    public override void __nb8defe3c7382b964bf469f5e()
    {
        eqwe = key;
        if (UtilityHelpers.Contains(names, StringDecoder2.GetString(1580709144) + eqwd + StringDecoder2.GetString(1580709144), true))
            eqwe = eqwd;
        // This check runs last, so it overrides a match in the name list.
        if (eqwd.Equals(StringDecoder2.GetString(1580722336)))
            eqwe = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580658370));
    }

    public override void __nf63639a1497252807e5ada94(ReportElement a)
    {
    }
}
