/*
 * Defines the lazily produced sequences of DiagramConversionProvider as state machines that keep
 * their position in a state field. Only the ConversionHandler sequence has content, with three
 * objects. The segment and step sequences yield nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class DiagramConversionProvider : ConversionPipeline2
{
	private sealed partial class TailObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public TailObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields, in order, a PageRangeFilter from the owner's settings, then WatermarkApplier2,
		/// then a PagedImageConverter from the settings; settings are read again for each object
		/// that is built. The fourth call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					// state is -1 while each object is being built, so a throwing constructor
					// stops the sequence for good.
					state = -1;
					current = new PageRangeFilter(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new WatermarkApplier2();
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new PagedImageConverter(owner.GetSettings());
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

	private sealed partial class TailNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public TailNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty: the first call only moves state from 0 to -1.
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

	private sealed partial class TailItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public TailItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Empty, just like the segment sequence: every call returns false.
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
