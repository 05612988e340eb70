/*
 * Holds an index, a flag and a time span behind get and set methods for the IIndexedFlag and
 * ITimeSpanHolder interfaces.
 */
using System;

internal sealed class RetryPolicy : BuilderBase, IIndexedFlag, ITimeSpanHolder
{
	private int _index;

	private bool _flagged;

	private TimeSpan _elapsed;

	public RetryPolicy()
	{
		// Defaults are index 10 and 60 seconds; the flag starts false.
		SetIndex(10);
		SetElapsed(TimeSpan.FromSeconds(60.0));
	}

	public int GetIndex()
	{
		return _index;
	}

	public void SetIndex(int index)
	{
		_index = index;
	}

	public bool IsFlagged()
	{
		return _flagged;
	}

	public void SetFlagged(bool flagged)
	{
		_flagged = flagged;
	}

	public TimeSpan GetElapsed()
	{
		return _elapsed;
	}

	public void SetElapsed(TimeSpan elapsed)
	{
		_elapsed = elapsed;
	}
}
