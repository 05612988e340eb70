/*
 * Disposable element with separate open and closed flags, each with its own getter and setter.
 */
using System;

internal interface IToggleElement : IInfoNode, IElementNode, IDisposable
{
    bool IsOpen();
    void SetOpen(bool open);
    bool IsClosed();
    void SetClosed(bool closed);
}
