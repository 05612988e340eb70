/*
 * Immutable pair of ints; the constructor is private, so Create is the only way to build one, and
 * First and Second return the stored values.
 */
namespace Aspose.Cells;

internal sealed class IntPair
{
	private readonly int first;

	private readonly int second;

	private IntPair(int first, int second)
	{
		this.first = first;
		this.second = second;
	}

	internal static IntPair Create(int first, int second)
	{
		return new IntPair(first, second);
	}

	internal int First()
	{
		return first;
	}

	internal int Second()
	{
		return second;
	}
}
