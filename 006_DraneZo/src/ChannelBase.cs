/*
 * Declares a disposable runner that executes an action under a cancellation token.
 */
using System;
using System.Threading;
internal interface ChannelBase : System.IDisposable {
    void Run(System.Threading.CancellationToken cancellationToken, System.Action action);
}
