/*
 * Wraps three delegates as an IValueObserver: every OnNext, OnError and OnCompleted call goes
 * straight to the delegate given at creation. Instances come only from the Create overloads, which
 * fill in any callback left out with a shared default.
 */
using System;

internal sealed class ActionObserver<T0> : IValueObserver<T0>
{
    private Action<T0> onNext;
    private Action<Exception> onError;
    private Action onCompleted;

    private ActionObserver(Action<T0> next, Action<Exception> error, Action completed)
    {
        onNext = next;
        onError = error;
        onCompleted = completed;
    }

    public static readonly Action NoOp = delegate() { };
    /// <summary>
    /// This is the default error callback for the shorter Create overloads. It rethrows the
    /// exception it receives, so an error sent to an observer built without an error handler comes
    /// back to whoever called OnError.
    /// </summary>
    public static readonly Action<Exception> ThrowOnError = delegate(Exception b) { throw b; };

    public static IValueObserver<T0> Create(Action<T0> next)
    {
        return new ActionObserver<T0>(next, ThrowOnError, NoOp);
    }

    public static IValueObserver<T0> Create(Action<T0> next, Action completed)
    {
        return new ActionObserver<T0>(next, ThrowOnError, completed);
    }

    public static IValueObserver<T0> Create(Action<T0> next, Action<Exception> error, Action completed)
    {
        return new ActionObserver<T0>(next, error, completed);
    }

    public void OnNext(T0 value)
    {
        onNext(value);
    }

    public void OnError(Exception error)
    {
        onError(error);
    }

    public void OnCompleted()
    {
        onCompleted();
    }
}
