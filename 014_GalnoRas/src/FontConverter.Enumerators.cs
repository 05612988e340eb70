/*
 * Provides the three sequences of FontConverter, all of them empty. Each is a state machine that
 * ends on its first MoveNext by moving state from 0 to -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class FontConverter : ConversionPipeline2
{
	private sealed partial class IdleObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		/// <summary>
		/// Keeps the starting state and the creating thread's managed ID; a state of 0 means not
		/// yet started.
		/// </summary>
		[DebuggerHidden]
		public IdleObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields no handler: every call returns false, and the first call also marks the
		/// enumerator finished.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			if (state != 0)
			{
				return false;
			}
			state = -1;
			return false;
		}
	}

	private sealed partial class IdleNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public IdleNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields no segment, and a second call is caught by the state != 0 check.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			if (state != 0)
			{
				return false;
			}
			state = -1;
			return false;
		}
	}

	private sealed partial class IdleItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public IdleItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields no step, and it ends in the same way as the other two.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			if (state != 0)
			{
				return false;
			}
			state = -1;
			return false;
		}
	}
}
