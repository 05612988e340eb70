/*
 * Disposable object that accepts an IVisitor3.
 */
using System;

#pragma warning disable 1591

internal interface IConsumer : IDisposable
{
    void Accept(IVisitor3 visitor);
}
