/*
 * Disposable scene element that is also a proxy marker and a proxy link. It has get and set pairs
 * for depth, offset, width and a lock flag, and for two Coordinate2 values: owner and handle.
 */
using System;

internal interface IProxyTarget : IProxyMarker, IProxyLink, ISceneElement, IDisposable
{
    int GetDepth();
    void SetDepth(int depth);
    Coordinate2 GetOwner2();
    void SetOwner(Coordinate2 owner);
    bool GetIsLocked();
    void SetIsLocked(bool isLocked);
    int GetOffset();
    void SetOffset(int offset);
    int GetWidth();
    void SetWidth(int width);
    Coordinate2 GetHandle();
    void SetHandle(Coordinate2 handle);
}
