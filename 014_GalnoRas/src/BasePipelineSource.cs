/*
 * Defines the three lazily produced sequences of BasePipelineSource as small state machines that
 * keep their position in a state field. The ConversionHandler and ContentSegment sequences are
 * empty. The ConversionStep sequence yields four new step objects in a fixed order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class BasePipelineSource : ConversionPipeline2
{
	private sealed partial class BaseObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		/// <summary>
		/// Stores the starting state and the managed ID of the creating thread; a state of 0 means
		/// enumeration has not begun.
		/// </summary>
		[DebuggerHidden]
		public BaseObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields nothing: the first call moves state from 0 to -1, so this call and every later
		/// one return false.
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

	private sealed partial class BaseNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public BaseNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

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

	private sealed partial class BaseItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public BaseItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Each call resumes at the case held in state and yields the next step: ArchiveSettings,
		/// then a PageRangeFilter built from the owner's settings, then CommentStripper, then
		/// WatermarkProcessor3; the fifth call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					// state is set to -1 before the step is built, so if a constructor throws,
					// later calls reach the default case and return false.
					state = -1;
					current = new ArchiveSettings();
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new PageRangeFilter(owner.GetSettings());
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new CommentStripper();
					state = 3;
					return true;
				case 3:
					state = -1;
					current = new WatermarkProcessor3();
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
}
