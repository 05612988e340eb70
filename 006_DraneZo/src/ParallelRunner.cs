/*
 * Runs a callback over the pixels of a rectangle or over a range of rows, spreading the rows
 * across threads with Parallel.For and honouring a cancellation token.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;

internal sealed class ParallelRunner : ParallelBase
{
	public void ForEachPixel(Rectangle rectangle, Action<int, int> function, CancellationToken cancellationToken)
	{
		int left = rectangle.Left;
		int top = rectangle.Top;
		int right = rectangle.Right;
		int bottom = rectangle.Bottom;
		// Rows run in parallel, but the columns within each row run in order. Right and Bottom are
		// exclusive, so Rectangle(2, 3, 4, 2) covers rows 3 and 4 and columns 2 to 5, which is
		// eight calls. The callback must tolerate running concurrently.
		ForEachRow(top, bottom, delegate (int y)
		{
			for (int x = left; x < right; x++)
			{
				function(x, y);
			}
		}, cancellationToken);
	}

	public void ForEachRow(int fromInclusive, int toExclusive, Action<int> function, CancellationToken cancellationToken)
	{
		System.Threading.Tasks.Parallel.For(fromInclusive, toExclusive, new ParallelOptions
		{
			CancellationToken = cancellationToken
		}, function);
		// Throws even when cancellation arrives after the loop has finished, so a cancelled call
		// never returns normally.
		cancellationToken.ThrowIfCancellationRequested();
	}
}
