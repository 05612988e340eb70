/*
 * GetEnumerator hands out an ItemSequence that serves as its own enumerator. The instance itself
 * is reused only when its state is -2 and the call comes from the thread stored in
 * initialThreadId; in that case its state is reset to 0. Any other call gets a new instance built
 * with state 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

internal static partial class ItemSequences
{
	private sealed partial class ItemSequence : IEnumerable<ContentItem>, IEnumerable, IEnumerator<ContentItem>, IDisposable, IEnumerator
	{
		private int state;

		private ContentItem current;

		private int initialThreadId;

		private ContentSource source;

		public ContentSource Source;

		private IEnumerator<ContentItem> enumerator;

		[DebuggerHidden]
		IEnumerator<ContentItem> IEnumerable<ContentItem>.GetEnumerator()
		{
			ItemSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				sequence = new ItemSequence(0);
			}
			// Copies the public Source into the private field, so each enumeration starts from the
			// value Source holds at this call.
			sequence.source = Source;
			return sequence;
		}
	}
}
