/*
 * Defines the ConversionStep and ContentSegment sequences of PageDescriptionConverter3 as lazy
 * state machines. The step sequence yields three objects and the segment sequence yields one.
 * Objects that need settings read them from the owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class PageDescriptionConverter3 : ConversionPipeline2
{
	private sealed partial class ShortItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public ShortItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields a WordProcessingLoadProcessor, a CommentStripper, and then a PageRangeFilter from
		/// the owner's settings; the fourth call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new WordProcessingLoadProcessor();
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new CommentStripper();
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new PageRangeFilter(owner.GetSettings());
					state = 3;
					return true;
				case 3:
					state = -1;
					return false;
				default:
					return false;
			}
		}
	}

	private sealed partial class ShortNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public ShortNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields a single PageDescriptionLanguageConverter3 built from the owner's settings, then
		/// returns false; any other state also returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new PageDescriptionLanguageConverter3(owner.GetSettings());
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
