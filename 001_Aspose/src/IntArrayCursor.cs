/// <summary>
/// Iterates values in the range start to end. Advance resets the cursor, and Attempts returns -1
/// once the end is reached.
/// </summary>
internal sealed class IntArrayCursor : IAttemptTracker
{
	private readonly int[] values;

	private readonly int start;

	private readonly int end;

	private int position;

	internal IntArrayCursor(int[] values)
	{
		this.values = values;
		start = 0;
		end = values.Length;
	}

	internal IntArrayCursor(int[] values, int start, int end)
	{
		this.values = values;
		this.start = start;
		this.end = end;
	}

	public void Advance()
	{
		position = start - 1;
	}

	public int Attempts()
	{
		// Pre-increment moves to the next value: after Advance the first value returned is
		// values[start].
		if (++position >= end)
		{
			return -1;
		}
		return values[position];
	}
}
