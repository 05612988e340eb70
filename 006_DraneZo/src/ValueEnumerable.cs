/*
 * Enumerator state machine that walks the owner's aemw entries and yields each value cast to glw,
 * or null when a value is not one. State 0 fetches the entries enumerator, 2 means an item was
 * just yielded, and any other state ends the walk. Exhausting the entries calls aeno.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

internal sealed partial class ValueEnumerable : ktv, IEnumerable<KeyValuePair<string, glw>>, IEnumerable
{
	private sealed partial class ValueEnumerator : IEnumerable<glw>, IEnumerable, IEnumerator<glw>, IEnumerator, IDisposable
	{
		[DebuggerHidden]
		public ValueEnumerator(int initialState)
		{
			state = initialState;
			threadId = Thread.CurrentThread.ManagedThreadId;
		}

		bool IEnumerator.MoveNext()
		{
			bool completed = false;
			bool result;
			try
			{
				switch (state)
				{
				case 0:
					state = -1;
					entries = owner.aemw.GetEnumerator();
					state = 1;
					break;
				case 2:
					state = 1;
					break;
				default:
					completed = true;
					return false;
				}
				if (entries.MoveNext())
				{
					entry = (DictionaryEntry)entries.Current;
					current = entry.Value as glw;
					state = 2;
					result = true;
				}
				else
				{
					aeno();
					result = false;
				}
				completed = true;
			}
			finally
			{
				// If an exception leaves the switch or the step unfinished, the enumerator
				// disposes itself.
				if (!completed)
				{
					((IDisposable)this).Dispose();
				}
			}
			return result;
		}
	}
}
