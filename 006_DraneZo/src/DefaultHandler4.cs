/*
 * A fixed handler: its label and text come from string-table lookups, every name maps to index 0,
 * and applying it turns clipping off.
 */
#pragma warning disable 1591
internal sealed class DefaultHandler4 : ValueBase3
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string Label()
    {
        return StringTable5.Lookup(-844202019);
    }

    public override int GetIndex(string a)
    {
        return 0;
    }

    public override void ApplyState(RenderContext2 a)
    {
        a.GetState().SetClip(false, ClipMode2.None);
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-844202012);
    }

}
#pragma warning restore 1591
