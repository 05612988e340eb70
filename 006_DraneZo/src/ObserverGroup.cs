/*
 * Fans notifications out to every subscribed observer and acts as an observer itself. Subscribe
 * adds a Subscription to a list and returns it as the handle. Disposing the handle removes that
 * entry. OnNext, OnError and OnCompleted each iterate over a snapshot of the list, so
 * subscriptions added or disposed during a callback do not disturb the loop in progress.
 * Subscribing the same observer twice creates two entries, and that observer is notified twice.
 * Disposing the group disposes every current subscription. No completed or error state is stored,
 * so later notifications still reach the observers that remain.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ObserverGroup<T> : ISubscribable<T>, IValueObserver<T>, IDisposable
{
    #region Nested Classes

    private sealed class Subscription : IDisposable
    {
        #region Fields

        private IValueObserver<T> _observer;

        private ObserverGroup<T> _owner;

        #endregion // Fields

        #region Constructor

        public Subscription(ObserverGroup<T> owner, IValueObserver<T> observer)
        {
            _owner = owner;
            _observer = observer;
        }

        #endregion // Constructor

        #region Public Methods

        public void Dispose()
        {
            // The atomic swap lets only the first Dispose call proceed. Any later call sees null
            // and returns without touching the owner.
            if (Interlocked.Exchange(ref _observer, null) == null)
            {
                return;
            }

            _owner._observers.Remove(this);
            _owner = null;
        }

        public IValueObserver<T> GetObserver()
        {
            return _observer;
        }

        #endregion // Public Methods
    }

    #endregion // Nested Classes

    #region Constructors

    public ObserverGroup()
    {
    }

    #endregion // Constructors

    #region Fields

    private readonly List<Subscription> _observers = new List<Subscription>();

    #endregion // Fields

    #region Public Methods

    public IDisposable Subscribe(IValueObserver<T> observer)
    {
        var subscription = new Subscription(this, observer);
        _observers.Add(subscription);

        return subscription;
    }

    public void OnNext(T value)
    {
        // A subscription disposed after the snapshot was taken has a null observer, and the
        // null-conditional call skips it.
        foreach (var subscription in _observers.ToArray())
        {
            var current = subscription.GetObserver();

            current?.OnNext(value);
        }
    }

    public void OnError(Exception error)
    {
        foreach (var subscription in _observers.ToArray())
        {
            var current = subscription.GetObserver();

            current?.OnError(error);
        }
    }

    public void OnCompleted()
    {
        foreach (var subscription in _observers.ToArray())
        {
            var current = subscription.GetObserver();

            current?.OnCompleted();
        }
    }

    #endregion // Public Methods

    #region IDisposable Members

    protected void Dispose21(bool disposing)
    {
        if (!disposing)
            return;

        // A snapshot is needed here because each Dispose removes its own entry from _observers.
        foreach (var observer in _observers.ToArray())
        {
            observer.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose21(true);
        // Suppress finalization.
        GC.SuppressFinalize(this);
    }

    #endregion // IDisposable Members
}
