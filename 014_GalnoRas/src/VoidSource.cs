/*
 * Provides the three sequences of VoidSource, all of them empty. Each state machine starts at
 * state 0, and its first MoveNext moves it to -1 and returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class VoidSource : ConversionPipeline2
{
	private sealed partial class VoidObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		/// <summary>
		/// Stores the starting state and the managed ID of the creating thread.
		/// </summary>
		[DebuggerHidden]
		public VoidObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty handler sequence: no case ever yields an item.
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

	private sealed partial class VoidNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public VoidNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty segment sequence: once state leaves 0, every call returns false at once.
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

	private sealed partial class VoidItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public VoidItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty step sequence with the same single transition as the other two.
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
