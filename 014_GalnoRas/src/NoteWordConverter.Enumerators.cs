/*
 * Defines the ConversionStep and ContentSegment sequences of NoteWordConverter as lazy state
 * machines, and each object they yield is built from the owner's settings. The step sequence
 * yields one object and the segment sequence yields two.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class NoteWordConverter : ConversionPipeline2
{
	private sealed partial class TwoStageItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public TwoStageItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields one PageRangeFilter, then returns false; any state other than 0 or 1 also returns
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

	private sealed partial class TwoStageNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public TwoStageNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields a ConversionContext and then a SettingsHolder2, and both read the owner's
		/// settings. The third call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					// -1 is written before construction, so a constructor that throws leaves the
					// sequence finished.
					state = -1;
					current = new ConversionContext(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new SettingsHolder2(owner.GetSettings());
					state = 2;
					return true;
				case 2:
					state = -1;
					return false;
				default:
					return false;
			}
		}
	}
}
