/*
 * Declares a disposable runner that executes an action under a CancellationToken.
 */
using System;
using System.Threading;

[Attribute2((IAttributeValue2)2)]
internal interface ICancellableTask : IDisposable
{
    void Run(CancellationToken token, Action action);
}
