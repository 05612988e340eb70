/// <summary>
/// Holds a short-value table with per-entry counts, a maximum length, a minimum and a size, set
/// only through its private constructor, alongside shared static size and offset arrays and three
/// static instances.
/// </summary>
internal sealed class LookupTable2
{
	private LookupTable2(short[] values, int[] counts, int maxLength, int minimum, int size)
	{
		this.values = values;
		this.counts = counts;
		this.maxLength = maxLength;
		this.minimum = minimum;
		this.size = size;
	}

	internal static readonly short[] sizes;

	internal static readonly short[] offsets;

	internal static readonly LookupTable2 smallTable;

	internal static readonly LookupTable2 mediumTable;

	internal static readonly LookupTable2 largeTable;

	internal short[] values;

	internal int[] counts;

	internal int maxLength;

	internal int minimum;

	internal int size;
}
