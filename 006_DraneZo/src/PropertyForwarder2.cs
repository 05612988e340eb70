/*
 * Decorator that exposes the IPrintable enabled state, matrix and width bounds by forwarding every
 * get and set to the object that ApplyPendingTarget returns.
 */
using System;

/// <summary>
/// Forwards printing and layout properties to the pending target.
/// </summary>
internal sealed class PropertyForwarder2 : SpriteDecorator, IPrintable, ILayoutState, IPropertySet, IDisposable
{
    public bool GetEnabled()
    {
        // ApplyPendingTarget runs again on every access, and its result must implement IPrintable
        // or the cast throws InvalidCastException.
        return ((IPrintable)ApplyPendingTarget()).GetEnabled();
    }

    public void SetEnabled(bool value)
    {
        ((IPrintable)ApplyPendingTarget()).SetEnabled(value);
    }

    public FilterPrimitive GetMatrix()
    {
        return ((IPrintable)ApplyPendingTarget()).GetMatrix();
    }

    public void SetMatrix(FilterPrimitive value)
    {
        ((IPrintable)ApplyPendingTarget()).SetMatrix(value);
    }

    public float? GetMinWidth()
    {
        return ((IPrintable)ApplyPendingTarget()).GetMinWidth();
    }

    public void SetMinWidth(float? value)
    {
        ((IPrintable)ApplyPendingTarget()).SetMinWidth(value);
    }

    public float? GetMaxWidth()
    {
        return ((IPrintable)ApplyPendingTarget()).GetMaxWidth();
    }

    public void SetMaxWidth(float? value)
    {
        ((IPrintable)ApplyPendingTarget()).SetMaxWidth(value);
    }
}
