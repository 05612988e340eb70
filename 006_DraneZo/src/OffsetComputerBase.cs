/// <summary>
/// Abstract mapping from one integer to a computed integer offset.
/// </summary>
internal abstract class OffsetComputerBase
{
	public abstract int ComputeOffset(int value);
}
