using System;

/// <summary>
/// Registers an IEventObserver of T and returns an IDisposable for that registration.
/// </summary>
internal interface ISubscriber<T>
{
    IDisposable Subscribe(IEventObserver<T> observer);
}
