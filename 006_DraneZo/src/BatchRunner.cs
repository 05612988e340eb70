/*
 * Hands the items of a list, in index order, to a BoundedCache listener. SetListener must be
 * called before Refresh. Refresh claims indices from a lock-guarded counter and writes one item
 * per index. The counter is shared and never reset, so concurrent Refresh calls split the indices
 * between them, and a later Refresh starts after the last index claimed.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class BatchRunner<T> : IGenericStore<T>, IBufferPool<T> where T : class
{
	public BatchRunner(IList<T> collection)
	{
		if(collection == null)
			throw new ArgumentException(StringDecoder2.GetString(1580923116));

		workQueue = collection;
	}

	private volatile int counter;
	private readonly object syncRoot = new object();
	private readonly IList<T> workQueue;
	private BoundedCache<T> control;

	public BoundedCache<T> GetListener()
	{
		return control;
	}

	public void SetListener(BoundedCache<T> value)
	{
		control = value;
	}

	public int Order
	{
		get{ return int.MaxValue; }
	}

	public void OnPageSaved(int val) {}

	public void Refresh()
	{
		if(control == null)
			throw new ArgumentException(StringDecoder2.GetString(1581200409));

		try
		{
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
			// Stops once the listener can flush or write. For three items where neither becomes
			// true, indices 0 to 2 are written and index 3 ends the loop.
			while(!(control.CanFlush() || control.CanWrite()))
			{
				int workNum = GetNext();

				if(workNum >= workQueue.Count)
					break;

				control.Write(
                    new AnnotationId(workNum), 
					workQueue[workNum],
					string.Format(StringDecoder2.GetString(1580923122), workNum),
					this);
			}
		}
		catch(Exception ex)
		{
            control.OnError(ex);
		}
		finally
		{
			// Close runs on every exit path, errors included.
			control.Close();
			TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
		}
	}

	private int GetNext()
	{
        while (true)
        {
            try
            {
            	object lockObj = syncRoot;
            	bool lockTaken = false;
				try
				{
					Monitor.Enter(lockObj, ref lockTaken);
					return counter++;
				}
				finally
				{
                    if (lockTaken)
                        Monitor.Exit(lockObj);
				}
            }
            catch (System.Threading.ThreadInterruptedException) { }
        }
	}
}
