/// <summary>
/// Immutable holder of a target and four indices fixed at construction.
/// </summary>
internal sealed class Placement3<T0> where T0 : IPlacementTarget
{
	private readonly T0 target;
	private readonly int firstIndex;
	private readonly int secondIndex;
	private readonly int thirdIndex;
	private readonly int fourthIndex;
	
	internal Placement3(T0 target, int firstIndex, int secondIndex, int thirdIndex, int fourthIndex)
	{
		this.target = target;
		this.firstIndex = firstIndex;
		this.secondIndex = secondIndex;
		this.thirdIndex = thirdIndex;
		this.fourthIndex = fourthIndex;
	}

	public T0 GetTarget()
	{
		return target;
	}

	public int GetFirstIndex()
	{
		return firstIndex;
	}

	public int GetSecondIndex()
	{
		return secondIndex;
	}

	public int GetThirdIndex()
	{
		return thirdIndex;
	}

	public int GetFourthIndex()
	{
		return fourthIndex;
	}
}
