/*
 * Defines the lazily produced sequences of CadWordConverter as state machines that keep their
 * position in a state field. The handler sequence yields six new objects in a fixed order, the
 * segment sequence yields one, and the step sequence is empty. Objects that take settings read
 * them from the owner at the moment they are yielded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class CadWordConverter : ConversionPipeline2
{
	private sealed partial class FullObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public FullObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			// Yields, in order: PageRangeFilter and PagedImageConverter (both built from the
			// owner's settings), then PageNumberingPostProcessor2, PageLayoutProcessor,
			// WatermarkProcessor2, and ZoomConverter; the seventh call returns false.
			switch (state)
			{
				case 0:
					// Setting state to -1 first means a constructor that throws ends the sequence,
					// because -1 matches no case.
					state = -1;
					current = new PageRangeFilter(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new PagedImageConverter(owner.GetSettings());
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new PageNumberingPostProcessor2();
					state = 3;
					return true;
				case 3:
					state = -1;
					current = new PageLayoutProcessor();
					state = 4;
					return true;
				case 4:
					state = -1;
					current = new WatermarkProcessor2();
					state = 5;
					return true;
				case 5:
					state = -1;
					current = new ZoomConverter();
					state = 6;
					return true;
				case 6:
					state = -1;
					return false;
				default:
					return false;
			}
		}
	}

	private sealed partial class FullNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public FullNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields a single SettingsHolder2 built from the owner's settings, then returns false; any
		/// other state also returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new SettingsHolder2(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					return false;
			}
			return false;
		}
	}

	private sealed partial class FullItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public FullItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// An empty sequence: state goes from 0 to -1 on the first call.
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
