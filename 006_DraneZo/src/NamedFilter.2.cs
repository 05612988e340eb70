/*
 * Filter whose ApplyTo passes apur to a method on the context and always returns true.
 */
using System;

[Serializable]
internal sealed class NamedFilter : FilterBase
{
    public override string DisplayTitle()
    {
        return StringTable2.ezih(936617906);
    }

    public override bool ApplyTo(RenderContext2 context)
    {
        context.__n3571f72049776f893f95dcc1(apur);
        return true;
    }
}
