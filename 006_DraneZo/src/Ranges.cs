/*
 * IndexRange accepts start, end and count only if none of them is negative and start does not
 * exceed end; otherwise it throws a plain Exception.
 */
using System;

internal class Ranges
{
	internal sealed class IndexRange
	{
		private int start;

		private int end;

		private int count;

		public IndexRange(int start, int end, int count)
		{
			if (start < 0 || end < 0 || count < 0)
			{
				throw new Exception();
			}
			if (start > end)
			{
				throw new Exception();
			}
			this.start = start;
			this.end = end;
			this.count = count;
		}
	}
}
