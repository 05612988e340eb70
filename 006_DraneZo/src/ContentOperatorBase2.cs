/*
 * Base for content operators that write themselves as a newline, an overridable body and the tag,
 * and that run through a small state machine. BeginRun requires Idle and sets Running. It then
 * runs RunCore on a delegate asynchronously, or inline when the instance is readable, and
 * OnInvokeCompleted moves Running to Completed. Execute turns any exception into Failed, and each
 * SetState raises the listeners added through AddListener with the old and new states. Reset or
 * Copy return an instance to Idle so it can run again.
 */
using System;
using System.IO;
using System.Threading;

internal abstract class ContentOperatorBase2 : ContentOperatorBase, IReadableStream
{
	/// <summary>
	/// Keeps one serializer per thread, created lazily because a ThreadStatic field is not
	/// initialised on other threads.
	/// </summary>
	[ThreadStatic]
	private static ContentSerializer serializer;

	/// <summary>
	/// Created once under syncRoot and returned by BeginRun when execution is inline or skipped.
	/// </summary>
	private IAsyncResult asyncResult;

	private readonly bool isReadable;

	private ExecuteDelegate executeDelegate;

	private ExecutionState state;

	private bool isSuspended;

	private ErrorEventHandler stateChanged;

	protected abstract void RunCore(OperatorVisitor visitor);

	private readonly string tag = string.Empty;

	protected bool isActive = true;

	/// <summary>
	/// A null tag throws; the tag is written last by WriteRecord.
	/// </summary>
	protected ContentOperatorBase2(string tag, bool readable)
	{
		if (tag == null)
		{
			throw new ArgumentNullException(StringDecoder.cnxq(-1297313902));
		}
		this.tag = tag;
		isReadable = readable;
	}

	private static object syncRoot = new object();

	private static ContentSerializer GetSerializer()
	{
		if (serializer == null)
		{
			serializer = new ContentSerializer();
		}
		return serializer;
	}

	public bool IsEnabled()
	{
		return isActive;
	}

	public bool IsSuspended()
	{
		return isSuspended;
	}

	public void SetSuspended(bool suspended)
	{
		isSuspended = suspended;
	}

	public virtual void SetItems(System.Collections.Generic.List<IPdfObject> items)
	{
	}

	public void WriteRecord(ContentWriter writer)
	{
		writer.__n102ec957cba1eabacb4417b0('\n');
		WriteBody(writer);
		writer.__n102ec957cba1eabacb4417b0(GetTag());
	}

	protected virtual void WriteBody(ContentWriter writer)
	{
	}

	protected void WriteItem(ContentWriter writer, IPdfObject item)
	{
		// Null items write nothing. Otherwise arwj runs on this thread's serializer before each
		// item, and a space follows the item.
		if (item != null)
		{
			GetSerializer().arwj();
			GetSerializer().__nddf8c3ac84660c5bd8297025(writer, item);
			writer.__n102ec957cba1eabacb4417b0(' ');
		}
	}

	protected void WriteBytes(ContentWriter writer, byte[] bytes)
	{
		if (bytes != null)
		{
			writer.__n102ec957cba1eabacb4417b0(bytes);
			writer.__n102ec957cba1eabacb4417b0((byte)10);
		}
	}

	/// <summary>
	/// EndInvoke is needed only on the asynchronous path. A Failed state already set by Execute is
	/// left unchanged.
	/// </summary>
	protected virtual void OnInvokeCompleted(IAsyncResult result)
	{
		if (!IsReadable())
		{
			executeDelegate.EndInvoke(result);
		}
		if (GetReader() == ExecutionState.Running)
		{
			SetState(ExecutionState.Completed);
		}
	}

	public bool ShouldRunAsync()
	{
		return isActive;
	}

	protected virtual void HandleInnerEvent(object sender, DataEventArgs e)
	{
	}

	protected virtual void EnsureIdleState(object sender, ErrorEventArgs e)
	{
		if (GetReader() != ExecutionState.Idle)
		{
			throw new InvalidOperationException(StringDecoder.cnxq(-1297313895));
		}
	}

