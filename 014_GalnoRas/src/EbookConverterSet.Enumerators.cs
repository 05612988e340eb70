/*
 * Defines two single-item lazy sequences for EbookConverterSet, each of which builds its one
 * object from the owner's settings. Each is a state machine that starts at state 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class EbookConverterSet : ConversionPipeline2
{
	private sealed partial class OneStageItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public OneStageItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields one PageRangeFilter, then returns false; a state other than 0 or 1 also returns
		/// false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new PageRangeFilter(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					return false;
			}
			return false;
		}
	}

	private sealed partial class OneStageNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public OneStageNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields one ConversionContext built from the owner's settings. The second call returns
		/// false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new ConversionContext(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					return false;
			}
			return false;
		}
	}
}
