/*
 * Adds an open state to a disposable resource handle and node.
 */
using System;

internal interface IResourceSession : IResourceHandle, INode2, IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
