/*
 * Defines the three lazily produced sequences of MixedPipelineSource as state machines. The
 * ConversionHandler sequence has six image-oriented objects, the ContentSegment sequence two, and
 * the ConversionStep sequence four. Objects that take settings read them from the owner when they
 * are yielded, not when the enumerator is created. Each MoveNext sets state to -1 before it builds
 * an object, so an exception from a constructor ends that sequence, and later calls return false
 * through the default case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class MixedPipelineSource : ConversionPipeline2
{
	private sealed partial class MixedObjectEnumerator : IEnumerable<ConversionHandler>, IEnumerable, IEnumerator<ConversionHandler>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public MixedObjectEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields, in order: ImageAdjustmentProcessor, GrayscaleProcessor, RotationHandlers, a
		/// PagedImageConverter built from the owner's settings, ImageResizer, and ExportSettings;
		/// the seventh call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new ImageAdjustmentProcessor();
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new GrayscaleProcessor();
					state = 2;
					return true;
				case 2:
					state = -1;
					current = new RotationHandlers();
					state = 3;
					return true;
				case 3:
					state = -1;
					// This is the only handler in this sequence that takes the owner's settings.
					current = new PagedImageConverter(owner.GetSettings());
					state = 4;
					return true;
				case 4:
					state = -1;
					current = new ImageResizer();
					state = 5;
					return true;
				case 5:
					state = -1;
					current = new ExportSettings();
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

	private sealed partial class MixedNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public MixedNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields an ImagePdfStep and then an ImageConversionHandler, and both are built from the
		/// owner's settings. The third call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new ImagePdfStep(owner.GetSettings());
					state = 1;
					return true;
				case 1:
					state = -1;
					current = new ImageConversionHandler(owner.GetSettings());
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

	private sealed partial class MixedItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public MixedItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields ArchiveSettings, a PageRangeFilter from the owner's settings, CommentStripper,
		/// and WatermarkProcessor3, in that order; the fifth call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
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