	private void Execute(OperatorVisitor visitor)
	{
		try
		{
			RunCore(visitor);
		}
		catch (Exception ex)
		{
			SetState(ExecutionState.Failed);
			// OutOfMemoryException, an ArgumentException whose text holds the decoded marker after
			// its start, and any exception on a readable instance are rethrown. Other exceptions
			// are swallowed, with the state left as Failed.
			if (ex is OutOfMemoryException || (ex is ArgumentException && ex.ToString().IndexOf(StringDecoder.cnxq(-1297313960)) > 0))
			{
				throw;
			}
			if (IsReadable())
			{
				throw;
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void AddListener(ErrorEventHandler handler)
	{
		ErrorEventHandler current = stateChanged;
		ErrorEventHandler previous;
		// Retries until no other thread changed the delegate between the read and the swap, so
		// concurrent adds are not lost.
		do
		{
			previous = current;
			ErrorEventHandler combined = (ErrorEventHandler)System.Delegate.Combine((System.Delegate)previous, (System.Delegate)handler);
			current = System.Threading.Interlocked.CompareExchange<ErrorEventHandler>(ref stateChanged, combined, previous);
		}
		while (current != previous);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveListener(ErrorEventHandler handler)
	{
		ErrorEventHandler current = stateChanged;
		ErrorEventHandler previous;
		do
		{
			previous = current;
			ErrorEventHandler remaining = (ErrorEventHandler)System.Delegate.Remove((System.Delegate)previous, (System.Delegate)handler);
			current = System.Threading.Interlocked.CompareExchange<ErrorEventHandler>(ref stateChanged, remaining, previous);
		}
		while (current != previous);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public string GetTag()
	{
		return tag;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ExecutionState GetReader()
	{
		return state;
	}

	protected void SetState(ExecutionState newState)
	{
		ExecutionState oldState = state;
		state = newState;
		// Copying to a local stops a concurrent removal from nulling the delegate between the
		// check and the call. Listeners run on the calling thread, which is a pool thread on the
		// asynchronous path.
		ErrorEventHandler handler = stateChanged;
		if (handler != null)
		{
			handler(this, new StateChangedArgs(oldState, newState));
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsFinal()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsReadable()
	{
		return isReadable;
	}

	public IAsyncResult BeginRun(OperatorVisitor visitor)
	{
		object lockObject = default(object);
		bool lockTaken = default(bool);
		try
		{
			// This throw is caught below, so calling BeginRun while Running also moves the state
			// to Failed.
			if (GetReader() != ExecutionState.Idle)
			{
				throw new InvalidOperationException(StringDecoder.cnxq(-1297313996));
			}
			if (asyncResult == null)
			{
				lockObject = syncRoot;
				lockTaken = false;
				try
				{
					System.Threading.Monitor.Enter(lockObject, ref lockTaken);
					if (asyncResult == null)
					{
						asyncResult = new AsyncStateHolder(this);
					}
				}
				finally
				{
					if (lockTaken)
					{
						System.Threading.Monitor.Exit(lockObject);
					}
				}
			}
			SetState(ExecutionState.Running);
			// When inactive, RunCore is skipped and the state goes straight to Completed.
			if (ShouldRunAsync())
			{
				executeDelegate = new ExecuteDelegate(Execute);
				if (!IsReadable())
				{
					// Returns the delegate's own IAsyncResult, not the shared holder.
					return executeDelegate.BeginInvoke(visitor, OnInvokeCompleted, this);
				}
				executeDelegate(visitor);
				OnInvokeCompleted(asyncResult);
				return asyncResult;
			}
			SetState(ExecutionState.Completed);
			return asyncResult;
		}
		catch (Exception)
		{
			SetState(ExecutionState.Failed);
			throw;
		}
	}

	public void EndRead(OperatorVisitor visitor)
	{
		// Runs RunCore directly, without the Idle check or the Running state; only a failure
		// changes the state.
		if (ShouldRunAsync())
		{
			Execute(visitor);
		}
	}

	public virtual void Reset()
	{
		// A running instance is left unchanged.
		if (GetReader() != ExecutionState.Running)
		{
			SetState(ExecutionState.Idle);
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool HasPending()
	{
		return false;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual bool IsNested()
	{
		return false;
	}

	public IReadableStream Copy()
	{
		ContentOperatorBase2 copy = (ContentOperatorBase2)MemberwiseClone();
		// The clone shares listeners, asyncResult and the delegate. Its state is set directly so
		// that the virtual Reset sees Idle and raises Idle to Idle on the shared listeners, with
		// the copy as sender.
		copy.state = ExecutionState.Idle;
		copy.Reset();
		return copy;
	}

	public virtual DraneZo.Operator ToOperator(int index)
	{
		return DraneZo.Operator.hbbl(index, this);
	}

	private delegate void ExecuteDelegate(OperatorVisitor visitor);
}
