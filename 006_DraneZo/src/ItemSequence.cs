using System;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class ItemSequence<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IDisposable, IEnumerator
{
	private SequenceState state;

	private int initialThreadId;

	public T FirstItem;

	public T SecondItem;

	public T ThirdItem;

	public T FourthItem;

	private T current;

	public ItemSequence(SequenceState initialState)
	{
		state = initialState;
		initialThreadId = Environment.CurrentManagedThreadId;
	}

	public IEnumerator<T> GetEnumerator()
	{
		ItemSequence<T> sequence;
		// The creating thread may reuse this instance as its enumerator only once; any later call
		// or other thread gets a fresh copy, so concurrent enumerations do not share state.
		if (state == SequenceState.Created && initialThreadId == Environment.CurrentManagedThreadId)
		{
			state = SequenceState.Ready;
			sequence = this;
		}
		else
		{
			sequence = new ItemSequence<T>(SequenceState.Ready);
		}
		// Items are copied onto the enumerator so changes to this instance after this point do not
		// affect an enumeration already begun.
		sequence.FirstItem = FirstItem;
		sequence.SecondItem = SecondItem;
		sequence.ThirdItem = ThirdItem;
		sequence.FourthItem = FourthItem;
		return sequence;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public void Dispose()
	{
	}

	/// <summary>
	/// Each call advances one state; after the fourth item every further call returns false and
	/// Current keeps the last value.
	/// </summary>
	public bool MoveNext()
	{
		if (state == SequenceState.Ready)
		{
			state = SequenceState.Started;
		}
		switch (state)
		{
		case SequenceState.Started:
			state = SequenceState.FirstReturned;
			SetCurrent(FirstItem);
			return true;
		case SequenceState.FirstReturned:
			state = SequenceState.SecondReturned;
			SetCurrent(SecondItem);
			return true;
		case SequenceState.SecondReturned:
			state = SequenceState.ThirdReturned;
			SetCurrent(ThirdItem);
			return true;
		case SequenceState.ThirdReturned:
			state = SequenceState.Finished;
			SetCurrent(FourthItem);
			return true;
		default:
			state = SequenceState.Finished;
			return false;
		}
	}

	/// <summary>
	/// Restarting is unsupported; call GetEnumerator again for a new pass.
	/// </summary>
	public void Reset()
	{
		throw new NotSupportedException();
	}

	public T Current
	{
		get
		{
			return current;
		}
	}

	private void SetCurrent(T value)
	{
		current = value;
	}

	object IEnumerator.Current
	{
		get
		{
			return Current;
		}
	}
}
