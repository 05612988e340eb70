/*
 * Holds a settable start and end pair served through IPosition, with X returning start and Y
 * returning end.
 */
using System;

internal sealed class Range : IPosition
{
	private int start;

	private int end;

	public Range()
	{
		this.start = 0;
		this.end = 0;
	}

	/// <summary>
	/// Copies X into start and Y into end once, so later changes to the source position are not
	/// followed.
	/// </summary>
	public Range(IPosition position)
	{
		this.start = position.X();
		this.end = position.Y();
	}

	public void SetStart(int value)
	{
		this.start = value;
	}

	public void SetEnd(int value)
	{
		this.end = value;
	}

	public int X()
	{
		return this.start;
	}

	public int Y()
	{
		return this.end;
	}

	public string Title()
	{
		return string.Empty;
	}

	public string Label()
	{
		return string.Empty;
	}
}
