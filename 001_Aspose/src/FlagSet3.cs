/// <summary>
/// Bit set over OptionFlags2 values; flags can be added and tested but never cleared.
/// </summary>
internal sealed class FlagSet3
{
	private uint flags;

	public FlagSet3()
	{
	}

	internal bool HasFlag(OptionFlags2 c)
	{
		return (flags & (uint)c) != 0;
	}

	internal void SetFlag(OptionFlags2 c)
	{
		flags |= (uint)c;
	}
}
