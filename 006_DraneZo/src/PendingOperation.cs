/*
 * Implements a waitable, cancellable asynchronous operation whose outcome is kept as bit flags in
 * one integer, `state`, which is updated with compare-and-swap or `Interlocked.Exchange`. Execute
 * runs the wrapped AsyncOperation and records its exceptions. Finish then sets the faulted,
 * canceled or ran-to-completion flag, sets the wait handle and runs continuations. Continuations
 * share one slot that holds nothing, a single Continuation, a ContinuationList, or the
 * continuationLock sentinel once the operation has finished. Adding to a finished operation fails,
 * so the caller runs the continuation itself. ContinueWith, WhenAllOperation and Wait are all
 * built on this slot.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

internal partial class PendingOperation : IAsyncResult, IDisposable
{
	/// <summary>
	/// Fan-out continuation, installed by AddContinuationComplex once a second continuation
	/// arrives. List changes happen under the owner's continuationLock.
	/// </summary>
	private sealed class ContinuationList : Continuation
	{
		private readonly LogSinkBase logger;
		private readonly List<Continuation> continuations;
		public ContinuationList(Continuation first, LogSinkBase logger)
		{
			this.logger = logger;
			continuations = new List<Continuation>() { first };
		}

		public void Add(Continuation continuation)
		{
			continuations.Add(continuation);
		}

		public void Remove(Continuation continuation)
		{
			continuations.Remove(continuation);
		}

		public override void Invoke(PendingOperation completed)
		{
			// Iterates a snapshot so that adds or removes made by a continuation during the loop
			// don't disturb it. The list is cleared afterwards so invoked continuations are not
			// kept alive.
			Continuation[] items = continuations.ToArray();
			bool logging = logger.__nebab3e464f4d0ebc78380f8d(default(LogContext));
			for (int count = items.Length, index = 0; index < count; index++)
			{
				Continuation item = items[index];
				if (logging)
					LogExtensions.WriteTwoValues(logger, completed.GetId(), index);
				item.Invoke(completed);
			}

			continuations.Clear();
		}
	}

	/// <summary>
	/// Bridges an antecedent to a continuation operation. It decides, from the antecedent's
	/// outcome, whether the continuation runs or ends canceled.
	/// </summary>
	private sealed class CancelContinuation : Continuation
	{
		private PendingOperation operation;
		private readonly ContinuationOptions options;
		public CancelContinuation(PendingOperation operation, ContinuationOptions options)
		{
			this.operation = operation;
			this.options = options;
		}

		public override void Invoke(PendingOperation completed)
		{
			PendingOperation target = operation;
			// The reference is dropped before use, so the continuation operation is not kept
			// reachable from the antecedent after this point.
			operation = null;
			// Checks the NotOn flag matching the antecedent's outcome; a faulted antecedent is one
			// that is neither ran-to-completion nor canceled. For example, with NotOnFaulted and a
			// faulted antecedent, the test is false and the continuation finishes canceled without
			// running.
			if (completed.IsRanToCompletion() ? (options & ContinuationOptions.NotOnRanToCompletion) == 0 : completed.IsCanceled() ? (options & ContinuationOptions.NotOnCanceled) == 0 : (options & ContinuationOptions.NotOnFaulted) == 0)
			{
				target.Execute();
			}
			else
			{
				target.FinishCanceled();
			}
		}
	}

	/// <summary>
	/// Holds lazily created delegates shared by every cancellation registration, so registering a
	/// token does not allocate a new delegate each time.
	/// </summary>
	[Serializable]
	private sealed class CancelCallbacks
	{
		public static Action<object> cancelCallbackCache;
		public static Action<object> continuationCallbackCache;
		public static readonly CancelCallbacks instance = new CancelCallbacks();
		internal void CancelCallback(object state)
		{
			((PendingOperation)state).CancelOnce();
		}
		/// <summary>
		/// Used when a continuation is canceled before its antecedent finishes. It first calls
		/// RemoveContinuation on tuple.gmea with tuple.gmeb, so the pending CancelContinuation
		/// won't run later, and then cancels the continuation operation.
		/// </summary>
		internal void ContinuationCallback(object state)
		{
			StateTuple<PendingOperation, PendingOperation, Continuation> tuple = (StateTuple<PendingOperation, PendingOperation, Continuation>)state;
			PendingOperation operation = tuple.First;
			tuple.gmea.RemoveContinuation(tuple.gmeb);
			operation.CancelOnce();
		}
	}
	/// <summary>
	/// One-shot waiter added as a continuation by SpinThenBlockingWait. Completion, or cancellation
	/// of the wait token through WaitCallbacks.Signal, sets isSet and releases the event.
	/// </summary>
	private sealed class WaitContinuation : Continuation
	{
		private readonly LogSinkBase logger;
		private bool isSet;
		private readonly EventWaitHandle waitEvent = new AutoResetEvent(false);
		public WaitContinuation(LogSinkBase logger)
		{
			this.logger = logger;
		}

		public override void Invoke(PendingOperation completed)
		{
			isSet = true;
			waitEvent.Set();
		}

		/// <summary>
		/// Returns true once signaled and false on timeout. It throws OperationCanceledException
		/// when the token is canceled before or after blocking. A timeout of -1 waits without
		/// limit.
		/// </summary>
		public bool Wait(int timeout, CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			if (timeout < -1)
				throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580241557));
			if (!isSet)
			{
				if (timeout == 0)
					return false;
				uint startTime = 0u;
				bool timed = false;
				int remaining = timeout;
				if (timeout != -1)
				{
					startTime = GetTickCount();
					timed = true;
				}

				// A single processor gets one spin, since spinning cannot let another thread
				// finish there. Otherwise the loop spins 35 times before paying for a kernel wait.
				int spinCount = Environment.ProcessorCount == 1 ? 1 : 35;
				for (int spin = 0; spin < spinCount; spin++)
				{
					Thread.SpinWait(1);
					if (isSet)
						return true;
				}

				// The registration wakes the blocked WaitOne when the token is canceled. isSet is
				// rechecked right after, since completion may have happened during registration.
				CancellationTokenRegistration registration = token.Register(WaitCallbacks.callbackCache ?? (WaitCallbacks.callbackCache = new Action<object>(WaitCallbacks.instance.Signal)), this);
				if (isSet)
					return true;
				if (timed)
				{
					remaining = AdjustTimeout(startTime, timeout);
					if (remaining <= 0)
						return false;
				}

				try
				{
					token.ThrowIfCancellationRequested();
					if (isSet)
						return true;

					if (!waitEvent.WaitOne(remaining))
						return false;

					token.ThrowIfCancellationRequested();
				}
				finally
				{
					// Disposing the registration in finally keeps a later cancellation from
					// signaling a waiter that has already returned.
					registration.Dispose();
				}
			}

			return true;
		}
		/// <summary>
		/// The subtraction is unsigned, so it survives the tick counter wrapping. For example, a
		/// start of 4294967290 and a now of 5 give an elapsed of 11. An elapsed time above
		/// int.MaxValue is treated as already expired.
		/// </summary>
		public static int AdjustTimeout(uint startTime, int timeout)
		{
			uint elapsed = GetTickCount() - startTime;
			if (elapsed > 2147483647u)
				return 0;
			int remaining = timeout - (int)elapsed;
			if (remaining <= 0)
				return 0;
			return remaining;
		}
		public static uint GetTickCount()
		{
			return (uint)Environment.TickCount;
		}

		[Serializable]
		internal sealed class WaitCallbacks
		{
			public static Action<object> callbackCache;
			public static readonly WaitCallbacks instance = new WaitCallbacks();
			internal void Signal(object state)
			{
				WaitContinuation waiter = (WaitContinuation)state;
				waiter.isSet = true;
				waiter.waitEvent.Set();
			}
		}
	}
	/// <summary>
	/// Collects faults lazily and keeps the cancellation exception apart from them. HasExceptions
	/// is true only after Add has been called at least once.
	/// </summary>
	private sealed class ExceptionStore
	{
		private List<Exception> exceptions;
		private OperationCanceledException canceledException;
		public void Add(Exception exception)
		{
			if (exceptions == null)
				exceptions = new List<Exception>();
			exceptions.Add(exception);
		}
		public IList<Exception> GetList()
		{
			return exceptions;
		}
		public void SetCanceled(OperationCanceledException exception)
		{
			canceledException = exception;
		}
		public Exception GetCanceled()
		{
			return canceledException;
		}
		public bool HasExceptions()
		{
			return exceptions != null;
		}
		public AggregateException ToAggregate()
		{
			return ToAggregate(false);
		}
		/// <summary>
		/// When both faults and a cancellation exception exist and includeCanceled is true, the
		/// cancellation comes last. For example, two faults plus a cancellation give an array of
		/// three with the cancellation at index 2.
		/// </summary>
		public AggregateException ToAggregate(bool includeCanceled)
		{
			if (exceptions == null)
			{
				if (includeCanceled && canceledException == null)
					return null;
				return new AggregateException(new Exception[] { canceledException });
			}

			if (!includeCanceled || canceledException == null)
				return new AggregateException(exceptions);
			Exception[] all = new Exception[exceptions.Count + 1];
			for (int index = 0; index < all.Length - 1; index++)
			{
				all[index] = exceptions[index];
			}

			all[all.Length - 1] = canceledException;
			return new AggregateException(all);
		}
	}

	private sealed partial class DelegateOperation : PendingOperation
	{
		internal sealed class ActionInvoker
		{
			public Action<PendingOperation> action;
			public PendingOperation operation;
			internal void Invoke()
			{
				action(operation);
			}
		}
	}
	/// <summary>
	/// Lets one operation's completion drive another's Execute, which is how WhenAllOperation
	/// counts its children. TryMarkInvoked comes first so the target is marked as started.
	/// </summary>
	private sealed class ContinuationAdapter : Continuation
	{
		private readonly PendingOperation target;
		public ContinuationAdapter(PendingOperation target)
		{
			this.target = target;
		}

		public override void Invoke(PendingOperation completed)
		{
			target.TryMarkInvoked();
			target.Execute();
		}
	}
	/// <summary>
	/// Completes after every child operation completes. `remaining` starts at the child count and
	/// is decremented once per child by the overridden Execute.
	/// </summary>
	internal sealed class WhenAllOperation : PendingOperation
	{
		private readonly PendingOperation[] operations;
		private int remaining;
		private WhenAllOperation(PendingOperation[] operations, CancellationToken token, LogSinkBase logger) : base(LookupKey3.duls, 66560, token, logger)
		{
			if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
				LogExtensions.WriteCodeWithText(logger, GetId(), StringDecoder2.GetString(1580241582));
			this.operations = operations;
			remaining = operations.Length;
			foreach (PendingOperation operation in operations)
			{
				// A child that is already done, or that finishes before its adapter can be
				// attached (AddOperationContinuation returns false), is counted at once. This
				// keeps each child counted exactly once.
				if (operation.IsCompleted)
				{
					Execute();
				}
				else if (!operation.AddOperationContinuation(this))
				{
					Execute();
				}
			}
		}

		public static PendingOperation WhenAll(PendingOperation[] operations, CancellationToken token, LogSinkBase logger)
		{
			// An empty input returns the shared completed instance instead of an operation that
			// would never be counted down.
			if (operations.Length == 0)
				return PendingOperation.GetCompleted();
			return new WhenAllOperation(operations, token, logger);
		}

		internal override void Execute()
		{
			// Only the thread that brings the count to zero aggregates. With three children, the
			// third decrement reaches 0, and faults from every child win over any cancellation.
			if (Interlocked.Decrement(ref remaining) == 0)
			{
				List<Exception> collected = null;
				PendingOperation canceledOperation = null;
				for (int index = 0; index < operations.Length; index++)
				{
					PendingOperation operation = operations[index];
					if (operation.HasException())
					{
						if (collected == null)
							collected = new List<Exception>();
						collected.AddRange(operation.exceptions.GetList());
					}
					else if (operation.IsCanceled() && canceledOperation == null)
					{
						canceledOperation = operation;
					}

					// Each slot is nulled after inspection so finished children are not kept alive
					// by this operation.
					operations[index] = null;
				}

				if (collected != null)
				{
					AddExceptions(collected);
				}
				else if (canceledOperation != null)
				{
					// The first canceled child's stored OperationCanceledException is reused with
					// its token. A fresh OperationCanceledException is used when that child
					// recorded no exceptions.
					Exception canceled = canceledOperation.exceptions != null ? canceledOperation.exceptions.GetCanceled() : new OperationCanceledException();
					CancelWithException(canceledOperation.cancellationToken, canceled);
				}
				else
				{
					Finish();
				}
			}
		}
	}

	private abstract class Continuation
	{
		public abstract void Invoke(PendingOperation completed);
	}

	/// <summary>
	/// Unique per instance and taken from lastId by NewId. It appears only in log output and as a
	/// key for tracing.
	/// </summary>
	private readonly int id;
	private readonly LookupKey3 scheduler;
	protected internal readonly object StateObject;
	private volatile ManualResetEvent waitHandle;
	/// <summary>
	/// Bit flags. The low 16 bits are read by GetStatus and the high bits by GetOptions. The three
	/// completion flags that Finish can set together form the mask 7340032 used by IsCompletedCore.
	/// </summary>
	private volatile int state;
	/// <summary>
	/// Continuation slot. It holds null, one Continuation, a ContinuationList, or the
	/// continuationLock object as a sentinel meaning continuations have already run.
	/// </summary>
	private volatile object continuationObject;
	private readonly AsyncOperation operation;
	private readonly Expression expression;
	internal Duration completionState;
	private CancellationToken cancellationToken;
	private ValueHolder26<CancellationTokenRegistration> cancellationRegistration;
	private object argument;
	/// <summary>
	/// Created on the first AddException or AddExceptions, with compare-and-swap so racing threads
	/// share one store.
	/// </summary>
	private volatile ExceptionStore exceptions;

	private PendingOperation(Expression expression, LookupKey3 scheduler, object argument, int initialState, CancellationToken token, LogSinkBase logger)
		: this(scheduler, initialState, token, logger)
	{
		this.expression = expression;
		this.argument = argument;
		operation = Expression.Compile(expression, logger).__nce19257b3bc1138f54462972();
	}

	private readonly object continuationLock = new object();
	private readonly LogSinkBase logger = LogSinkBase.Default;
	private Dictionary<string, object> stateValues = new Dictionary<string, object>();

	/// <summary>
	/// Shared by every construction path. A cancelable token is registered at once, and a token
	/// that is already canceled cancels the operation right here through RegisterCancellation.
	/// </summary>
	private PendingOperation(LookupKey3 scheduler, int initialState, CancellationToken token, LogSinkBase logger)
	{
		id = NewId(logger);
		this.scheduler = scheduler;
		this.logger = logger;
		state = initialState;
		StateObject = null;
		if (token.CanBeCanceled)
		{
			RegisterCancellation(token, null, null);
		}
	}

	private static int lastId = 0;
	/// <summary>
	/// Shared completed instance returned by GetCompleted. Its initial state includes the
	/// ran-to-completion flag and also bit 512, which makes DisposeCore return early.
	/// </summary>
	private static readonly PendingOperation completedOperation = new PendingOperation(LookupKey3.duls, 4194816, CancellationToken.None, LogSinkBase.Default);
	internal bool AlwaysTrue()
	{
		return true;
	}

	internal LookupKey3 GetScheduler()
	{
		return scheduler;
	}

	internal int GetId()
	{
		return id;
	}

	public bool CompletedSynchronously
	{
		get
		{
			return false;
		}
	}
	public object AsyncState
	{
		get
		{
			return StateObject;
		}
	}
	public WaitHandle AsyncWaitHandle
	{
		get
		{
			if (IsDisposed())
				throw new ObjectDisposedException(StringDecoder2.GetString(1580241595));
			if (waitHandle == null)
			{
				bool wasCompleted = IsCompleted;
				ManualResetEvent handle = new ManualResetEvent(false);
				// Only one handle is published when threads race; a loser disposes its own. If
				// completion happened before publishing, SetWaitHandle may have
				// seen null, so the handle is set here to keep a waiter from blocking forever.
				if (Interlocked.CompareExchange(ref waitHandle, handle, null) != null)
				{
					handle.Dispose();
				}
				else if (wasCompleted || IsCompleted)
				{
					handle.Set();
				}
			}

			return waitHandle;
		}
	}

	internal bool IsCanceled()
	{
		return (state & 3145728) == 1048576;
	}
	public bool IsCompleted
	{
		get
		{
			return IsCompletedCore();
		}
	}

	internal bool IsRanToCompletion()
	{
		return (state & 7340032) == 4194304;
	}

	internal bool HasException()
	{
		return (state & 2097152) != 0;
	}

	internal AggregateException GetException()
	{
		AggregateException result = null;
		if (HasException())
		{
			result = exceptions.ToAggregate();
		}

		return result;
	}

	internal static PendingOperation GetCompleted()
	{
		return completedOperation;
	}

	public void Wait()
	{
		Wait(-1, CancellationToken.None);
	}
	public bool Wait(TimeSpan timeout)
	{
		// TimeSpan.TotalMilliseconds is the whole timeout in milliseconds. A 2.5 s timeout
		// passes 2500.
		return Wait((int)timeout.TotalMilliseconds, CancellationToken.None);
	}
	public bool Wait(int timeout)
	{
		return Wait(timeout, CancellationToken.None);
	}
	public void Wait(CancellationToken token)
	{
		Wait(-1, token);
	}
	public bool Wait(TimeSpan timeout, CancellationToken token)
	{
		return Wait((int)timeout.TotalMilliseconds, token);
	}

	/// <summary>
	/// Returns false only on timeout. On any outcome other than ran to completion it throws: the
	/// token's own OperationCanceledException if the operation is canceled and the token is
	/// canceled, otherwise the AggregateException from ThrowIfExceptional.
	/// </summary>
	public bool Wait(int timeout, CancellationToken token)
	{
		if (timeout < -1)
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580244297));
		if ((state & 7340032) == 4194304)
			return true;
		if (!WaitCore(timeout, token))
			return false;
		if ((state & 7340032) != 4194304)
		{
			if (IsCanceled())
				token.ThrowIfCancellationRequested();
			ThrowIfExceptional(true);
		}

		return true;
	}

	public PendingOperation ContinueWith(Action<PendingOperation> action)
	{
		return ContinueWithCore(action, ContinuationOptions.None, CancellationToken.None);
	}
	public PendingOperation ContinueWith(Action<PendingOperation> action, ContinuationOptions options)
	{
		return ContinueWithCore(action, options, CancellationToken.None);
	}
	public PendingOperation ContinueWith(Action<PendingOperation> action, CancellationToken token)
	{
		return ContinueWithCore(action, ContinuationOptions.None, token);
	}
	public PendingOperation ContinueWith(Action<PendingOperation> action, ContinuationOptions options, CancellationToken token)
	{
		return ContinueWithCore(action, options, token);
	}
	/// <summary>
	/// Lookups go through a plain Dictionary, so a missing key throws KeyNotFoundException and
	/// access is not synchronized.
	/// </summary>
	public object GetState(string key)
	{
		return stateValues[key];
	}

	public bool HasState(string key)
	{
		return stateValues.ContainsKey(key);
	}

	public void SetState(string key, object value)
	{
		stateValues[key] = value;
	}

	internal OperationStatus2 GetStatus()
	{
		return (OperationStatus2)(state & 65535);
	}

	/// <summary>
	/// TryMarkInvoked fails if the operation was already marked invoked or canceled, but execution
	/// continues regardless. Each return in the try still passes through finally, which calls
	/// Finish only when the inner operation reports completion.
	/// </summary>
	internal virtual void Execute()
	{
		bool logging = logger.__nebab3e464f4d0ebc78380f8d(default(LogContext));
		TryMarkInvoked();
		if (logging)
			LogExtensions.WriteCodeWithTag(logger, GetId(), scheduler);
		try
		{
			// Without the Restart flag the inner operation is ended; with it, the operation is
			// reset.
			if ((operation.GetStatus() & ExecutionFlags.Restart) == 0)
			{
				operation.EndOperation();
			}
			else
			{
				operation.Reset();
			}

			if (operation.HasException())
			{
				AddException(operation.GetException());
			}

			return;
		}
		catch (Exception exception)
		{
			AddException(exception);
			return;
		}
		finally
		{
			if (operation.IsCompleted)
			{
				Finish();
				if (logging)
				{
					if (HasException())
					{
						LogExtensions.WriteOffsetValue(logger, GetId());
					}
					else if (IsCanceled())
					{
						LogExtensions.WriteLengthValue(logger, GetId());
					}
					else
					{
						LogExtensions.WriteCountValue(logger, GetId());
					}
				}
			}
			else if (logging)
				LogExtensions.WriteIndexValue(logger, GetId());
		}
	}

	internal void StartExecutor()
	{
		operation.Unlock();
	}

	/// <summary>
	/// Sets the canceled flag only if none of the bits in 7733248 are present. That mask covers the
	/// three completion flags and the bit TryMarkInvoked sets, so cancellation cannot overtake an
	/// operation that has started or finished.
	/// </summary>
	internal void CancelOnce()
	{
		bool canceled = false;
		canceled = AtomicStateUpdate(1048576, 7733248);
		if (canceled)
		{
			CompleteCanceled();
		}
	}

	internal void FinishCanceled()
	{
		Interlocked.Exchange(ref state, state | 1048576);
		SetWaitHandle();
		SignalCompletion();
		if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
			LogExtensions.WriteCodeWithAlternate(logger, GetId());
		FinishContinuations();
	}

	/// <summary>
	/// With an antecedent, cancellation must also detach the pending continuation from that
	/// antecedent, so the antecedent and continuation go into the callback state.
	/// </summary>
	private void RegisterCancellation(CancellationToken token, PendingOperation antecedent, Continuation continuation)
	{
		cancellationToken = token;
		if (cancellationToken.IsCancellationRequested)
		{
			CancelOnce();
			return;
		}

		CancellationTokenRegistration registration;
		if (antecedent == null)
		{
			Action<object> callback = CancelCallbacks.cancelCallbackCache;
			if (callback == null)
			{
				callback = new Action<object>(CancelCallbacks.instance.CancelCallback);
				CancelCallbacks.cancelCallbackCache = callback;
			}
			registration = cancellationToken.Register(callback, this);
		}
		else
		{
			registration = cancellationToken.Register(CancelCallbacks.continuationCallbackCache ?? (CancelCallbacks.continuationCallbackCache = new Action<object>(CancelCallbacks.instance.ContinuationCallback)), new StateTuple<PendingOperation, PendingOperation, Continuation>(this, antecedent, continuation));
		}

		cancellationRegistration = new ValueHolder26<CancellationTokenRegistration>(registration);
	}

	private void CancelWithException(CancellationToken token, Exception exception)
	{
		cancellationToken = token;
		AddException(exception);
		CompleteCanceled();
	}

	private void CompleteCanceled()
	{
		Interlocked.Exchange(ref state, state | 1048576);
		SetWaitHandle();
		SignalCompletion();
		if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
			LogExtensions.WriteCodeWithSuffix(logger, GetId());
		FinishContinuations();
	}

	/// <summary>
	/// Returns false when the operation has already completed or finished its continuations.
	/// Callers then invoke the continuation themselves. The fast path claims an empty slot with a
	/// single compare-and-swap.
	/// </summary>
	private bool AddContinuation(Continuation continuation)
	{
		if (IsCompletedCore())
			return false;
		if (continuationObject != null || Interlocked.CompareExchange(ref continuationObject, continuation, null) != null)
			return AddContinuationComplex(continuation);
		return true;
	}

	private bool AddOperationContinuation(PendingOperation target)
	{
		return AddContinuation(new ContinuationAdapter(target));
	}

	/// <summary>
	/// Promotes a single stored continuation into a ContinuationList. If the compare-and-swap
	/// loses, another thread has already changed the slot, and it is read again. Adding happens
	/// under the lock, which FinishContinuations also takes, so no continuation is added after the
	/// sentinel is installed.
	/// </summary>
	private bool AddContinuationComplex(Continuation continuation)
	{
		object current = continuationObject;
		if (current != continuationLock)
		{
			if (!(current is ContinuationList))
			{
				Interlocked.CompareExchange(ref continuationObject, new ContinuationList((Continuation)current, logger), current);
			}
		}

		ContinuationList list = continuationObject as ContinuationList;
		if (list != null)
		{
			lock (continuationLock)
			{
				if (continuationObject != continuationLock)
				{
					list.Add(continuation);
					return true;
				}
			}
		}

		return false;
	}

	private PendingOperation ContinueWithCore(Action<PendingOperation> action, ContinuationOptions options, CancellationToken token)
	{
		ValueHolder26<OperationStatus2> status = new ValueHolder26<OperationStatus2>();
		ValidateOptions(options, status);
		DelegateOperation continuation = new DelegateOperation(this, action, status.Value, token, logger);
		ContinueWithCore(continuation, options, token);
		return continuation;
	}

	/// <summary>
	/// Choosing all three NotOn options would leave the continuation no outcome to run on, so that
	/// combination is rejected. The low 16 bits of the options, with bit 256 added, become the
	/// continuation's status.
	/// </summary>
	private static void ValidateOptions(ContinuationOptions options, ValueHolder26<OperationStatus2> status)
	{
		ContinuationOptions notOnAny = ContinuationOptions.NotOnRanToCompletion | ContinuationOptions.NotOnFaulted | ContinuationOptions.NotOnCanceled;
		if ((options & notOnAny) == notOnAny)
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1580244290), StringDecoder2.GetString(1580244311));
		status.Value = (OperationStatus2)((int)options & 65535 | 256);
	}

	/// <summary>
	/// A token that can be canceled is registered before the continuation is attached. If the
	/// antecedent is still pending, canceling also removes cancelContinuation from it.
	/// </summary>
	private void ContinueWithCore(PendingOperation continuation, ContinuationOptions options, CancellationToken token)
	{
		CancelContinuation cancelContinuation = new CancelContinuation(continuation, options);
		if (token.CanBeCanceled)
		{
			if (IsCompleted || token.IsCancellationRequested)
			{
				continuation.RegisterCancellation(token, null, null);
			}
			else
			{
				continuation.RegisterCancellation(token, this, cancelContinuation);
			}
		}

		// The continuation may already be canceled by a token canceled earlier, in which case it
		// is not attached. When attaching fails because this operation has finished, the decision
		// runs at once on the calling thread.
		if (!continuation.IsCompleted)
		{
			if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
				LogExtensions.WriteOrdinalValue(logger, continuation.GetId());
			if (!AddContinuation(cancelContinuation))
			{
				cancelContinuation.Invoke(this);
			}
		}
	}

	/// <summary>
	/// Installing the sentinel under the lock closes the slot to AddContinuationComplex. A
	/// ContinuationList is also a Continuation, so the single call below runs every stored
	/// continuation.
	/// </summary>
	private void FinishContinuations()
	{
		object continuations;
		lock (continuationLock)
		{
			continuations = Interlocked.Exchange(ref continuationObject, continuationLock);
		}

		if (continuations == null)
		{
			return;
		}

		Continuation single = continuations as Continuation;
		if (single != null)
		{
			RunContinuation(single);
		}
	}

	private void RunContinuation(Continuation continuation)
	{
		bool logging = logger.__nebab3e464f4d0ebc78380f8d(default(LogContext));
		if (logging)
			LogExtensions.WriteDepthValue(logger, GetId());

		continuation.Invoke(this);
		if (logging)
			LogExtensions.WriteLevelValue(logger, GetId());
	}

	/// <summary>
	/// Handles a removal that races with finishing. Once the sentinel is installed, nothing is
	/// removed, because the continuations are already running.
	/// </summary>
	private void RemoveContinuation(Continuation continuation)
	{
		object current = continuationObject;
		if (current == continuationLock)
			return;
		ContinuationList list = current as ContinuationList;
		if (list == null)
		{
			// Clears the slot only if it holds the continuation to remove. If so, nothing more is
			// needed; otherwise another thread may have turned the slot into a list in the
			// meantime, so it is read again.
			if (Interlocked.CompareExchange(ref continuationObject, null, continuation) == (object)continuation)
				return;
			list = continuationObject as ContinuationList;
		}

		if (list != null)
		{
			lock (continuationLock)
			{
				if (continuationObject == continuationLock)
					return;
				list.Remove(continuation);
			}
		}
	}

	protected internal bool WaitCore(int timeout, CancellationToken token)
	{
		if (IsCompletedCore())
			return true;
		bool logging = logger.__nebab3e464f4d0ebc78380f8d(default(LogContext));
		if (logging)
			LogExtensions.WriteWidthValue(logger, GetId());
		bool result = SpinThenBlockingWait(timeout, token);
		if (logging)
			LogExtensions.WriteHeightValue(logger, GetId());

		return result;
	}

	/// <summary>
	/// startTime is taken before spinning so that spin time counts against the timeout. For
	/// example, a 100 ms timeout where spinning took 3 ms leaves 97 ms for the blocking wait.
	/// </summary>
	private bool SpinThenBlockingWait(int timeout, CancellationToken token)
	{
		bool infinite = timeout == -1;
		int startTime = infinite ? 0 : Environment.TickCount;
		bool done = SpinWait(timeout);
		if (!done)
		{
			WaitContinuation waiter = new WaitContinuation(logger);
			try
			{
				// If the operation completed in the meantime, the waiter is signaled directly so
				// Wait returns immediately.
				if (!AddContinuation(waiter))
				{
					waiter.Invoke(this);
				}

				if (infinite)
				{
					done = waiter.Wait(-1, token);
				}
				else
				{
					int elapsed = Environment.TickCount - startTime;
					if (elapsed < timeout)
					{
						done = waiter.Wait(timeout - elapsed, token);
					}
				}
			}
			finally
			{
				// A waiter left behind after a timeout or cancellation is removed so it doesn't
				// accumulate in the continuation list.
				if (!IsCompleted)
				{
					RemoveContinuation(waiter);
				}
			}
		}

		return done;
	}

	private bool SpinWait(int timeout)
	{
		if (IsCompleted)
			return true;
		if (timeout == 0)
			return false;
		for (int spinCount = Environment.ProcessorCount == 1 ? 1 : 35, spin = 0; spin < spinCount; spin++)
		{
			Thread.SpinWait(1);
			if (IsCompleted)
				return true;
		}

		return false;
	}

	/// <summary>
	/// An OperationCanceledException carrying this operation's own canceled token acknowledges
	/// cancellation and is stored apart from faults. Finish then picks the canceled outcome instead
	/// of the faulted one.
	/// </summary>
	private void AddException(Exception exception)
	{
		if (exceptions == null)
		{
			ExceptionStore store = new ExceptionStore();
			Interlocked.CompareExchange(ref exceptions, store, null);
		}

		OperationCanceledException canceled = exception as OperationCanceledException;
		if (canceled != null && cancellationToken == canceled.CancellationToken && cancellationToken.IsCancellationRequested)
		{
			AcknowledgeCancellation();
			exceptions.SetCanceled(canceled);
			return;
		}

		exceptions.Add(exception);
	}

	private void AddExceptions(IList<Exception> list)
	{
		if (exceptions == null)
		{
			ExceptionStore store = new ExceptionStore();
			Interlocked.CompareExchange(ref exceptions, store, null);
		}

		foreach (Exception exception in list)
		{
			exceptions.Add(exception);
		}
		Finish();
	}

	private void ThrowIfExceptional(bool includeCanceled)
	{
		AggregateException exception = GetExceptions(includeCanceled);
		if (exception != null)
			throw exception;
	}

	/// <summary>
	/// A store with faults or acknowledged cancellation yields its aggregate with the cancellation
	/// included. Otherwise, includeCanceled produces a fresh OperationCanceledException.
	/// </summary>
	private AggregateException GetExceptions(bool includeCanceled)
	{
		if (exceptions != null && (exceptions.HasExceptions() || IsCancellationAcknowledged()))
			return exceptions.ToAggregate(true);
		if (includeCanceled)
		{
			return new AggregateException(new Exception[] { new OperationCanceledException() });
		}

		return null;
	}

	/// <summary>
	/// Outcome precedence: any recorded fault makes the operation faulted; otherwise a canceled
	/// token whose cancellation was acknowledged makes it canceled; otherwise it ran to completion.
	/// </summary>
	private void Finish()
	{
		int completionFlag;
		if (exceptions != null && exceptions.HasExceptions())
		{
			if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
				LogExtensions.WriteCodeWithLabel(logger, GetId());
			completionFlag = 2097152;
		}
		else if (IsCancellationRequested() && IsCancellationAcknowledged())
		{
			if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
				LogExtensions.WriteCodeWithAlternate(logger, GetId());
			completionFlag = 1048576;
		}
		else
		{
			if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
				LogExtensions.WriteCodeWithSuffix(logger, GetId());
			completionFlag = 4194304;
		}

		Interlocked.Exchange(ref state, state | completionFlag);
		SetWaitHandle();
		SignalCompletion();
		FinishContinuations();
	}

	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Disposing an unfinished operation throws, except for instances with bit 512 set. The handle
	/// is set before disposal so any thread blocked on it is released. The disposed flag then makes
	/// AsyncWaitHandle throw ObjectDisposedException.
	/// </summary>
	protected virtual void DisposeCore(bool disposing)
	{
		if (disposing)
		{
			if ((state & 512) != 0)
				return;
			if (!IsCompleted)
			{
				throw new InvalidOperationException(StringDecoder2.GetString(1580244239));
			}

			ManualResetEvent handle = waitHandle;
			if (handle != null)
			{
				waitHandle = null;
				handle.Set();
				handle.Dispose();
			}
		}

		AtomicStateUpdate(16777216, 0);
	}

	private InternalOptions GetOptions()
	{
		return (InternalOptions)(state & -65536);
	}
	private string GetDisplayName()
	{
		if (operation == null)
			return StringDecoder2.GetString(1580244271);
		string text = expression.ToString();
		if (text != null)
			return text;
		return StringDecoder2.GetString(1580244271);
	}
	/// <summary>
	/// Ids start at 1 because lastId begins at 0 and is incremented before use.
	/// </summary>
	private static int NewId(LogSinkBase logger)
	{
		int newId = Interlocked.Increment(ref lastId);
		if (logger != null)
		{
			if (logger.__nebab3e464f4d0ebc78380f8d(default(LogContext)))
				LogExtensions.WriteStatusCode(logger, newId);
		}

		return newId;
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool TryMarkInvoked()
	{
		// The illegal mask 1179648 is the invoked bit 131072 plus the canceled flag 1048576. A
		// second call, or a call after cancellation, therefore returns false.
		return AtomicStateUpdate(131072, 1179648);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void SetWaitHandle()
	{
		ManualResetEvent handle = waitHandle;
		if (handle != null)
			handle.Set();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsCompletedCore()
	{
		return (state & 7340032) != 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsCancellationRequested()
	{
		return cancellationToken.IsCancellationRequested;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsCancellationAcknowledged()
	{
		return (state & 524288) != 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private void AcknowledgeCancellation()
	{
		AtomicStateUpdate(524288, 0);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool IsDisposed()
	{
		return (state & 16777216) != 0;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool AtomicStateUpdate(int newBits, int illegalBits)
	{
		int current = state;
		if ((current & illegalBits) != 0)
			return false;
		if (Interlocked.CompareExchange(ref state, current | newBits, current) == current)
			return true;
		return AtomicStateUpdateSlow(newBits, illegalBits);
	}
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private bool AtomicStateUpdateSlow(int newBits, int illegalBits)
	{
		int current = state;
		while (true)
		{
			if ((current & illegalBits) != 0)
				return false;
			// A failed exchange returns the value another thread wrote. The loop retries from that
			// value, so no concurrent bit is lost.
			int observed = Interlocked.CompareExchange(ref state, current | newBits, current);
			if (observed == current)
				return true;
			current = observed;
		}
	}
}
