/*
 * Supplies StringBuilder instances for a BaseLookup and screens returned ones. Get creates a
 * builder at the initial capacity. Contains rejects a builder grown past the maximum capacity and
 * clears any other so it can be reused.
 */
using System.Text;

internal sealed class StringBuilderPolicy : BaseLookup<StringBuilder>
{
	private int initialCapacity = 100;

	private int maxCapacity = 4096;

	internal int GetInitialCapacity()
	{
		return initialCapacity;
	}

	internal void SetInitialCapacity(int value)
	{
		initialCapacity = value;
	}

	internal int GetMaxCapacity()
	{
		return maxCapacity;
	}

	internal void SetMaxCapacity(int value)
	{
		maxCapacity = value;
	}

	public override StringBuilder Get()
	{
		return new StringBuilder(GetInitialCapacity());
	}

	public override bool Contains(StringBuilder builder)
	{
		// Clear empties the builder but keeps its capacity, so an oversized builder is refused
		// rather than kept holding a large buffer.
		if (builder.Capacity > GetMaxCapacity())
		{
			return false;
		}
		builder.Clear();
		return true;
	}
}
