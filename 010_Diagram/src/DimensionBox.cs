/*
 * Immutable holder for four integers. The constructor fixes them, and First, Second, Third and
 * Fourth read them back in that order; the class has no other behavior.
 */
using System.Security.Authentication;

internal sealed class DimensionBox
{
	public DimensionBox(int first, int second, int third, int fourth)
	{
		this.first = first;
		this.second = second;
		this.third = third;
		this.fourth = fourth;
	}

	public int First()
	{
		return this.first;
	}

	public int Second()
	{
		return this.second;
	}

	public int Third()
	{
		return this.third;
	}

	public int Fourth()
	{
		return this.fourth;
	}

	private readonly int first;

	private readonly int second;

	private readonly int third;

	private readonly int fourth;
}
