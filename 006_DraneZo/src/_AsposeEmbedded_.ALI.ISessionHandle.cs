/*
 * Disposable session handle that is also a resource, content session and element node, with
 * open-state get/set.
 */
using System;

internal interface ISessionHandle : IResource, IContentSession, IElementNode3, IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
