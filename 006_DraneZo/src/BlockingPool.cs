/*
 * Hands out queued items to consumer threads, giving each taken item an increasing id, or id -1
 * with a null item when nothing can be taken. All queue checks run under one lock. A thread that
 * finds nothing to take sleeps outside the lock until it is interrupted, then loops back to check
 * again.
 */
using System.Collections.Generic;
using System.Threading;

internal sealed class BlockingPool<T0> : QueuedPool<T0> where T0 : class
{
	private volatile int			lastId			 = 0  ; 
	private volatile Thread			waitingThread			 = null  ; 

	private object syncRoot = new object();

	/// <summary>
	/// Managed thread ids of threads that have taken an item. A thread that finds nothing leaves
	/// this list, and Acquire is called only when that leaves the list empty.
	/// </summary>
	private readonly List<int>	consumerThreads = new List<int>();

	public BlockingPool(QueueWorker<T0> worker) : base(worker)
	{
	}

	public override KeyValuePair<int, T0> TakeNext()
	{
		KeyValuePair<int, T0> keyValuePair;
		int managedThreadId = Thread.CurrentThread.ManagedThreadId;

		while (true)
		{
			if (IsEmpty())
			{
				TraceLog.WriteEntry(StringDecoder2.GetString(1580922940), this);
				return new KeyValuePair<int, T0>(-1, default(T0));
			}
			try
			{
				lock (this.syncRoot)
				{
					if (this.GetCount() > 0)
					{
						if (!consumerThreads.Contains(managedThreadId))
							consumerThreads.Add(managedThreadId);

						// The counter starts at 0 and is raised under the lock, so the first item
						// gets id 1.
						int id = (lastId += 1);
						T0 item = this.Dequeue();
						keyValuePair = new KeyValuePair<int, T0>(id, item);
						break;
					}
					else if (this.WasClaimed())
					{
						keyValuePair = new KeyValuePair<int, T0>(-1, default(T0));
						break;
					}
					else if (this.TryClaim())
					{
						this.Release();
						continue;
					}
					else if (this.WasClaimed())
					{
						keyValuePair = new KeyValuePair<int, T0>(-1, default(T0));
						break;
					}
					else
					{
						if (consumerThreads.Contains(managedThreadId) && consumerThreads.Remove(managedThreadId) &&
							consumerThreads.Count == 0)
							this.Acquire();
					}
				}
				TraceLog.WriteEntry(StringDecoder2.GetString(1580922880), this);
				// An infinite sleep that only Thread.Interrupt on this thread ends; the catch
				// below sends the loop back to the emptiness check.
				Thread.Sleep(-1);
			}
			catch (ThreadInterruptedException)
			{
				TraceLog.WriteEntry(StringDecoder2.GetString(1580922982), this);
			}
		}
		return keyValuePair;
	}
}
