/*
 * Defines the ConversionStep and ContentSegment sequences of PipelineSource2 as lazy state
 * machines that keep their position in a state field. The step sequence yields four objects and
 * the segment sequence yields two. Settings come from the owner each time an object that needs
 * them is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class PipelineSource2 : ConversionPipeline2
{
	private sealed partial class PipelineItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public PipelineItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields, in order: ArchiveSettings, SpreadsheetPageSetupApplier, a PageRangeFilter built
		/// from the owner's settings, and CommentStripper; the fifth call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					// state is -1 while each object is built, so an exception there ends the
					// sequence.
					state = -1;
					current = new ArchiveSettings();
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new SpreadsheetPageSetupApplier();
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new PageRangeFilter(owner.GetSettings());
					state = 3;
					return true;
				case 3:
					state = -1;
					current = new CommentStripper();
					state = 4;
					return true;
				case 4:
					state = -1;
					return false;
				default:
					return false;
			}
		}
	}

	private sealed partial class PipelineNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public PipelineNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields a ConversionAdapter and then an EBookConverter5, and each is built from the
		/// owner's settings. The third call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new ConversionAdapter(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new EBookConverter5(owner.GetSettings());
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
