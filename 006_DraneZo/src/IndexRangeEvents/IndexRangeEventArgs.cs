/*
 * Event arguments holding a start index and an end index, both fixed at construction.
 */
using System;

namespace IndexRangeEvents
{
	internal class IndexRangeEventArgs : EventArgs
	{
		private readonly int start;

		private readonly int end;

		internal IndexRangeEventArgs(int startIndex, int endIndex)
		{
			start = startIndex;
			end = endIndex;
		}
	}
}
