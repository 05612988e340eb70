/// <summary>
/// Collects ChangeFlag values into one bit set by OR-ing each flag in.
/// </summary>
internal sealed class FlagAccumulator {
	private uint flags;

	public FlagAccumulator()
	{
	}

	internal void AddFlag(ChangeFlag flag)
	{
		flags |= (uint)flag;
	}
}
