/*
 * Adapts up to three delegates into an IEventListener2<T0>. Handle, Error and Complete each call
 * the matching stored delegate directly. The constructor is private, so instances come only from
 * the Create overloads. Those overloads fill in any handler the caller leaves out with a shared
 * default.
 */
using System;

internal sealed class ActionObserver<T0> : IEventListener2<T0>
{
    private Action<T0> onValue;
    private Action<Exception> onError;
    private Action onCompleted;

    private ActionObserver(Action<T0> onValue, Action<Exception> onException, Action onCompleted)
    {
        this.onValue = onValue;
        onError = onException;
        this.onCompleted = onCompleted;
    }

    /// <summary>
    /// Default completion handler: invoking it has no effect.
    /// </summary>
    public static readonly Action EmptyCompleted = new Action(Sentinels.instance.DoNothing);
    /// <summary>
    /// Default error handler: it throws the received exception again, so an Error call without a
    /// custom handler ends in an exception at the caller.
    /// </summary>
    public static readonly Action<Exception> ThrowOnError = new Action<Exception>(Sentinels.instance.Rethrow);

    public static IEventListener2<T0> Create(Action<T0> onValue)
    {
        return new ActionObserver<T0>(onValue, ThrowOnError, EmptyCompleted);
    }

    public static IEventListener2<T0> Create(Action<T0> onValue, Action onCompleted)
    {
        return new ActionObserver<T0>(onValue, ThrowOnError, onCompleted);
    }

    public static IEventListener2<T0> Create(Action<T0> onValue, Action<Exception> onException, Action onCompleted)
    {
        return new ActionObserver<T0>(onValue, onException, onCompleted);
    }

    public void Handle(T0 value)
    {
        onValue(value);
    }

    public void Error(Exception exception)
    {
        onError(exception);
    }

    public void Complete()
    {
        onCompleted();
    }

    [Serializable]
    private sealed class Sentinels
    {
        /// <summary>
        /// One shared instance whose methods back both default delegates above.
        /// </summary>
        public static readonly Sentinels instance = new Sentinels();

        internal void DoNothing()
        {
        }

        internal void Rethrow(Exception exception)
        {
            throw exception;
        }
    }
}
