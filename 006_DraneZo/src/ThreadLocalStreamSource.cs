/*
 * Wraps another data source and, while a hold is active, gives each calling thread one cached
 * stream opened from it. BeginHold and EndHold count nested holds under a lock on the stream
 * table. When the count reaches zero, EndHold disposes and forgets the calling thread's cached
 * stream. Outside a hold, each OpenStream call opens a fresh stream from the inner source.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class ThreadLocalStreamSource : IDataSource2
{
	public override object Clone()
	{
		// The clone shares the inner source but starts with no holds and an empty stream cache.
		return new ThreadLocalStreamSource(this.inner);
	}

	public ThreadLocalStreamSource(IDataSource2 streamSource)
	{
		this.inner = streamSource;
		this.SetIdentifier(streamSource.GetIdentifier());
		this.holdCount = 0;
	}

	public void BeginHold()
	{
		lock (this.streams)
		{
			int num = this.holdCount;
			this.holdCount = num + 1;
		}
	}

	public void EndHold()
	{
		lock (this.streams)
		{
			if (this.holdCount > 0)
			{
				int num = this.holdCount;
				this.holdCount = num - 1;
			}
			// Also runs when EndHold is called with no active hold, disposing the thread's cached
			// stream if there is one.
			if (this.holdCount == 0)
			{
				int managedThreadId = Thread.CurrentThread.ManagedThreadId;
				Stream stream;
				if (this.streams.TryGetValue(managedThreadId, out stream))
				{
					stream.Dispose();
					this.streams.Remove(managedThreadId);
				}
			}
		}
	}

	public IDataSource2 GetInner()
	{
		return this.inner;
	}

	public override Stream OpenStream()
	{
		lock (this.streams)
		{
			if (this.holdCount > 0)
			{
				int managedThreadId = Thread.CurrentThread.ManagedThreadId;
				Stream stream;
				if (!this.streams.TryGetValue(managedThreadId, out stream))
				{
					stream = this.inner.OpenStream();
					this.streams[managedThreadId] = stream;
				}
				return stream;
			}
		}
		// Outside a hold, the caller owns the returned stream.
		return this.inner.OpenStream();
	}

	public override bool CanRelease()
	{
		// A held source reports that it cannot be released.
		if (this.holdCount > 0)
		{
			return false;
		}
		return base.CanRelease();
	}

	private IDataSource2 inner;

	private int holdCount;

	private Dictionary<int, Stream> streams = new Dictionary<int, Stream>();
}
