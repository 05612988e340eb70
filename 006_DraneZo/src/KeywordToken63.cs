/*
 * Action with a fixed looked-up name; Setup passes itself to cqmx, and entering or leaving does
 * nothing.
 */
using DraneZo;

#pragma warning disable 1591

sealed class KeywordToken63 : ActionBase3
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844705288);
    }

    public override void Setup()
    {
        cqmx(this);
    }

    public override void OnEnter(ChangeArgs args)
    {
    }

    public override void OnExit(ChangeArgs args)
    {
    }
}
