/*
 * Hands out reusable items, taking them first from a single lock-free cached slot, then from a
 * locked queue, and creating new ones through the repository only when both are empty. Returned
 * items are kept only if the repository accepts them and there is room; otherwise, and after
 * disposal, they are disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

/// <summary>Pool of reusable items.</summary>
/// <typeparam name="T">The type of the pooled item.</typeparam>
internal sealed class ObjectPool3<T> : ValueProvider<T>, IDisposable where T : class
{
	/// <summary>The create item method.</summary>
	private readonly Func<T> createItem;

	/// <summary>The release item method.</summary>
	private readonly Func<T, bool> releaseItem;

	/// <summary>The queued items count limit.</summary>
	private readonly int maxQueued;

	/// <summary>The current queued items count.</summary>
	private int queuedCount;

	/// <summary>The item queue.</summary>
	private readonly Queue<T> queue;

	/// <summary>The most recently returned item.</summary>
	private T cachedItem;

	/// <summary>The sync root object.</summary>
	private readonly object syncRoot;

	/// <summary>
	/// Determines that the current object has been disposed.
	/// </summary>
	private volatile bool disposed;

	public ObjectPool3(IRepository<T> repository, int maxSize)
	{
		// Get creates new items; Contains decides whether a returned item may be kept.
		createItem = repository.Get;
		releaseItem = repository.Contains;
		// One less than maxSize because cachedItem holds one more item; maxSize 4 keeps at most
		// one cached plus three queued.
		maxQueued = maxSize - 1;
		queue = new Queue<T>();
		syncRoot = ((ICollection)queue).SyncRoot;
	}

	/// <summary>Gets an item from the pool.</summary>
	/// <returns>The pooled or newly created item.</returns>
	public override T GetValue()
	{
		if (disposed)
		{
			throw new ObjectDisposedException(GetType().Name);
		}
		T item = cachedItem;
		// CompareExchange claims the cached item only if no other thread took it first; if one
		// did, the queue is tried.
		if (item != null && Interlocked.CompareExchange(ref cachedItem, null, item) == (object)item)
		{
			return item;
		}
		// Unlocked count check is a fast path; it is repeated under the lock because another
		// thread may have emptied the queue.
		if (queue.Count > 0)
		{
			lock (syncRoot)
			{
				if (queue.Count > 0)
				{
					item = queue.Dequeue();
					Interlocked.Decrement(ref queuedCount);
					return item;
				}
			}
		}
		return createItem();
	}

	/// <summary>Stores an item to the pool.</summary>
	/// <param name="item">The item that has been used.</param>
	public override void SetValue(T item)
	{
		if (disposed || !TryReturnItem(item))
		{
			ObjectPool3<T>.DisposeItem(item);
		}
	}

	/// <summary>
	/// Tries to return an item to the pool.
	/// </summary>
	/// <param name="item">The item instance.</param>
	/// <returns>
	/// False if the item has not been returned thus should be disposed by the pool.
	/// </returns>
	private bool TryReturnItem(T item)
	{
		if (!releaseItem(item))
		{
			return false;
		}
		// The single slot is tried first; if it is taken, a queue place is reserved by
		// incrementing queuedCount.
		if (cachedItem != null || Interlocked.CompareExchange(ref cachedItem, item, null) != null)
		{
			if (Interlocked.Increment(ref queuedCount) <= maxQueued)
			{
				lock (syncRoot)
				{
					queue.Enqueue(item);
				}
				return true;
			}
			// Undoes the reservation; with maxQueued 3, a fourth reservation sees 4, is rolled
			// back and the item is disposed.
			Interlocked.Decrement(ref queuedCount);
			return false;
		}
		return true;
	}

	/// <summary>Disposes the actual pool.</summary>
	public void Dispose()
	{
		// Set first so that later SetValue calls dispose items instead of storing them.
		disposed = true;
		ObjectPool3<T>.DisposeItem(cachedItem);
		cachedItem = null;
		while (queue.Count > 0)
		{
			ObjectPool3<T>.DisposeItem(queue.Dequeue());
		}
	}

	/// <summary>
	/// Disposes the specified <paramref name="item" />.
	/// </summary>
	/// <param name="item">The item to dispose.</param>
	private static void DisposeItem(T item)
	{
		// Items that do not implement IDisposable are simply dropped.
		IDisposable disposable = item as IDisposable;
		if (disposable != null)
		{
			disposable.Dispose();
		}
	}
}
