/*
 * Disposable node that combines ahp and scope building, with an open flag that can be read and
 * set.
 */
using System;

internal interface IOutputStream : ahp, IScopeBuilder, INode, System.IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
}
