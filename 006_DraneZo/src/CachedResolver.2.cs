/*
 * Returns the value cached on the visit for the context's type, and builds one only on a miss
 * while holding a lock on visit.duer. The second lookup inside the lock returns a value that
 * another thread stored while this one waited.
 */
using System;

internal sealed class CachedResolver : NodeConverter
{
	public static readonly NodeConverter Instance = new CachedResolver();

	public override object __ncaf49d441d68a3cf15833184(ContextHolder context, IVisitContext visit)
	{
		object value;
		Type type = context.GetContext().crbc();
		object result;
		if (visit.duey(type, out value))
		{
			result = value;
		}
		else
		{
			lock (visit.duer)
			{
				if (visit.duey(type, out value))
				{
					result = value;
				}
				else
				{
					value = context.GetLogger().__n1a04b6289ecfd68cce5bb456(visit.duev());
					IDisposable disposable = value as IDisposable;
					// Disposable values are passed to duex only when the context's ccqb flag is
					// set.
					if (disposable != null && context.GetContext().crba().ccqb())
					{
						visit.duex(disposable);
					}
					visit.duex(type, value);
					result = value;
				}
			}
		}
		return result;
	}
}
