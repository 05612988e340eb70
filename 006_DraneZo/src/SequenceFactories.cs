using System.Diagnostics;
using System.Threading;

/// <summary>
/// Holds the sequence types.
/// </summary>
internal static class SequenceFactories
{
	/// <summary>
	/// Sequence that starts at one and doubles its value, replacing 64 with 5.
	/// </summary>
	internal sealed class PowerSequence : IEnumerableOf<int>, IIterable, IEnumeratorOf<int>, IResettable, IStateMachine
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int value;

		/// <summary>
		/// Initializes a new instance in the given state.
		/// </summary>
		[DebuggerHidden]
		public PowerSequence(int state)
		{
			this.state = state;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>
		/// Moves to the next element of the sequence.
		/// </summary>
		bool IStateMachine.MoveNext()
		{
			// State 0 means not started, 1 means an element has been produced, and any other value
			// ends the sequence.
			int s = this.state;
			if (s != 0)
			{
				if (s != 1)
				{
					return false;
				}
				this.state = -1;
				// Doubling gives 1, 2, 4, 8, 16, 32, then 64 becomes 5, after which it runs 10,
				// 20, 40, 80 and keeps doubling with no end state.
				value += value;
				// Only an exact 64 is replaced, and after the swap to 5 the value never reaches 64
				// again.
				if (value == 64)
				{
					value = 5;
				}
			}
			else
			{
				// State is set to -1 while the step runs, so a re-entrant MoveNext returns false
				// instead of advancing.
				this.state = -1;
				value = 1;
			}
			current = value;
			this.state = 1;
			return true;
		}

		/// <summary>
		/// Returns an enumerator that iterates through the sequence.
		/// </summary>
		[DebuggerHidden]
		IEnumeratorOf<int> IEnumerableOf<int>.GetEnumerator()
		{
			SequenceFactories.PowerSequence sequence;
			// State -2 marks an unused enumerable; only its creating thread may reuse this
			// instance, and any other caller gets a fresh copy in state 0.
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				this.state = 0;
				sequence = this;
			}
			else
			{
				sequence = new SequenceFactories.PowerSequence(0);
			}
			return sequence;
		}
	}

	/// <summary>
	/// Sequence that reads from a source value through an inner enumerator.
	/// </summary>
	internal sealed class DelegatingSequence : IEnumerableOf<int>, IIterable, IEnumeratorOf<int>, IResettable, IStateMachine
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int source;
		public int Source;
		private int value;
		private int index;
		private IEnumeratorOf<int> enumerator;
		private int total;

		/// <summary>
		/// Initializes a new instance in the given state.
		/// </summary>
		[DebuggerHidden]
		public DelegatingSequence(int state)
		{
			this.state = state;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		/// <summary>
		/// Marks the sequence finished before releasing the inner enumerator, so a later MoveNext
		/// cannot use it.
		/// </summary>
		private void OnFinally()
		{
			state = -1;
			if (enumerator != null)
			{
				enumerator.Dispose();
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the sequence.
		/// </summary>
		[DebuggerHidden]
		IEnumeratorOf<int> IEnumerableOf<int>.GetEnumerator()
		{
			SequenceFactories.DelegatingSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				this.state = 0;
				sequence = this;
			}
			else
			{
				sequence = new SequenceFactories.DelegatingSequence(0);
			}
			// The public Source is copied into the enumerator, so changing Source later does not
			// affect enumerators already handed out.
			sequence.source = Source;
			return sequence;
		}
	}

	/// <summary>
	/// Sequence that reads from a captured source value through an inner enumerator.
	/// </summary>
	internal sealed class CapturedSequence : IEnumerableOf<int>, IIterable, IEnumeratorOf<int>, IResettable, IStateMachine
	{
		private int state;
		private int current;
		private int initialThreadId;
		private int source;
		public int Source;
		private int value;
		private IEnumeratorOf<int> enumerator;

		/// <summary>
		/// Initializes a new instance in the given state.
		/// </summary>
		[DebuggerHidden]
		public CapturedSequence(int state)
		{
			this.state = state;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		private void OnFinally()
		{
			state = -1;
			if (enumerator != null)
			{
				enumerator.Dispose();
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through the sequence.
		/// </summary>
		[DebuggerHidden]
		IEnumeratorOf<int> IEnumerableOf<int>.GetEnumerator()
		{
			SequenceFactories.CapturedSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				this.state = 0;
				sequence = this;
			}
			else
			{
				sequence = new SequenceFactories.CapturedSequence(0);
			}
			// Copies Source at enumeration time; each enumerator keeps the value it saw when it
			// was created.
			sequence.source = Source;
			return sequence;
		}
	}
}
