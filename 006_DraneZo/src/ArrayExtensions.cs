/// <summary>
/// Copies the items of a UniqueList or a BufferQueue into a new array.
/// </summary>
internal sealed class ArrayExtensions
{
	public static T[] ToArray<T>(UniqueList<T> rhs)
	{
		return rhs.items.ToArray();
	}

	public static T[] ToArray<T>(BufferQueue<T> rhs)
	{
		return rhs.items.ToArray();
	}
}
