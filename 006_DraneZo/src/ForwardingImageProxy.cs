/*
 * Forwards the IRangeSettings minimum and range accessors to whatever ApplyPendingTarget returns,
 * casting it on every call. Each get or set therefore acts on the current target. A target that
 * doesn't implement IRangeSettings makes the cast throw InvalidCastException.
 */
using System;

sealed class ForwardingImageProxy : DelegatingNode2, IRangeSettings, IContentWriter, IPropertySet, IDisposable
{
    [System.Runtime.CompilerServices.SpecialName]
    public float GetMinimum()
    {
        return ((IRangeSettings)ApplyPendingTarget()).GetMinimum();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetMinimum(float a)
    {
        ((IRangeSettings)ApplyPendingTarget()).SetMinimum(a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Tuple<float, float> GetRange()
    {
        return ((IRangeSettings)ApplyPendingTarget()).GetRange();
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetRange(System.Tuple<float, float> a)
    {
        ((IRangeSettings)ApplyPendingTarget()).SetRange(a);
    }
}
