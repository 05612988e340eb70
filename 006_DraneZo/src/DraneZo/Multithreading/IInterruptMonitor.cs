/*
 * Declares a disposable monitor that exposes a cancellation token and can request an interrupt.
 */
using System;
using System.Threading;

namespace DraneZo.Multithreading
{
    public interface IInterruptMonitor : IDisposable
    {
        CancellationToken CancellationToken { get; }

        void Interrupt();
    }
}
