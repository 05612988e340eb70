/*
 * Three self-enumerating sequences share one GetEnumerator rule: the instance reuses itself when
 * its state is -2 and the call comes from its creating thread, and otherwise returns a new
 * instance built with state 0. CopySequence and LimitedSequence copy their public Count or Limit
 * into a private working field at that point. PowerOfTwoSequence yields 1, 2, 4, 8, 16 and 32;
 * when doubling reaches 64 it restarts at 5 and keeps doubling.
 */
using System.Diagnostics;
using System.Threading;

internal static partial class Sequences
{
	internal sealed partial class PowerOfTwoSequence : ISequence<int>, ISequence, ISequenceEnumerator<int>, IReleasable, ISequenceEnumerator
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int term;

		bool ISequenceEnumerator.MoveNext()
		{
			switch (state)
			{
			// Any state other than 0 or 1, such as -2 before GetEnumerator has run, ends the
			// sequence.
			default:
				return false;
			case 0:
				state = -1;
				term = 1;
				break;
			case 1:
				state = -1;
				term += term;
				// Once the term restarts at 5 it only takes values of the form 5·2^k, none of
				// which equals 64, so this reset happens once and MoveNext keeps returning true.
				if (term == 64)
				{
					term = 5;
				}
				break;
			}
			current = term;
			state = 1;
			return true;
		}

		[DebuggerHidden]
		ISequenceEnumerator<int> ISequence<int>.GetEnumerator()
		{
			PowerOfTwoSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				// New instances start in state 0, so their first MoveNext yields 1.
				sequence = new PowerOfTwoSequence(0);
			}
			return sequence;
		}
	}

	internal sealed partial class CopySequence : ISequence<int>, ISequence, ISequenceEnumerator<int>, IReleasable, ISequenceEnumerator
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int count;

		public int Count;

		private int position;

		private int remaining;

		private ISequenceEnumerator<int> enumerator;

		private int item;

		[DebuggerHidden]
		ISequenceEnumerator<int> ISequence<int>.GetEnumerator()
		{
			CopySequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				sequence = new CopySequence(0);
			}
			// Later changes to Count do not affect an enumerator that has already been handed out.
			sequence.count = Count;
			return sequence;
		}
	}

	internal sealed partial class LimitedSequence : ISequence<int>, ISequence, ISequenceEnumerator<int>, IReleasable, ISequenceEnumerator
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int limit;

		public int Limit;

		private int index;

		private ISequenceEnumerator<int> source;

		[DebuggerHidden]
		ISequenceEnumerator<int> ISequence<int>.GetEnumerator()
		{
			LimitedSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				sequence = new LimitedSequence(0);
			}
			// The limit is fixed when the enumerator is handed out, as with CopySequence.
			sequence.limit = Limit;
			return sequence;
		}
	}
}
