/*
 * Disposable visual sequence and block source with enabled and visible flags.
 */
using System;

internal interface IToggleable : IVisualSequence, IBlockSource2, IDisposable
{
    bool IsEnabled();
    void SetEnabled(bool enabled);
    bool IsVisible();
    void SetVisible(bool visible);
}
