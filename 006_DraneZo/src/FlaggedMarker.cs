/*
 * Marker that always reports itself as reversed and clipped with the Flagged kind. It also stores
 * an enabled flag, which starts false and changes only through SetEnabled2.
 */
using System;

internal sealed class FlaggedMarker : EmptyMarker, IPageSource, BlockBox, IContentWriter, IPropertySet, IDisposable
{
    private bool isEnabled;

    public override bool IsReversed()
    {
        return true;
    }

    public override bool IsClipped()
    {
        return true;
    }

    public override NodeKind8 Font()
    {
        return NodeKind8.Flagged;
    }

    public bool IsEnabled2()
    {
        return isEnabled;
    }

    public void SetEnabled2(bool value)
    {
        isEnabled = value;
    }
}
