/*
 * Forwards the enabled flag to the inner object, which must be a FlaggedMarker or the cast throws
 * InvalidCastException.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class EnabledForwarder : StreamBase2, IPageSource, BlockBox, IContentWriter, IPropertySet, IDisposable
{
    [SpecialName]
    public bool IsEnabled2()
    {
      return ((FlaggedMarker)GetInner()).IsEnabled2();
    }

    [SpecialName]
    public void SetEnabled2(bool value)
    {
      ((FlaggedMarker)GetInner()).SetEnabled2(value);
    }
}
