/*
 * Provides the three sequences of EmailPresentationConverter, and each is empty. Each state
 * machine returns false on its first MoveNext and stays finished after that.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class EmailPresentationConverter : ConversionPipeline2
{
	private sealed partial class EmptyObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public EmptyObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// The state moves from 0 to -1, and since no case yields, this ConversionHandler sequence
		/// has no items.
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

	private sealed partial class EmptyNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public EmptyNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty ContentSegment sequence: the first call finishes it, and any later call returns
		/// false at once.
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

	private sealed partial class EmptyItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public EmptyItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty ConversionStep sequence, with the same 0 to -1 transition as the two above.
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
