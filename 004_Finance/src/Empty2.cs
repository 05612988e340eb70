/// <summary>
/// Caches one shared zero-length array for each element type T.
/// </summary>
internal static class Empty2<T>
{
	public static readonly T[] Items = new T[0];
}
