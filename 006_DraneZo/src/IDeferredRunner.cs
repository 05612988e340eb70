/*
 * Disposable runner that executes an Action under a CancellationToken and carries a jcd attribute.
 */
using System;
using System.Threading;

[jcd((oad)2)]
internal interface IDeferredRunner : System.IDisposable
{
    void Run(CancellationToken p0, System.Action p1);
}
