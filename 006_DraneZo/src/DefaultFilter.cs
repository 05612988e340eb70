/*
 * Filter whose ApplyDefaults hands the context and a new DecodeError to FontSource2.crsz and
 * always returns true.
 */
using System;

[Serializable]
internal sealed class DefaultFilter : DefaultFilterBase
{
    public override string DescriptionText()
    {
        return StringTable2.ezih(936397146);
    }

    public override bool ApplyDefaults(RenderContext2 context)
    {
        FontSource2.crsz(context, new DecodeError());
        return true;
    }
}
