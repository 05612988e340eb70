/*
 * Fan-out subject that forwards OnNext, OnError and its third notification method to every live
 * subscriber. Subscribe wraps each handler in a Subscription kept in a shared list. Disposing a
 * subscription removes it from that list, and disposing the subject disposes all of its
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ObserverSubject<T0> : IStyleOwner<T0>, EventHandlerRef<T0>, IDisposable
{
	private sealed class Subscription : IDisposable
	{
		private EventHandlerRef<T0> observer;

		private ObserverSubject<T0> owner;

		public Subscription(ObserverSubject<T0> subject, EventHandlerRef<T0> handler)
		{
			owner = subject;
			observer = handler;
		}

		public void Dispose()
		{
			// Interlocked.Exchange clears the observer exactly once, so only the first Dispose
			// removes the entry and later calls return early.
			if (Interlocked.Exchange(ref observer, null) == null)
			{
				return;
			}
			owner.subscriptions.Remove(this);
			owner = null;
		}

		public EventHandlerRef<T0> GetObserver()
		{
			return observer;
		}
	}

	private readonly List<Subscription> subscriptions = new List<Subscription>();

	public ObserverSubject()
	{
	}

	public IDisposable Subscribe(EventHandlerRef<T0> handler)
	{
		Subscription subscription = new Subscription(this, handler);
		subscriptions.Add(subscription);
		return subscription;
	}

	public void OnNext(T0 val)
	{
		// Iterating a snapshot lets handlers subscribe or unsubscribe during delivery without
		// breaking the loop, and the null check skips a subscription disposed mid-loop.
		foreach (Subscription item in subscriptions.ToArray())
		{
			if (item.GetObserver() != null)
			{
				item.GetObserver().OnNext(val);
			}
		}
	}

	public void OnError(Exception error)
	{
		foreach (Subscription item in subscriptions.ToArray())
		{
			if (item.GetObserver() != null)
			{
				item.GetObserver().OnError(error);
			}
		}
	}

	public void __n1efef2db97e125e8bcd6a008()
	{
		foreach (Subscription item in subscriptions.ToArray())
		{
			if (item.GetObserver() != null)
			{
				item.GetObserver().__n1efef2db97e125e8bcd6a008();
			}
		}
	}

	/// <summary>
	/// With disposing false nothing happens. Otherwise a snapshot is disposed, because each Dispose
	/// removes itself from the live list.
	/// </summary>
	protected void DisposeManaged(bool disposing)
	{
		if (!disposing)
		{
			return;
		}
		foreach (Subscription item in subscriptions.ToArray())
		{
			item.Dispose();
		}
	}

	public void Dispose()
	{
		DisposeManaged(disposing: true);
		GC.SuppressFinalize(this);
	}
}
