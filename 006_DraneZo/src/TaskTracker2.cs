using System;
using System.Collections.Generic;

// Reader that tracks values resolved later
internal sealed class TaskTracker2 : IChainedReader
{
    private readonly IChainedReader inner;

    public TaskTracker2(IChainedReader paramz)
    {
        // A null inner reader fails right away instead of on first use.
        inner = paramz ?? throw new ArgumentNullException(nameof(paramz));
    }

	// The container of values that may appear as dictionary parameters,
	// nested model dictionaries or some auxiliary metadata attributes
	private sealed class ErrorDictionary : Dictionary<AnchorValue, PendingResult>, IRefreshable
	{
		// Check if some of dictionary parameters whose values have not been resolved, yet
		public void Refresh()
		{
			PendingResult cache = default;
			TypeAliasSymbol symbol = default;
			foreach (PendingResult data in Values)
			{
				// The first value that is still unresolved is reported using its symbol's
				// positions and target.
				if (!data.IsCompleted())
				{
					cache = data;
					symbol = cache.error;
					throw new ResourceException(symbol.GetFirst(), symbol.GetSecond(),
						$"Loop within a model {symbol.GetTarget()}");
				}
			}
		}
	}

	// The wrapper that ensures control of value resolving status
	private sealed class PendingResult : IActionQueue
	{
		private Action<object> handlers;
		private bool completed;
		private object result;

		public readonly TypeAliasSymbol error;

		public PendingResult(TypeAliasSymbol param)
		{
			error = param;
		}

		// In the case when supported instance is used
		public PendingResult(object value)
		{
			// A value given at construction is already complete, so calling SetResult on it
			// throws.
			SetCompleted(true);
			result = value;
		}

		public void OnEnqueue(Action<object> value)
		{
			// A compare-exchange retry loop combines delegates without locking, so concurrent
			// subscriptions are never lost.
			var handler = handlers;
			Action<object> orgHandlers;
			do
			{
				orgHandlers = handler;
				Action<object> newHandlers = (Action<object>)Delegate.Combine(orgHandlers, value);
				handler = System.Threading.Interlocked.CompareExchange(ref handlers,
					newHandlers, orgHandlers);
			} while (handler != orgHandlers);
		}

		public void OnDequeue(Action<object> value)
		{
			var handler = handlers;
			Action<object> orgHandlers;
			do
			{
				orgHandlers = handler;
				Action<object> newHandlers = (Action<object>)Delegate.Remove(orgHandlers, value);
				handler = System.Threading.Interlocked.CompareExchange(ref handlers,
					newHandlers, orgHandlers);
			} while (handler != orgHandlers);
		}

		public bool IsCompleted()
		{
			return completed;
		}

		private void SetCompleted(bool value)
		{
			completed = value;
		}

		public object GetResult()
		{
			if (!IsCompleted())
			{
				throw new InvalidOperationException(
					"Attempt to get value when the one has not been resolved, yet");
			}
			return result;
		}

		public void SetResult(object value)
		{
			if (IsCompleted())
			{
				throw new InvalidOperationException(
					"Duplicated resolving of a parameter value has been attempted");
			}
			// The flag is set before the handlers run, so a handler can read GetResult, but a
			// second SetResult made from inside a handler throws.
			SetCompleted(true);
			result = value;
			// Handlers added after completion are never invoked.
			handlers?.Invoke(value);
		}
	}
}
