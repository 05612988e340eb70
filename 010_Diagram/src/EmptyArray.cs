/// <summary>
/// Holds one shared zero-length array per element type T, created once when that closed generic
/// type initializes.
/// </summary>
internal static class EmptyArray<T>
{
	public static readonly T[] Empty = new T[0];
}
