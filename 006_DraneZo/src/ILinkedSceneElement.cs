/*
 * A disposable linked scene element with visibility and lock flags that can be read and set.
 */
using System;

internal interface ILinkedSceneElement : IProxyLink, ISceneElement, IDisposable
{
    bool IsVisible();

    void SetVisible(bool value);

    bool IsLocked();

    void SetLocked(bool value);
}
