/*
 * Keeps an int bit mask that other sets can be OR-ed into, and checks whether it covers every bit
 * of another mask.
 */
using Aspose.Cells;

internal sealed class FlagSet
{
	internal FlagSet()
		: this(0)
	{
	}
	internal FlagSet(int i)
	{
		this.bits = i;
	}
	private int bits;
	/// <summary>
	/// Bit 15 plus the low eight bits, which is 0x80FF.
	/// </summary>
	internal static readonly int AllFlags = 1 << 15 | 0xFF;
	internal void Merge(FlagSet other)
	{
		bits |= other.bits;
	}
	internal bool HasAllFlags()
	{
		return !FlagSet.HasMissingBits(bits, AllFlags);
	}
	internal bool MissesBitsOf(FlagSet other)
	{
		return FlagSet.HasMissingBits(bits, other.bits);
	}
	private static bool HasMissingBits(int i, int j)
	{
		return (j & ~i) != 0;
	}
}
