/*
 * Defines two single-item lazy sequences for ThinPipelineSource. One yields a step object and the
 * other yields a segment built from the owner's settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed partial class ThinPipelineSource : ConversionPipeline2
{
	private sealed partial class ThinItemEnumerator : IEnumerable<ConversionStep>, IEnumerable, IEnumerator<ConversionStep>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public ThinItemEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields one WebZoomProcessor, which takes no settings, and the second call returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					state = -1;
					current = new WebZoomProcessor();
					state = 1;
					return true;
				case 1:
					state = -1;
					return false;
			}
			return false;
		}
	}

	private sealed partial class ThinNodeEnumerator : IEnumerable<ContentSegment>, IEnumerable, IEnumerator<ContentSegment>, IDisposable, IEnumerator
	{
		[DebuggerHidden]
		public ThinNodeEnumerator(int state)
		{
			this.state = state;
			initialThreadId = Environment.CurrentManagedThreadId;
		}

		/// <summary>
		/// Yields one SettingsHolder6 built from the owner's settings, then returns false; any
		/// other state also returns false.
		/// </summary>
		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
				case 0:
					// Setting -1 first means a throwing constructor ends the sequence.
					state = -1;
					current = new SettingsHolder6(owner.GetSettings());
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
