/// <summary>
/// Hands out queued items paired with a rising sequence number (1, 2, 3 and so on). Each pass first
/// tries to dequeue under the private gate, and returns (-1, null) when the queue is empty and
/// WasClaimed is true. Otherwise it rechecks the count under the writer's shared lock. If the queue
/// is still empty, it either claims through TryClaim or sleeps indefinitely until the thread is
/// interrupted, and then loops. An interrupt at any wait is logged and restarts the loop.
/// </summary>
internal sealed class SequencedQueueReader<T> : QueuedPool<T> where T : class
{
	private readonly ReentrantMutex syncLock;

	private volatile int sequence;

	private object gate = new object();

	public SequencedQueueReader(RetryingWriter<T> writer)
		: base(writer)
	{
		syncLock = writer.GetSyncLock();
	}

	public override System.Collections.Generic.KeyValuePair<int, T> TakeNext()
	{
		System.Collections.Generic.KeyValuePair<int, T> result;
		while (true)
		{
			object obj;
			try
			{
				obj = gate;
				bool lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(obj, ref lockTaken);
					if (GetCount() > 0)
					{
						// The increment happens inside the gate, so two readers never receive the
						// same number.
						int next = sequence + 1;
						sequence = next;
						result = new System.Collections.Generic.KeyValuePair<int, T>(next, Dequeue());
						break;
					}
					if (WasClaimed())
					{
						result = new System.Collections.Generic.KeyValuePair<int, T>(-1, null);
						break;
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(obj);
					}
				}
			}
			catch (System.Threading.ThreadInterruptedException)
			{
				TraceLog.WriteEntry(StringDecoder2.GetString(1580922982), this);
				continue;
			}
			try
			{
				syncLock.Enter();
			}
			catch (System.Threading.ThreadInterruptedException)
			{
				TraceLog.WriteEntry(StringDecoder2.GetString(1580922982), this);
				continue;
			}
			if (GetCount() > 0)
			{
				syncLock.Exit();
			}
			else if (TryClaim())
			{
				syncLock.Exit();
				Acquire();
			}
			else
			{
				syncLock.Exit();
				Acquire();
				TraceLog.WriteEntry(StringDecoder2.GetString(1580922880), this);
				try
				{
					System.Threading.Thread.Sleep(-1);
				}
				catch (System.Threading.ThreadInterruptedException)
				{
					TraceLog.WriteEntry(StringDecoder2.GetString(1580922982), this);
				}
			}
		}
		return result;
	}
}
