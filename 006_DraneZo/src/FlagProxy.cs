/*
 * Forwards the active and shown flags to the proxied target.
 */
using System;

internal sealed class FlagProxy : ProxyBase, IBooleanState, ISpanCollection, IDocumentNode5, IDisposable
{
    /// <summary>
    /// Each call casts GetTarget() to IBooleanState, so a target lacking that interface throws
    /// InvalidCastException.
    /// </summary>
    public bool IsActive()
    {
        return ((IBooleanState)GetTarget()).IsActive();
    }

    public void SetActive(bool value)
    {
        ((IBooleanState)GetTarget()).SetActive(value);
    }

    public bool IsShown()
    {
        return ((IBooleanState)GetTarget()).IsShown();
    }

    public void SetShown(bool value)
    {
        ((IBooleanState)GetTarget()).SetShown(value);
    }
}
