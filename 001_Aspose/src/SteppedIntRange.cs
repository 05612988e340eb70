/// <summary>
/// Yields start, start + step and so on up to end inclusive, for a positive step. current begins
/// one step before start, so the first MoveNext yields start. For example, (2, 10, 3) gives 2, 5,
/// 8, and ItemCount is (10 - 2 + 3) / 3 = 3.
/// </summary>
internal sealed class SteppedIntRange : Enumerable
{
	private readonly int start;

	private readonly int end;

	private readonly int step;

	private int current;

	internal SteppedIntRange(int start, int end, int step)
	{
		this.start = start;
		this.end = end;
		this.step = step;
		current = start - step;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int ItemCount()
	{
		return (end - start + step) / step;
	}

	public override int this[int index] => start + index * step;

	public override bool MoveNext()
	{
		current += step;
		return current <= end;
	}

	public override void Reset()
	{
		current = start - step;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int CurrentIndex()
	{
		return current;
	}
}
